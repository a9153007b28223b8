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
            for (var type = owner.GetType(); ; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Calls a static method of the plug-in's Global class.</summary>
        public static object Global(string method, params object[] args) =>
            typeof(loader).Assembly.GetType("RoutesToSchool.Global").GetMethod(method).Invoke(null, args);

        public static void Click(object form, string button) => Field<Button>(form, button).PerformClick();

        /// <summary>Selects the combo's item shown as the text (none when it has no such item).</summary>
        public static void Choose(ComboBox combo, string item) => combo.SelectedIndex = combo.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(item);
    }

    /// <summary>
    /// Works the dialogs the code opens while it runs, as a user would: each form of a type given
    /// to On is handed once to its action; message boxes are answered (and their texts kept), so
    /// that no test waits on one.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        private readonly Dictionary<string, Action<Form>> _actions = new Dictionary<string, Action<Form>>();
        private readonly HashSet<Form> _handled = new HashSet<Form>();
        private Exception _error;
        public List<string> Messages { get; } = new List<string>();

        public Ui(string answer = "OK")
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        var buttons = form.Controls.OfType<Button>().ToList();
                        (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == answer) ?? buttons.First()).PerformClick();
                    }
                    else if (form.Visible && _actions.TryGetValue(form.GetType().Name, out var action) && _handled.Add(form))
                    {
                        // Run from the form's message loop, not inside this tick, so that the
                        // timer keeps answering the message boxes the action may raise. A failed
                        // action closes its form and fails the test when this is disposed.
                        form.BeginInvoke((Action)(() =>
                        {
                            try { action(form); }
                            catch (Exception ex) { _error = _error ?? ex; form.Close(); }
                        }));
                    }
                }
            };
            _timer.Start();
        }

        /// <summary>Answers the next file dialog with the path, as a user types it and presses Open or Save.</summary>
        public Ui OnFileDialog(string path)
        {
            _actions["DialogForm"] = f =>
            {
                object dialog = Host.Field<object>(f, "owner");
                Host.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Host.Field<Button>(dialog, "openSaveButton").PerformClick();
            };
            return this;
        }

        /// <summary>Answers the next folder browser with OK, taking the folder it opened at.</summary>
        public Ui OnFolderDialog()
        {
            _actions["DialogForm"] = f => Host.Field<Button>(Host.Field<object>(f, "owner"), "okButton").PerformClick();
            return this;
        }

        public Ui On<T>(Action<T> action) where T : Form
        {
            _actions[typeof(T).Name] = f => action((T)f);
            return this;
        }

        public void Dispose()
        {
            _timer.Dispose();
            if (_error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(_error).Throw();
        }
    }
}
