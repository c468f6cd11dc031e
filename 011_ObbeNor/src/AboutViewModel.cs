using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ObbeNor
{
    public class AboutViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Reads the version from the executing assembly's full name, so this is the assembly
        /// version and not the registry value that AppTools.ProgramVersion returns.
        /// </summary>
        public static System.Version GetAssemblyVersion()
        {
            return new AssemblyName(
                Assembly.GetExecutingAssembly().FullName).Version;
        }

        public static void GetAssemblyInfo(
            out string title, out string version,
            out string copyright, out string description, out string buildDate)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = new AssemblyName(assembly.FullName);

            title = assemblyName.Name;
            version = assemblyName.Version.ToString();

            AssemblyCopyrightAttribute[] copyrightAttributes = (AssemblyCopyrightAttribute[])assembly.GetCustomAttributes(
                typeof(AssemblyCopyrightAttribute), false);
            copyright = copyrightAttributes[0].Copyright;

            AssemblyDescriptionAttribute[] descriptionAttributes = (AssemblyDescriptionAttribute[])assembly.GetCustomAttributes(
                typeof(AssemblyDescriptionAttribute), false);
            description = descriptionAttributes[0].Description;

            // The build date is the creation time of the assembly file on disk, formatted with the
            // current culture's short date pattern.
            FileInfo fileInfo = new FileInfo(assembly.Location);
            buildDate = fileInfo.CreationTime.ToShortDateString();
        }

        public string WindowTitle
        {
            get { return AppTools.AboutText; }
        }

        public static string GetFullDescription()
        {
            List<string> descriptionList = new List<string>();
            string title, version, copyright, description, buildDate;
            AboutViewModel.GetAssemblyInfo(out title, out version, out copyright, out description, out buildDate);

            version = AppTools.ProgramVersion;
            title = AppTools.ProgramName;

            descriptionList.Add("Program Title: " + title);
            descriptionList.Add("Program Version: " + version);
            descriptionList.Add("Program Copyright: " + copyright);
            descriptionList.Add("Program Description: " + description);
            descriptionList.Add("Program Build Date: " + buildDate);

            // Produces five lines such as "Program Title: ..." joined by the platform newline,
            // with no trailing newline.
            return string.Join(System.Environment.NewLine, descriptionList.ToArray());
        }

        public AboutViewModel()
        {
            // Fields are filled once here and the properties below only have getters, so the bound
            // window sees fixed values.
            AboutViewModel.GetAssemblyInfo(out title, out version, out copyright, out description, out buildDate);

            version = AppTools.ProgramVersion;
            title = AppTools.ProgramName;
        }

        private string title;
        public string Title
        {
            get { return title; }
        }

        private string version;
        public string Version
        {
            get { return version; }
        }

        private string description;
        public string Description
        {
            get { return description; }
        }

        private string copyright;
        public string Copyright
        {
            get { return copyright; }
        }

        private string buildDate;
        public string BuildDate
        {
            get { return buildDate; }
        }
    }
}
