// Part of the stand-in for the host GIS (see SisApplication.cs): the few parts of its expression
// language that the plug-in's filters and evaluations use: property names, 'text' and numbers,
// =, <>, And, Or, Exists('Name$'), lower(text) and left(text, n).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cadcorp.SIS.GisLink.Library
{
    public class Expression
    {
        private readonly List<string> _tokens = new List<string>();
        private int _pos;
        private Func<string, object> _property;

        public Expression(string text)
        {
            foreach (Match m in Regex.Matches(text, @"'(?:[^']|'')*'|<>|[=(),]|[^\s=(),<>']+"))
                _tokens.Add(m.Value);
        }

        /// <summary>The expression's value; property(name) gives a property, or null when it has none.</summary>
        public object Evaluate(Func<string, object> property)
        {
            _property = property;
            _pos = 0;
            return Or();
        }

        public bool Test(Func<string, object> property) => Equals(Evaluate(property), true);

        private string Peek => _pos < _tokens.Count ? _tokens[_pos] : null;

        private object Or()
        {
            object left = And();
            while (string.Equals(Peek, "Or", StringComparison.OrdinalIgnoreCase)) { _pos++; bool right = Equals(And(), true); left = Equals(left, true) || right; }
            return left;
        }

        private object And()
        {
            object left = Compare();
            while (string.Equals(Peek, "And", StringComparison.OrdinalIgnoreCase)) { _pos++; bool right = Equals(Compare(), true); left = Equals(left, true) && right; }
            return left;
        }

        private object Compare()
        {
            object left = Term();
            if (Peek == "=" || Peek == "<>")
            {
                bool equal = Peek == "=";
                _pos++;
                object right = Term();
                return equal == string.Equals(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture));
            }
            return left;
        }

        private object Term()
        {
            string token = _tokens[_pos++];
            if (token == "(") { object inner = Or(); _pos++; return inner; }
            if (token.StartsWith("'")) return token.Substring(1, token.Length - 2).Replace("''", "'");
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) return number;
            if (Peek == "(")
            {
                _pos++;
                var args = new List<object>();
                while (Peek != ")") { args.Add(Or()); if (Peek == ",") _pos++; }
                _pos++;
                switch (token.ToLowerInvariant())
                {
                    case "exists": return _property((string)args[0]) != null;
                    case "lower": return Convert.ToString(args[0]).ToLowerInvariant();
                    case "left":
                        string s = Convert.ToString(args[0]);
                        return s.Substring(0, Math.Min(s.Length, Convert.ToInt32(args[1])));
                    default: throw new NotSupportedException("Function not supported: " + token);
                }
            }
            return _property(token) ?? "";
        }
    }
}
