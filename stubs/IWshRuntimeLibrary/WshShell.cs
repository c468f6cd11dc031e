// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary: WshShellClass, IWshShortcut),
// which exists only on Windows. Only the members 014_NetDataLib and 006 UpdateService (SOM_installation) call. A shortcut is kept as a small
// text file ("TargetPath=" and "Description=" lines) at the shortcut path, not as a Windows .lnk.
using System;
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string Arguments { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        /// <summary>
        /// Opens the shortcut at the path, reading an existing one, or starts a new one there.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string mPath;

        public string TargetPath { get; set; } = "";
        public string Description { get; set; } = "";
        public string Arguments { get; set; } = "";
        public string IconLocation { get; set; } = "";

        public WshShortcut(string aPath)
        {
            mPath = aPath;
            if (File.Exists(aPath))
            {
                foreach (string lLine in File.ReadAllLines(aPath))
                {
                    if (lLine.StartsWith("TargetPath=")) TargetPath = lLine.Substring("TargetPath=".Length);
                    else if (lLine.StartsWith("Description=")) Description = lLine.Substring("Description=".Length);
                    else if (lLine.StartsWith("Arguments=")) Arguments = lLine.Substring("Arguments=".Length);
                    else if (lLine.StartsWith("IconLocation=")) IconLocation = lLine.Substring("IconLocation=".Length);
                }
            }
        }

        public void Save()
        {
            File.WriteAllLines(mPath, new[] { "TargetPath=" + TargetPath, "Description=" + Description, "Arguments=" + Arguments, "IconLocation=" + IconLocation });
        }
    }
}
