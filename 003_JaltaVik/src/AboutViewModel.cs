/*
 * Supplies the About window's texts from the running assembly's metadata, with the name and
 * version replaced by AppTools values. GetAssemblyInfo reads the raw values; GetFullDescription
 * and the constructor both call it and then override the title and version.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace JaltaVik {
	public class AboutViewModel : NotifyPropertyChangedBase {
		public string WindowTitle { get { return AppTools.AboutText; } }

		/// <summary>
		/// Reads the version from the executing assembly's full name, unlike the displayed version,
		/// which comes from AppTools.
		/// </summary>
		public static Version GetAssemblyVersion() {
			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = new AssemblyName(assembly.FullName);
			return assemblyName.Version;
		}

		public static void GetAssemblyInfo(out string title, out string version, out string copyright, out string description, out string buildDate) {
			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = new AssemblyName(assembly.FullName);
			title = assemblyName.Name;
			version = assemblyName.Version.ToString();


			AssemblyCopyrightAttribute[] copyrigthArray = (AssemblyCopyrightAttribute[])assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			copyright = copyrigthArray[0].Copyright;

			AssemblyDescriptionAttribute[] descriptionArray = (AssemblyDescriptionAttribute[])assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
			description = descriptionArray[0].Description;

			FileInfo fileInfo = new FileInfo(assembly.Location);
			buildDate = fileInfo.CreationTime.ToShortDateString();
		}

		public static string GetFullDescription() {
			List<string> list = new List<string>();
			string title, version, copyright, description, buildDate;
			AboutViewModel.GetAssemblyInfo(out title, out version, out copyright, out description, out buildDate);
			version = AppTools.ProgramVersion;
			title = AppTools.ProgramName;
			list.Add("Program Title: " + title);
			list.Add("Program Version: " + version);
			list.Add("Program Copyright: " + copyright);
			list.Add("Program Description: " + description);
			list.Add("Program Build Date: " + buildDate);
			return String.Join(Environment.NewLine, list.ToArray());
		}

		public AboutViewModel() {
			AboutViewModel.GetAssemblyInfo(out title, out version, out copyright, out description, out buildDate);
			version = AppTools.ProgramVersion;
			title = AppTools.ProgramName;
		}

		private string title;
		public string Title { get { return title; } }

		private string version;
		public string Version { get { return version; } }

		private string description;
		public string Description { get { return description; } }

		private string copyright;
		public string Copyright { get { return copyright; } }

		private string buildDate;
		public string BuildDate { get { return buildDate; } }
	}
}
