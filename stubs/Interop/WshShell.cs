// Stand-in for Windows Script Host's IWshRuntimeLibrary, which is not here: a shortcut (.lnk) is
// a text file whose first line is the full path of its target.
using System.IO;
using System.Linq;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        /// <summary>The target with '\' separators, as on Windows.</summary>
        string TargetPath { get; }
    }

    public class WshShell
    {
        /// <summary>The shortcut at the path, which may use either separator.</summary>
        public object CreateShortcut(string path)
        {
            return new Shortcut(File.ReadLines(path.Replace('\\', Path.DirectorySeparatorChar)).First().Trim());
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string _target;
            public Shortcut(string target) { _target = target; }
            public string TargetPath => _target.Replace('/', '\\');
        }
    }
}
