// Stand-in for the host GIS's plug-in library (namespace Cadcorp.SIS.GisLink.Library). The host
// program is not rebuilt: this holds only the members the plug-in calls, on a plain model of a
// map, a profile and loaded NOL files, enough to let the plug-in's own code run.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Cadcorp.SIS.GisLink.Library
{
    /// <summary>Marks a class the host creates, with a SisApplication, when it loads a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GisLinkProgramAttribute : Attribute
    {
        public GisLinkProgramAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public delegate void SisClickHandler(object sender, SisClickArgs e);

    public class SisClickArgs : EventArgs
    {
        public SisClickArgs(MapManager mapManager) { MapManager = mapManager; }
        public MapManager MapManager { get; }
    }

    public class SisRibbonButton
    {
        public SisRibbonButton(string text, SisClickHandler click) { Text = text; Click = click; }
        public string Text { get; set; }
        public SisClickHandler Click { get; }
        public Icon Icon { get; set; }
        public bool AlwaysLargeImage { get; set; }
        public bool LargeImage { get; set; }
        public string Help { get; set; }
        public string Description { get; set; }
        public int MinSelection { get; set; }
        public int MaxSelection { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class SisRibbonLaunchButton
    {
        public SisRibbonLaunchButton(SisClickHandler click) { Click = click; }
        public SisClickHandler Click { get; }
        public string Help { get; set; }
    }

    public class SisRibbonGroup
    {
        public string Text { get; set; }
        public List<SisRibbonButton> Controls { get; } = new List<SisRibbonButton>();
        public SisRibbonLaunchButton LaunchButton { get; set; }
    }

    /// <summary>
    /// The host as a plug-in sees it: one ribbon group, the open windows (the map and any drawings
    /// made for printing) with the current one (null when none is open), the profile and the
    /// loaded NOL files.
    /// </summary>
    public class SisApplication
    {
        public SisApplication(SisMap map, Profile profile)
        {
            Map = map;
            if (map != null) Windows.Add(map);
            Profile = profile;
        }

        public SisRibbonGroup RibbonGroup { get; } = new SisRibbonGroup();
        public List<SisMap> Windows { get; } = new List<SisMap>();
        public SisMap Map { get; set; }
        /// <summary>The window that the photo items of the next print template show (Compose).</summary>
        public SisMap Composed { get; set; }
        public Profile Profile { get; }
        public List<Nol> Nols { get; } = new List<Nol>();

        // Named lists, filters, loci and schemas belong to the host session, shared by its windows.
        public Dictionary<string, List<SisItem>> Lists { get; } = new Dictionary<string, List<SisItem>>();
        public Dictionary<string, Func<SisItem, bool>> Filters { get; } = new Dictionary<string, Func<SisItem, bool>>();
        public Dictionary<string, Func<SisItem, bool>> Loci { get; } = new Dictionary<string, Func<SisItem, bool>>();
        public Dictionary<string, List<string>> Schemas { get; } = new Dictionary<string, List<string>>();

        /// <summary>Throws when no map is open, as the host does.</summary>
        public MapEditor TakeoverMapEditor()
        {
            if (Map == null) throw new InvalidOperationException("No map is open");
            return new MapEditor(this);
        }
    }

    /// <summary>
    /// Settings kept between runs in an ini-style file: "Section::Name$" is stored as Name$ under
    /// [Section]; a backslash or line break in a value is written as \\ or \n.
    /// </summary>
    public class Profile
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public Profile(string path)
        {
            _path = path;
            if (!File.Exists(path)) return;
            string section = "";
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2);
                else if (line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    string key = line.Substring(0, eq);
                    _values[section == "" ? key : section + "::" + key] = Unescape(line.Substring(eq + 1));
                }
            }
        }

        public string Get(string key, string defaultValue)
        {
            return _values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public void Set(string key, string value)
        {
            _values[key] = value ?? "";
            var lines = new List<string>();
            foreach (var section in _values.GroupBy(kv => Section(kv.Key)).OrderBy(g => g.Key))
            {
                if (section.Key != "") lines.Add("[" + section.Key + "]");
                foreach (var kv in section.OrderBy(kv => kv.Key))
                    lines.Add(kv.Key.Substring(section.Key == "" ? 0 : section.Key.Length + 2) + "=" + Escape(kv.Value));
            }
            File.WriteAllLines(_path, lines);
        }

        private static string Section(string key)
        {
            int pos = key.LastIndexOf("::", StringComparison.Ordinal);
            return pos < 0 ? "" : key.Substring(0, pos);
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n");

        private static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
