/*
 * Reads manikin firmware files and product settings from disk and works out the folders the
 * updater uses. ReadHexFile and ReadExeFile load a file into a string array, by line or in
 * 120-character chunks, and report failures through globals_Renamed.errHandler. The path helpers
 * derive folders from the application's directory. findLatestHexFile combines a device's file-name
 * prefix with getHexFilesPath to pick the highest-versioned update file. getProduct reads
 * product.ini from the folder given by getProductFilePath to decide which manikin family is
 * installed.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Compatibility.VB6;
using Scripting;
using SimBMUpdate.My;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SimBMUpdate
{
	/// <summary>
	/// Helper functions for file handling.
	/// </summary>
	[StandardModule]
	internal sealed class FileHandler
	{
		/// <summary>
		/// Win32 flag that is OR-ed into a CSIDL folder id to ask the shell to create the folder if
		/// it is absent.
		/// </summary>
		private const int CSIDL_FLAG_CREATE = 32768;

		private const short SHGFP_TYPE_CURRENT = 0;

		private const short SHGFP_TYPE_DEFAULT = 1;

		/// <summary>
		/// Largest classic Windows path length, used as the buffer size for shell path calls.
		/// </summary>
		private const short MAX_PATH = 260;

		static FileHandler()
		{
		}

		/// <summary>
		/// ANSI entry point; VBByRefStr marshalling writes into a string the caller must pre-size
		/// (MAX_PATH) before the call.
		/// </summary>
		[DllImport("shfolder", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="SHGetFolderPathA", ExactSpelling=true, SetLastError=true)]
		private static extern int SHGetFolderPath([In] int hwndOwner, [In] int nFolder, [In] int hToken, [In] int dwFlags, [In][Out][MarshalAs(UnmanagedType.VBByRefStr)] ref string pszPath);

		/// <summary>
		/// ReadHexFile reads a manikin hex file from disk into memory.
		/// </summary>
		/// <param name="FileName">Full qualified path</param>
		/// <returns>Hex file as Array of string</returns>
		public static string[] ReadHexFile(string FileName)
		{
			Scripting.FileSystemObject fs;
			string[] fileImage = new string[1];
			ProjectData.ClearProjectError();
			try
			{
				fs = new Scripting.FileSystemObjectClass();
				// Each shown read opens the file for reading only, with create set to false, so a
				// missing file throws and lands in the catch.
				Scripting.TextStream ts = fs.OpenTextFile(FileName, Scripting.IOMode.ForReading, false, new Scripting.Tristate());
				int iline = 0;
				do
				{
					if (ts.AtEndOfStream)
					{
						break;
					}
					// The array is always kept one slot longer than the lines read, so the result
					// ends with an unfilled null entry: a 3-line file yields 4 elements.
					fileImage = (string[])Utils.CopyArray(fileImage, new string[checked(iline + 1 + 1)]);
					fileImage[iline] = ts.ReadLine();
					iline = checked(iline + 1);
				}
				while (true);
				string[] result = new string[checked(Information.UBound(fileImage, 1) + 1)];
				result = (string[])Support.CopyArray(fileImage);
				ts = null;
				fs = null;
				return result;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				// Errors are passed to the shared handler with module and method names, and the
				// caller gets a one-element array with a null entry.
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "Filehandler", "ReadHexFile");
				string[] result2 = new string[1];
				ProjectData.ClearProjectError();
				return result2;
			}
		}

		/// <summary>
		/// ReadExeFile reads a manikin exe file from disk into memory.
		/// </summary>
		/// <param name="FileName">Full qualified path</param>
		/// <returns>Exe file as Array of string</returns>
		public static string[] ReadExeFile(string FileName)
		{
			ProjectData.ClearProjectError();
			Scripting.TextStream ts;
			Scripting.FileSystemObject fs;
			string[] array = null;
			string[] result = null;
			try
			{
				fs = new Scripting.FileSystemObjectClass();
				ts = fs.OpenTextFile(FileName, Scripting.IOMode.ForReading, false, new Scripting.Tristate());
				int i = 0;
				do
				{
					if (ts.AtEndOfStream)
					{
						break;
					}
					array = (string[])Utils.CopyArray(array, new string[checked(i + 1 + 1)]);
					// The file is read in fixed 120-character chunks rather than by line, so the
					// last element may be shorter.
					array[i] = ts.Read(120);
					i = checked(i + 1);
				}
				while (true);
				// Trims the spare trailing slot left by the growing loop, so the array holds
				// exactly i chunks.
				array = (string[])Utils.CopyArray(array, new string[checked(i - 1 + 1)]);
				result = (string[])Support.CopyArray(array);
				ts = null;
				fs = null;
				return result;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "Filehandler", "ReadExeFile");
				ProjectData.ClearProjectError();
				// On failure, result is still null and that null is returned to the caller.
				return result;
			}
		}

		/// <summary>
		/// getPartialDataPath
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static string getPartialDataPath()
		{
			// Relative data folder: a fixed vendor folder followed by the application's title,
			// with a leading backslash so it can be appended to a base folder.
			string partialPath = "\\Zalrevel Medical\\" + MyProject.Application.Info.Title;
			return partialPath;
		}

		/// <summary>
		/// getHexFilesPath
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static string getHexFilesPath()
		{
			string simBMUpdatePath;
			string hexFilesPath;
			// When the program runs from a build output folder, everything from the first "\bin"
			// on is cut off. For example, "C:\Proj\bin\Debug" becomes
			// "C:\Proj\ManikinUpdateFiles\"; otherwise the subfolder is appended to the directory
			// itself.
			if (MyProject.Application.Info.DirectoryPath.IndexOf("\\bin") < 0)
			{
				simBMUpdatePath = MyProject.Application.Info.DirectoryPath + "\\ManikinUpdateFiles\\";
			}
			else
			{
				simBMUpdatePath = MyProject.Application.Info.DirectoryPath.Substring(0, MyProject.Application.Info.DirectoryPath.IndexOf("\\bin")) + "\\ManikinUpdateFiles\\";
			}
			hexFilesPath = simBMUpdatePath;
			return hexFilesPath;
		}

		/// <summary>
		/// getProductFilePath
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static string getProductFilePath()
		{
			string executable;
			string DirStripped;
			string exeFile2 = MyProject.Application.Info.DirectoryPath;
			string exeFilenameOnly = FileHandler.ParseFilename(ref exeFile2);
			// Removes the last folder name from the application directory and keeps its trailing
			// backslash. For example, "C:\Prog\SimBMUpdate" gives "C:\Prog\", then "ri\" is
			// appended to give "C:\Prog\ri\".
			DirStripped = Strings.Left(MyProject.Application.Info.DirectoryPath, checked(Strings.Len(MyProject.Application.Info.DirectoryPath) - Strings.Len(exeFilenameOnly)));
			executable = DirStripped + "ri\\";
			return executable;
		}

		/// <summary>
		/// ParseFilename
		/// </summary>
		/// <param name="FullQualifyingFilename"></param>
		/// <returns></returns>
		public static string ParseFilename(ref string FullQualifyingFilename)
		{
			int i;
			string text;
			if (Strings.InStr(FullQualifyingFilename, "\\", CompareMethod.Binary) >= 0 | Strings.InStr(FullQualifyingFilename, ":", CompareMethod.Binary) >= 0)
			{
				// Scans backwards from the last character until a ':' or '\' is found; i is left
				// at that separator's position, or 0 if none exists.
				for (i = Strings.Len(FullQualifyingFilename); i >= 1; i = checked(i + -1))
				{
					string Char = Strings.Mid(FullQualifyingFilename, i, 1);
					if (Operators.CompareString(Char, ":", false) == 0 || Operators.CompareString(Char, "\\", false) == 0)
					{
						break;
					}
				}
				// Returns at most 64 characters after the separator. For example, "C:\App\bin"
				// gives "bin". With no separator, i is 0 and the whole string is returned.
				text = Strings.Mid(FullQualifyingFilename, checked(i + 1), 64);
			}
			else
			{
				text = FullQualifyingFilename;
			}
			return text;
		}

		/// <summary>
		/// getProduct
		/// </summary>
		/// <returns></returns>
		public static globals_Renamed.T_MANIKIN_MODE getProduct()
		{
			ProjectData.ClearProjectError();
			Scripting.TextStream ts;
			Scripting.FileSystemObject fs;
			globals_Renamed.T_MANIKIN_MODE result;
			try
			{
				// MANMODE_NO is the default when no matching line exists, and also when reading
				// fails for any reason, such as a missing product.ini; no error is reported.
				result = globals_Renamed.T_MANIKIN_MODE.MANMODE_NO;
				fs = new Scripting.FileSystemObjectClass();
				string sLine;
				ts = fs.OpenTextFile(FileHandler.getProductFilePath() + "product.ini", Scripting.IOMode.ForReading, false, new Scripting.Tristate());
				do
				{
					if (ts.AtEndOfStream)
					{
						break;
					}
					sLine = ts.ReadLine();
					// Lines starting with ';' are ini comments and are skipped.
					if (Operators.CompareString(Strings.Left(sLine, 1), ";", false) != 0)
					{
						// The match is case-insensitive and may occur anywhere in the line; the
						// first matching line decides the result.
						if (Conversions.ToBoolean(Strings.InStr(1, sLine, "internalName=simman", CompareMethod.Text)))
						{
							result = globals_Renamed.T_MANIKIN_MODE.MANMODE_SIMMAN;
							break;
						}
						else
						{
							if (Conversions.ToBoolean(Strings.InStr(1, sLine, "internalName=skagerak", CompareMethod.Text)))
							{
								result = globals_Renamed.T_MANIKIN_MODE.MANMODE_SIMBABY;
								break;
							}
						}
					}
				}
				while (true);
				ts = null;
				fs = null;
				return result;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = globals_Renamed.T_MANIKIN_MODE.MANMODE_NO;
				ProjectData.ClearProjectError();
				return result;
			}
		}

		/// <summary>
		/// findLatestHexFile looks in the given directory for the latest hex file for a device
		/// </summary>
		/// <param name="dev"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static FileHandler.T_HEX_FILE findLatestHexFile(ref globals_Renamed.T_DEVICES dev)
		{
			FileHandler.T_HEX_FILE hxFile = default(FileHandler.T_HEX_FILE);
			ProjectData.ClearProjectError();
			try
			{
				string fileSearch;
				// Maps each device, and its NoProg variant, to the file-name prefix its update
				// files begin with; unknown devices return at once with an empty FileName.
				switch (dev)
				{
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboard:
					case globals_Renamed.T_DEVICES.DevSimBabyHeadboardNoProg:
						fileSearch = "SimbabyHead";
						break;
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoard:
					case globals_Renamed.T_DEVICES.DevSimBabyMainBoardNoProg:
						fileSearch = "SimBabyMain";
						break;
					case globals_Renamed.T_DEVICES.DevSimManMainboard:
					case globals_Renamed.T_DEVICES.DevSimManMainboardNoProg:
						fileSearch = "SimManMain";
						break;
					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoard:
					case globals_Renamed.T_DEVICES.DevSimManPedalPulseBoardNoProg:
						fileSearch = "SimManPPulse";
						break;
					case globals_Renamed.T_DEVICES.DevMonitor:
						fileSearch = "Monitor";
						break;
					case globals_Renamed.T_DEVICES.DevLinkBox:
					case globals_Renamed.T_DEVICES.DevLinkBoxNoProg:
						fileSearch = "LinkBox";
						break;
					default:
						hxFile.FileName = "";
						return hxFile;
				}
				Scripting.FileSystemObject fs = new Scripting.FileSystemObjectClass();
				Scripting.Folder folder = fs.GetFolder(FileHandler.getHexFilesPath());
				// Versions are two-digit strings taken right after the prefix: major (verHi) then
				// minor (verLo), so SimManMain0210.hex is version 02.10.
				string verLo = "00";
				string verHi = "00";
				IEnumerator enumerator = folder.Files.GetEnumerator();
				while (true)
				{
					if (!enumerator.MoveNext())
					{
						break;
					}
					Scripting.File fr = (Scripting.File)enumerator.Current;
					// First pass picks the highest major among files whose names start with the
					// prefix (case-insensitive). Val compares the digits numerically, so a major
					// of "00" never replaces the initial value.
					if (Strings.InStr(1, fr.Name, fileSearch, CompareMethod.Text) == 1 && Conversion.Val(Strings.Mid(fr.Name, checked(Strings.Len(fileSearch) + 1), 2)) > Conversion.Val(verHi))
					{
						verHi = Strings.Mid(fr.Name, checked(Strings.Len(fileSearch) + 1), 2);
					}
				}
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
				enumerator = folder.Files.GetEnumerator();
				while (true)
				{
					if (!enumerator.MoveNext())
					{
						break;
					}
					Scripting.File fr2 = (Scripting.File)enumerator.Current;
					// Second pass only considers files starting with prefix plus the chosen major
					// and picks the highest minor. Given SimManMain0103, 0205 and 0210, the pass
					// chooses "10", so 0210 is selected.
					if (Strings.InStr(1, fr2.Name, fileSearch + verHi, CompareMethod.Text) == 1 && Conversions.ToByte(Strings.Mid(fr2.Name, checked(Strings.Len(fileSearch) + 3), 2)) > Conversions.ToByte(verLo))
					{
						verLo = Strings.Mid(fr2.Name, checked(Strings.Len(fileSearch) + 3), 2);
					}
				}
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
				if (Conversions.ToDouble(verHi) == 0.0 & Conversions.ToDouble(verLo) == 0.0)
				{
					// Error 53 is raised when neither pass found a version above zero; the catch
					// treats this number as a silent not-found.
					Information.Err().Raise(53, null, "File not found:" + fileSearch, null, null);
				}
				else
				{
					if (dev == globals_Renamed.T_DEVICES.DevMonitor)
					{
						// Monitor updates are executables; all other devices use hex files.
						hxFile.FileName = fileSearch + verHi + verLo + ".exe";
					}
					else
					{
						hxFile.FileName = fileSearch + verHi + verLo + ".hex";
					}
					hxFile.FilePath = FileHandler.getHexFilesPath();
					hxFile.fileVerH = Conversions.ToByte(verHi);
					hxFile.fileVerL = Conversions.ToByte(verLo);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				// Errors other than 0 and 53, for example a name whose minor digits cannot convert
				// to a byte, are reported to the shared handler. Every failure leaves FileName
				// empty.
				if (!(Information.Err().Number == 0 | Information.Err().Number == 53))
				{
					globals_Renamed.errHandler(Information.Err().Number, Information.Err().Source, Information.Err().Description, "FileHandler", "FindLatestHexFile");
				}
				hxFile.FileName = "";
				ProjectData.ClearProjectError();
			}
			return hxFile;
		}

		private enum CSIDLValue : int
		{
			CSIDL_LOCAL_APPDATA = 28,
			CSIDL_COMMON_DOCUMENTS = 46,
			CSIDL_PROGRAMS = 2,
			CSIDL_MYDOCUMENTS = 12
		}

		/// <summary>
		/// Result of findLatestHexFile; an empty FileName means no usable file was found, and the
		/// version bytes are then left at their defaults.
		/// </summary>
		public struct T_HEX_FILE
		{
			public string FileName;
			public string FilePath;
			public byte fileVerH;
			public byte fileVerL;
		}

		/// <summary>
		/// HRESULT values returned by SHGetFolderPath.
		/// </summary>
		private enum sFolderRetValues : int
		{
			S_OK = 0,
			S_FALSE = 1,
			E_INVALIDARG = -2147024809
		}
	}
}
