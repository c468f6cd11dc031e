/*
 * Supplies fixed values for device upgrades: local file name patterns and a regex for finding
 * upgrade packages, device-side folders and paths, the installer command, log file name parts, and
 * a script's source and destination. Each per-platform method sends PT_SIMPAD_PLUS,
 * PT_LINKBOX_PLUS and PT_CPU_MODULE to one branch, and PT_LINKBOX plus any other value to the
 * default branch. SimPadUpgradeDestination joins the folder and file name methods.
 * ExecutingAssemblyPath is cached on first read, and SimPadScriptSource builds on it.
 */
using System.IO;
using System.Reflection;
using System.Windows;

namespace ObbeNor
{
	public static class Constants
	{
		public const string InstallationProgramName = "ObbeNor";

		/// <summary>
		/// Cache for ExecutingAssemblyPath, null until the property is first read.
		/// </summary>
		private static string executingAssemblyPath;

		public static string ExecutingAssemblyPath
		{
			get
			{
				// Filled on first access and reused afterwards: the directory that holds the
				// running assembly's file.
				if (executingAssemblyPath == null)
				{
					executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				}

				return executingAssemblyPath;
			}
		}

		public static bool Debug_DetectAllBonjour
		{
			get
			{
				// Reads the "Debug_DetectAllBonjour" app setting, with false passed as the
				// fallback value.
				return Tools.GetAppSettingOrDefault<bool>("Debug_DetectAllBonjour", false);
			}
		}

		#region SimPad

		private const string SimPadUpgradeText = "simpad-upgrade";
		private const string SimPadPlusUpgradeText = "simpad-plus-upgrade";

		/// <summary>
		/// Wildcard pattern for searching a folder for upgrade packages, e.g. PT_SIMPAD_PLUS gives
		/// "simpad-plus-upgrade-*.spu" and PT_LINKBOX gives "simpad-upgrade-*.vs2".
		/// </summary>
		public static string SimPadUpgradeFilePattern(SimPadDevice.PlatformType platformType)
		{
			switch (platformType)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return SimPadPlusUpgradeText + "-*.spu";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return SimPadUpgradeText + "-*.vs2";
			}
		}

		/// <summary>
		/// Same names as a regex whose one capture group takes the text between the prefix's dash
		/// and the extension, e.g. "simpad-upgrade-1.2.vs2" captures "1.2".
		/// </summary>
		public static string SimPadUpgradeRegEx(SimPadDevice.PlatformType platformType)
		{
			switch (platformType)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return SimPadPlusUpgradeText + @"-(.*)\.spu";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return SimPadUpgradeText + @"-(.*)\.vs2";
			}
		}

		/// <summary>
		/// Fixed package name without the wildcard part, e.g. "simpad-plus-upgrade.spu" for the
		/// plus family.
		/// </summary>
		public static string SimUpdateUpgradeFileName(SimPadDevice.PlatformType platformType)
		{
			switch (platformType)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return SimPadPlusUpgradeText + ".spu";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return SimPadUpgradeText + ".vs2";
			}
		}

		public static string SimUpdateUpgradeVersionFileName(SimPadDevice.PlatformType platformType)
		{
			switch (platformType)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return SimPadPlusUpgradeText + "-version.txt";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return SimPadUpgradeText + "-version.txt";
			}
		}

		/// <summary>
		/// Both results end in "/", so SimPadUpgradeDestination can append a file name directly.
		/// </summary>
		public static string SimPadUpgradeFolder(SimPadDevice.PlatformType platform)
		{
			switch (platform)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return "/home/simpad/";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return "/data/";
			}
		}

		/// <summary>
		/// For PT_LINKBOX and the default branch this is the same "/data/" folder as
		/// SimPadUpgradeFolder.
		/// </summary>
		public static string SimPadUpgradeLogFolder(SimPadDevice.PlatformType platform)
		{
			switch (platform)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return "/opt/simpad/var/log/";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return "/data/";
			}
		}

		/// <summary>
		/// The plus family gets an absolute path, while the other branch returns the bare name
		/// "vs2".
		/// </summary>
		public static string SimPadInstallerCommand(SimPadDevice.PlatformType platform)
		{
			switch (platform)
			{
				case SimPadDevice.PlatformType.PT_SIMPAD_PLUS:
				case SimPadDevice.PlatformType.PT_LINKBOX_PLUS:
				case SimPadDevice.PlatformType.PT_CPU_MODULE:
					return "/opt/simpad/bin/vs2";
				case SimPadDevice.PlatformType.PT_LINKBOX:
				default:
					return "vs2";
			}
		}

		public static string SimPadUpgradeDestination(SimPadDevice.PlatformType platformType)
		{
			// E.g. PT_CPU_MODULE gives "/home/simpad/simpad-plus-upgrade.spu" and PT_LINKBOX gives
			// "/data/simpad-upgrade.vs2".
			return SimPadUpgradeFolder(platformType) + SimUpdateUpgradeFileName(platformType);
		}

		/// <summary>
		/// The log name parts below are fixed strings that do not depend on the platform type.
		/// </summary>
		public static string SimPadLogFilePrefix
		{
			get
			{
				return "SimPad_Update_";
			}
		}

		public static string SimPadLogFilePostfix1
		{
			get
			{
				return ".dat";
			}
		}

		public static string SimPadPlusLogFile
		{
			get
			{
				return "spu-sysinfo";
			}
		}

		public static string SimPadLogFilePostfix2
		{
			get
			{
				return ".log";
			}
		}

		#endregion

        const string scriptName = "fix-dataperm.sh";
        public static string SimPadScriptSource
        {
            get 
            {
                // E.g. an assembly in C:\App gives C:\App\fix-dataperm.sh.
                return ExecutingAssemblyPath + Path.DirectorySeparatorChar + scriptName;
            }
        }

        public static string SimPadScriptDestination
        {
            get
            {
                // The destination is a fixed absolute path, the same for every platform type.
                return "/home/vitalsim2/fix-dataperm.sh";
            }
        }
	}
}
