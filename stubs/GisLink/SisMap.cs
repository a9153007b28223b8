// Stand-in for the host GIS's map and NOL files: a plain text format of this stand-in's own.
//
//   # a comment
//   [Overlay] Roads          a section: its type and name (NOL files: [APrintTemplate], [ALocus])
//     _pen$=red              an indented line before the first item is a property of the section
//   Link 0 0 100 0 100 50    an item: its class, then x y pairs
//   Node 0 0
//   Point 10 10
//     Name$=Fred             an indented line after an item is a property of that item
//
// Property names end in $ (text), & (integer) or # (float).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Cadcorp.SIS.GisLink.Library
{
    public class SisItem
    {
        public int Id;
        public string Class;
        public List<double[]> Points = new List<double[]>();
        public Dictionary<string, object> Props = new Dictionary<string, object>();
    }

    /// <summary>An overlay of a map, or a named object of a NOL file.</summary>
    public class SisSection
    {
        public string Type;
        public string Name;
        public List<SisItem> Items = new List<SisItem>();
        public Dictionary<string, object> Props = new Dictionary<string, object>();
    }

    public static class SisText
    {
        public static List<SisSection> Read(string path)
        {
            var sections = new List<SisSection>();
            SisSection section = null;
            SisItem item = null;
            foreach (string raw in File.ReadAllLines(path.Replace('\\', Path.DirectorySeparatorChar)))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                if (line.StartsWith("["))
                {
                    int end = line.IndexOf(']');
                    section = new SisSection { Type = line.Substring(1, end - 1), Name = line.Substring(end + 1).Trim() };
                    sections.Add(section);
                    item = null;
                }
                else if (char.IsWhiteSpace(raw[0]) && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    string name = line.Substring(0, eq);
                    var props = item != null ? item.Props : section.Props;
                    props[name] = Parse(name, line.Substring(eq + 1));
                }
                else
                {
                    string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    item = new SisItem { Class = parts[0] };
                    for (int i = 1; i + 1 < parts.Length; i += 2)
                        item.Points.Add(new[] { double.Parse(parts[i], CultureInfo.InvariantCulture), double.Parse(parts[i + 1], CultureInfo.InvariantCulture) });
                    section.Items.Add(item);
                }
            }
            return sections;
        }

        public static void Write(string path, IEnumerable<SisSection> sections)
        {
            var lines = new List<string>();
            foreach (var section in sections)
            {
                lines.Add(string.Format("[{0}] {1}", section.Type, section.Name));
                lines.AddRange(PropLines(section.Props));
                foreach (var item in section.Items)
                {
                    lines.Add(item.Class + string.Concat(item.Points.Select(p => string.Format(CultureInfo.InvariantCulture, " {0} {1}", p[0], p[1]))));
                    lines.AddRange(PropLines(item.Props));
                }
            }
            File.WriteAllLines(path.Replace('\\', Path.DirectorySeparatorChar), lines);
        }

        private static IEnumerable<string> PropLines(Dictionary<string, object> props)
        {
            return props.Where(p => !p.Key.StartsWith("_") || p.Key == "_text$" || p.Key == "_pen$" || p.Key.StartsWith("_photo"))
                .Select(p => "  " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\r", "").Replace("\n", " "));
        }

        public static object Parse(string name, string value)
        {
            if (name.EndsWith("&")) return int.Parse(value, CultureInfo.InvariantCulture);
            if (name.EndsWith("#")) return double.Parse(value, CultureInfo.InvariantCulture);
            return value;
        }
    }

    /// <summary>The map the host has open: its overlays and its window's properties.</summary>
    public class SisMap
    {
        public List<SisSection> Overlays = new List<SisSection>();
        public Dictionary<string, object> Window = new Dictionary<string, object>();
        public int NextId = 1;
        public SisItem CurrentItem;
        public List<double[]> Pending = new List<double[]>();

        public static SisMap Load(string path)
        {
            var map = new SisMap();
            foreach (var section in SisText.Read(path))
            {
                foreach (var item in section.Items) item.Id = map.NextId++;
                map.Overlays.Add(section);
            }
            map.Window["_nDefaultOverlay&"] = 0;
            return map;
        }
    }

    /// <summary>A loaded NOL file: named print templates, loci and so on.</summary>
    public class Nol
    {
        public Nol(string path)
        {
            Path = path;
            Entries = SisText.Read(path);
        }

        public string Path { get; }
        public List<SisSection> Entries { get; }
    }
}
