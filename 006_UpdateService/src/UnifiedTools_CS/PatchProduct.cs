/*
 * Describes patches and the checks that decide whether a patch applies to this machine, as objects
 * loaded from XML. PatchProductInfo.IsValid asks each SpecificProductVersion whether its product
 * is installed within a version range. Each SpecificProductVersion then checks its SpecificFile
 * size and MD5, SpecificRegistry values and SpecificCommand output against expected values. Last,
 * IsValid probes the download URL once and caches the answer on the instance.
 * InstallationProcedure and InstallationStep trees hold the install script, and
 * ReplaceMainInstaller points every MainInstaller step at a downloaded file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Win32;
using UnifiedTools;

namespace UnifiedTools_CS
{
	/// <summary>
	/// Root object for the XML list of patches.
	/// </summary>
	public class PatchProductContainer
	{
		public List<PatchProductInfo> Patches = new List<PatchProductInfo>();
	}

	[Serializable]
	public class PatchProductInfo
	{
		/// <summary>
		/// Set on the first download probe in IsValid, so later calls reuse _canAccess instead of
		/// sending another request.
		/// </summary>
		[XmlIgnore]
		private bool _checkedAccess;

		[XmlIgnore]
		private bool _canAccess;

		public string PatchName { get; set; }

		public string PatchDescription { get; set; }

		public string DownloadURL { get; set; }

		public string Version { get; set; }

		public string InstalledVersionRegistryLocation { get; set; }

		public string InstalledExecutionRegistryLocation { get; set; }

		public string InstalledUninstallRegistryLocation { get; set; }

		public string PreDownloadText { get; set; }

		public string PreInstallText { get; set; }

		public string PostInstallText { get; set; }

		public PostInstallActionEnum PostInstallAction { get; set; }

		public string PostInstallScript { get; set; }

		public string IconName { get; set; }

		public InstallationProcedure InstallationProcedure { get; set; }

		public int PatchID { get; set; }

		public List<SpecificProductVersion> RequiredProducts { get; set; }

		public List<SpecificProductVersion> HandledProducts { get; set; }

		/// <summary>
		/// Checks run in order and the first failure returns false. PatchID -1 (NewProduct) is
		/// refused when refuseIfProduct is set. Every required product must be valid, and at least
		/// one handled product must be valid. For a PatchID other than 0, not every valid handled
		/// product may be blocked. Finally the download URL must answer with a non-empty body. With
		/// refuseIfCannotDownload false, the network is never touched.
		/// </summary>
		public bool IsValid(bool refuseIfProduct = true, bool refuseIfCannotDownload = true)
		{
			if (refuseIfProduct && this.PatchID == -1)
			{
				return false;
			}
			if (this.RequiredProducts != null && this.RequiredProducts.Count > 0)
			{
				foreach (SpecificProductVersion specificProductVersion in this.RequiredProducts)
				{
					if (!specificProductVersion.IsValid())
					{
						return false;
					}
				}
			}
			if (this.HandledProducts != null && this.HandledProducts.Count > 0)
			{
				bool anyValid = false;
				if (this.HandledProducts != null)
				{
					foreach (SpecificProductVersion specificProductVersion in this.HandledProducts)
					{
						if (specificProductVersion.IsValid())
						{
							anyValid = true;
							break;
						}
					}
				}
				if (!anyValid)
				{
					return false;
				}
			}
			// Example: two handled products are valid and one has this patch blocked, so
			// validCount 2 and blockedCount 1, and the patch stays valid. If both were blocked, 2
			// == 2 and it is refused. validCount is at least 1 here because of the check above.
			if (this.HandledProducts != null && this.HandledProducts.Count > 0 && this.PatchID != 0)
			{
				int validCount = 0;
				int blockedCount = 0;
				foreach (SpecificProductVersion specificProductVersion in this.HandledProducts)
				{
					if (specificProductVersion.IsValid())
					{
						validCount++;
						if (InstallationManager.Instance.IsPatchBlocked(specificProductVersion.Product, (PatchProductInfo.PatchEnum)this.PatchID))
						{
							blockedCount++;
						}
					}
				}
				if (blockedCount == validCount)
				{
					return false;
				}
			}
			// Once _checkedAccess is true, this branch is skipped and the cached _canAccess is
			// returned from the final line.
			if (refuseIfCannotDownload && !this._checkedAccess)
			{
				try
				{
					// Set before the request, so a failed or timed-out probe is also cached as
					// false and never retried on this instance.
					this._checkedAccess = true;
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(this.DownloadURL);
					httpWebRequest.Timeout = 1000;
					// The probe asks for a range starting at byte 0 with a one-second timeout. Any
					// positive Content-Length counts as downloadable, and any exception counts as
					// not.
					httpWebRequest.AddRange(0);
					httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
					using (WebResponse response = httpWebRequest.GetResponse())
					{
						this._canAccess = (response.ContentLength > 0L);
					}
				}
				catch
				{
					this._canAccess = false;
				}
			}
			else if (!refuseIfCannotDownload)
			{
				return true;
			}
			return this._canAccess;
		}

		/// <summary>
		/// PatchID 0 matches PatchEnum.None, which IsValid treats as not blockable.
		/// </summary>
		public PatchProductInfo()
		{
			this.PatchID = 0;
		}

		public PatchProductInfo(string aName, string aURL, List<SpecificProductVersion> aRequiredProducts, List<SpecificProductVersion> aHandledProducts, PatchProductInfo.PatchEnum aPatchID = PatchProductInfo.PatchEnum.None, string aIconName = "", string aVersion = "")
		{
			this.Version = aVersion;
			this.IconName = aIconName;
			this.PatchID = (int)aPatchID;
			this.PatchName = aName;
			this.DownloadURL = aURL;
			this.RequiredProducts = aRequiredProducts;
			this.HandledProducts = aHandledProducts;
		}

		/// <summary>
		/// Downloads DownloadURL + ".png" into a fixed subfolder of the temp path, named by
		/// IconName, unless that file already exists. Every error is swallowed, so a missing icon
		/// never stops the caller.
		/// </summary>
		public void TryDownloadIcon()
		{
			try
			{
				if (!string.IsNullOrEmpty(this.IconName))
				{
					string path = Path.Combine(Path.GetTempPath(), "Zalrevel Simulation Setup Assistant");
					string iconPath = Path.GetFullPath(Path.Combine(path, this.IconName));
					// The trailing separator makes the prefix test match only paths inside the
					// folder, not a sibling folder whose name starts the same way.
					string baseFolder = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
					// An IconName such as "..\x.png" resolves outside the folder, and the method
					// returns without downloading.
					if (!iconPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
					{
						return;
					}
					if (!File.Exists(iconPath))
					{
						WebClient webClient = new WebClient();
						if (!Directory.Exists(path))
						{
							Directory.CreateDirectory(path);
						}
						string iconUrl = this.DownloadURL + ".png";
						if (!File.Exists(iconPath))
						{
							webClient.DownloadFile(new Uri(iconUrl), iconPath);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Values count up from None = 0, with NewProduct = -1. IsValid gives -1 and 0 special
		/// meaning, and it passes other PatchID values to IsPatchBlocked cast to this enum.
		/// </summary>
		public enum PatchEnum
		{
			NewProduct = -1,
			None,
			VCA,
			MU,
			ELO_1_0,
			ELO_1_1,
			VCA_5_2,
			VCA_5_3,
			VOC_5_4,
			LSH_5_4,
			Win10_5_4,
			SV_5_4,
			AdHoc_5_4,
			ELO_6_3,
			PPC_6_3,
			SSS_6_3,
			SimMom_6_3,
			SFN_6_4
		}
	}

	[Serializable]
	public class InstallationProcedure
	{
		public string InstallingProduct { get; set; }
		public string Title { get; set; }
		public string Icon { get; set; }
		public string FolderPath { get; set; }

		public List<InstallationStep> Steps { get; set; }
	}

	[Serializable]
	public class InstallationStep
	{
		public string Title { get; set; }
		public string Executable { get; set; }
		public string WorkingPath { get; set; }
		public string Arguments { get; set; }
		public int ProgressWeight { get; set; }
		public int? EstimatedTimeMinutes { get; set; }
		public bool HideProgress { get; set; }
		public InstallationStepCategory Category { get; set; }
		public InstallationCondition Condition { get; set; }
		public InstallationDialog Dialog { get; set; }
		public string Action { get; set; }
		public List<InstallationStep> Steps { get; set; }
		/// <summary>
		/// Walks the whole step tree depth-first. Every MainInstaller step at any depth gets the
		/// target file wrapped in quotes, so a path such as C:\My Files\setup.exe stays one token.
		/// </summary>
		public void ReplaceMainInstaller(string targetFile)
		{
			if (this.Category == InstallationStepCategory.MainInstaller)
			{
				this.Executable = "\"" + targetFile + "\"";
			}
			if (this.Steps != null)
			{
				foreach (InstallationStep installationStep in this.Steps)
				{
					installationStep.ReplaceMainInstaller(targetFile);
				}
			}
		}

	}

	[Serializable]
	public class InstallationDialog
	{
		public string Title { get; set; }
		public string Text { get; set; }
		public string Icon { get; set; }
		public List<InstallationDialogButton> Buttons { get; set; }
	}

	[Serializable]
	[XmlType("Button")]
	public class InstallationDialogButton
	{
		public string Text { get; set; }
		public string Action { get; set; }
	}

	[Serializable]
	public class InstallationCondition
	{
		/// <summary>
		/// Operator defaults to EQUAL when the XML leaves it out.
		/// </summary>
		public InstallationCondition()
		{
			this.Operator = InstallationConditionOperatorEnum.EQUAL;
		}
		public string Script { get; set; }
		public string Action { get; set; }
		public string Value { get; set; }
		public InstallationConditionOperatorEnum Operator { get; set; }
	}

	[Serializable]
	public class Codeword
	{
		public string Key { get; set; }
		public SpecificRegistry Registry { get; set; }
		public SpecificCommand Command { get; set; }

		/// <summary>
		/// Registry takes precedence over Command when both are set. If neither is set, or either
		/// one throws, the result is "".
		/// </summary>
		public string GetValue()
		{
			try
			{
				if (this.Registry != null)
				{
					return this.Registry.GetValue();
				}
				if (this.Command != null)
				{
					return this.Command.GetValue(null);
				}
			}
			catch
			{
			}
			return "";
		}
	}

	[Serializable]
	public class SpecificRegistry
	{
		public string Key { get; set; }
		public string ValueName { get; set; }
		public string DefaultValue { get; set; }
		public string Value { get; set; }
		/// <summary>
		/// A match is either both values null or an exact, case-sensitive string equality.
		/// Exceptions thrown while reading the registry count as a mismatch.
		/// </summary>
		public bool IsValid()
		{
			try
			{
				string value = this.GetValue();
				return (value == null && this.Value == null) || (value != null && value.Equals(this.Value));
			}
			catch
			{
				return false;
			}
		}

		public string GetValue()
		{
			// Registry.GetValue takes a full key path including the root hive. It returns null
			// when the key does not exist, and DefaultValue when only the value name is missing.
			object obj = Registry.GetValue(this.Key, this.ValueName, this.DefaultValue);
			if (obj == null)
			{
				// Falls back to DefaultValue here as well, so a missing key and a missing value
				// name read the same.
				obj = this.DefaultValue;
			}
			if (obj != null)
			{
				return obj.ToString();
			}
			return null;
		}
	}

	[Serializable]
	public class SpecificCommand
	{
		public string Command { get; set; }
		public string Argument { get; set; }
		public string Value { get; set; }
		public bool IsValid(string installationFolder = null)
		{
			bool result;
			try
			{
				// Surrounding whitespace and newlines from the command output are trimmed before
				// an exact comparison with Value. A failure to start the process counts as a
				// mismatch.
				result = this.GetValue(installationFolder).Trim().Equals(this.Value);
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}
			
		/// <summary>
		/// Command is resolved against installationFolder only when that folder exists; otherwise
		/// it is used as given. When the resolved file does not exist, nothing runs and "" is
		/// returned.
		/// </summary>
		public string GetValue(string installationFolder = null)
		{
			string result = "";
			string fileName = this.Command;
			if (!string.IsNullOrEmpty(installationFolder) && Directory.Exists(installationFolder))
			{
				fileName = Path.Combine(installationFolder, this.Command);
			}
			if (File.Exists(fileName))
			{
				string str = this.Argument;
				// The sysnative path lets a 32-bit process reach the 64-bit cmd.exe. The command
				// runs hidden and its standard output is redirected so it can be read back.
				Process process = Process.Start(new ProcessStartInfo(Environment.ExpandEnvironmentVariables("%windir%") + "\\sysnative\\cmd.exe")
				{
					Arguments = "/C \"" + fileName + "\" " + str,
					WorkingDirectory = installationFolder,
					WindowStyle = ProcessWindowStyle.Hidden,
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true
				});
				// ReadToEnd blocks until the process closes its output, so the loop normally runs
				// once and collects everything the command printed.
				while (!process.StandardOutput.EndOfStream)
				{
					result += process.StandardOutput.ReadToEnd();
				}
			}
			return result;
		}
	}

	[Serializable]
	public class SpecificFile
	{
		public string Path { get; set; }
		public string MD5 { get; set; }
		public long Bytes { get; set; }
		public bool MissingFile { get; set; }
		public SpecificFile()
		{
			this.MissingFile = false;
		}
		public SpecificFile(string aPath, long aBytes, string aMD5)
		{
			this.Path = aPath;
			this.MD5 = aMD5;
			this.Bytes = aBytes;
		}
		/// <summary>
		/// A missing file passes only when MissingFile is set. A present file must match Bytes
		/// exactly before the more costly MD5 hash is computed.
		/// </summary>
		public bool IsValid(string basePath)
		{
			string path = System.IO.Path.Combine(basePath, this.Path);
			if (!File.Exists(path))
			{
				if (this.MissingFile)
				{
					return true;
				}
				return false;
			}
			else
			{
				if (new FileInfo(path).Length != this.Bytes)
				{
					return false;
				}
				string md5 = "";
				using (MD5 md5Hasher = System.Security.Cryptography.MD5.Create())
				{
					using (FileStream fileStream = File.OpenRead(path))
					{
						byte[] hash = md5Hasher.ComputeHash(fileStream);
						StringBuilder stringBuilder = new StringBuilder(hash.Length * 2);
						foreach (byte b in hash)
						{
							// Each hash byte becomes two lowercase hex digits, for example 0x0A
							// gives "0a". The comparison below is case-sensitive, so the stored
							// MD5 must be lowercase.
							stringBuilder.AppendFormat("{0:x2}", b);
						}
						md5 = stringBuilder.ToString();

					}
				}
				if (!md5.Equals(this.MD5))
				{
					return false;
				}
				return true;
			}
		}
	}

	[Serializable]
	public class SpecificProductVersion
	{
		public InstallationManager.InstallationEnum Product { get; set; }
		public string MinVersion { get; set; }
		public string MaxVersion { get; set; }
		public List<SpecificFile> RequiredFiles { get; set; }
		public List<SpecificRegistry> RequiredRegistry { get; set; }
		public List<SpecificCommand> RequiredCommand { get; set; }
		public SpecificProductVersion()
		{
		}
		public SpecificProductVersion(InstallationManager.InstallationEnum aProd, string aMinVersion, string aMaxVersion, List<SpecificFile> aRequiredFiles, List<SpecificRegistry> aRequiredRegistry)
		{
			this.Product = aProd;
			this.MinVersion = aMinVersion;
			this.MaxVersion = aMaxVersion;
			this.RequiredFiles = aRequiredFiles;
			this.RequiredRegistry = aRequiredRegistry;
		}
		/// <summary>
		/// The product must be installed, and its version must lie within MinVersion and
		/// MaxVersion, both ends inclusive. Every listed file, registry value and command must also
		/// match. Example: installed 5.3.1 with Min 5.2 and Max 5.4 passes both version tests.
		/// </summary>
		public bool IsValid()
		{
			InstallationProductInfo installation = InstallationManager.Instance.GetInstallation(this.Product);
			if (!installation.Installed)
			{
				return false;
			}
			// The version tests are skipped when the installed version is empty. A version string
			// that Version cannot parse throws out of this method.
			if (this.MinVersion != null && !string.IsNullOrEmpty(installation.Version) && new Version(installation.Version) < new Version(this.MinVersion))
			{
				return false;
			}
			if (this.MaxVersion != null && !string.IsNullOrEmpty(installation.Version) && new Version(installation.Version) > new Version(this.MaxVersion))
			{
				return false;
			}
			if (this.RequiredFiles != null && this.RequiredFiles != null)
			{
				foreach (SpecificFile specificFile in this.RequiredFiles)
				{
					// File paths and command paths are resolved relative to the product's install
					// folder.
					if (!specificFile.IsValid(installation.InstallPath))
					{
						return false;
					}
				}
			}
			if (this.RequiredRegistry != null && this.RequiredRegistry != null)
			{
				foreach (SpecificRegistry specificRegistry in this.RequiredRegistry)
				{
					if (!specificRegistry.IsValid())
					{
						return false;
					}
				}
			}
			if (this.RequiredCommand != null && this.RequiredCommand != null)
			{
				foreach (SpecificCommand specificCommand in this.RequiredCommand)
				{
					if (!specificCommand.IsValid(installation.InstallPath))
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
