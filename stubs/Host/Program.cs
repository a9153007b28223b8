// Stand-in for the host GIS program, which is not rebuilt: it opens the map file named on its
// command line (or none) and the NOL files named after it, loads the plug-ins that the *.lnk shortcuts in the Custom folder beside
// it point to, creating each class marked [GisLinkProgram] with a SisApplication, and shows a
// window with their ribbon buttons and the map's overlays. Settings are kept in sis.ini beside it.
// The map file format is described at the top of stubs/GisLink/SisMap.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;

namespace Host
{
    public static class HostProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            SisMap map = args.Length > 0 && args[0] != "" ? SisMap.Load(args[0]) : null;
            var profile = new Profile(Path.Combine(Application.StartupPath, "sis.ini"));
            var apps = LoadPlugins(Application.StartupPath, map, profile);
            // NOL files named after the map (no-go areas and so on) are loaded for every plug-in.
            foreach (var app in apps) app.Nols.AddRange(args.Skip(1).Select(a => new Nol(a)));
            Application.Run(new HostWindow(map, apps));
        }

        /// <summary>The plug-ins found through the shortcuts in folder/Custom and its direct subfolders.</summary>
        public static List<SisApplication> LoadPlugins(string folder, SisMap map, Profile profile)
        {
            var apps = new List<SisApplication>();
            var custom = new DirectoryInfo(Path.Combine(folder, "Custom"));
            if (!custom.Exists) return apps;
            var shortcuts = custom.GetFiles("*.lnk").Concat(custom.GetDirectories().SelectMany(d => d.GetFiles("*.lnk")));
            foreach (var shortcut in shortcuts)
            {
                string target = File.ReadLines(shortcut.FullName).First().Trim().Replace('\\', Path.DirectorySeparatorChar);
                if (!File.Exists(target) || !target.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)) continue;
                // A plug-in's own dependencies are found beside it.
                string pluginFolder = Path.GetDirectoryName(target);
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
                {
                    string path = Path.Combine(pluginFolder, new AssemblyName(e.Name).Name + ".dll");
                    return File.Exists(path) ? Assembly.LoadFrom(path) : null;
                };
                foreach (Type type in Assembly.LoadFrom(target).GetTypes().Where(t => t.GetCustomAttributes(typeof(GisLinkProgramAttribute), false).Any()))
                {
                    var app = new SisApplication(map, profile);
                    Activator.CreateInstance(type, app);
                    apps.Add(app);
                }
            }
            return apps;
        }
    }

    public class HostWindow : Form
    {
        private readonly SisMap _map;
        private readonly ListBox _overlays = new ListBox { Dock = DockStyle.Fill };

        public HostWindow(SisMap map, List<SisApplication> apps)
        {
            _map = map;
            Text = "GIS host stand-in";
            Width = 640;
            Height = 400;
            var ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 90 };
            foreach (var app in apps)
            {
                var group = new GroupBox { Text = app.RibbonGroup.Text };
                var panel = new FlowLayoutPanel { Location = new System.Drawing.Point(4, 16), AutoSize = true, WrapContents = false };
                foreach (var control in app.RibbonGroup.Controls)
                {
                    var button = new Button { Text = control.Text, Enabled = control.Enabled, AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText };
                    if (control.Icon != null) button.Image = control.Icon.ToBitmap();
                    var click = control.Click;
                    button.Click += (s, e) =>
                    {
                        click(control, new SisClickArgs(new MapManager(app)));
                        ShowOverlays();
                    };
                    panel.Controls.Add(button);
                }
                group.Controls.Add(panel);
                group.Size = new System.Drawing.Size(panel.PreferredSize.Width + 8, 80);
                ribbon.Controls.Add(group);
            }
            Controls.Add(_overlays);
            Controls.Add(ribbon);
            ShowOverlays();
        }

        /// <summary>Each overlay of the map with its item count.</summary>
        private void ShowOverlays()
        {
            _overlays.Items.Clear();
            if (_map == null) { _overlays.Items.Add("No map open"); return; }
            foreach (var overlay in _map.Overlays) _overlays.Items.Add(string.Format("{0} ({1} items)", overlay.Name, overlay.Items.Count));
        }
    }
}
