using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;

namespace RoutesToSchool.Tests
{
    /// <summary>
    /// Starts the plug-in as the host stand-in does: a Custom shortcut beside the running program
    /// (the test runner) points at RoutesToSchool.dll, and each test gets a map and a profile of its own.
    /// </summary>
    public static class Host
    {
        public static string Folder => Application.StartupPath;

        public static string Temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "rts-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        public static SisMap Map(string text)
        {
            string path = Temp("map.txt");
            File.WriteAllText(path, text);
            return SisMap.Load(path);
        }

        public static SisApplication Start(SisMap map, Dictionary<string, string> profile = null)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "Custom"));
            File.WriteAllText(Path.Combine(Folder, "Custom", "RoutesToSchool.lnk"), typeof(loader).Assembly.Location);
            var settings = new Profile(Temp("sis.ini"));
            foreach (var kv in profile ?? new Dictionary<string, string>()) settings.Set(kv.Key, kv.Value);
            return global::Host.HostProgram.LoadPlugins(Folder, map, settings).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }
    }

    /// <summary>
    /// Answers the message boxes the code shows while it runs, so that no test waits on one, and
    /// keeps their texts.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        public List<string> Texts { get; } = new List<string>();

        public MessageBoxes(string answer = "OK")
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    var buttons = box.Controls.OfType<Button>().ToList();
                    (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == answer) ?? buttons.First()).PerformClick();
                }
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();
    }
}
