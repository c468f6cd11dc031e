/*
 * Handles SimStore scenario files: detecting them, checking their license against a whitelist,
 * unpacking or decrypting them, and importing or syncing scenario bundles. Most operations create
 * a Whitelist, call Load then ValidateExistingWhitelist, look up the scenario by the guid from the
 * file's encrypted header, and map the Return exceptions thrown on the way to Result codes.
 * Patient cases are kept in a static cache that is filled on first lookup and cleared by
 * InvalidatePatientCaseCache. One static Sync session carries state between SyncStart, SyncTick
 * and SyncAbort, and its events are forwarded to this class's static events.
 */
using Simbox.Scenario;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Simbox.Client
{
	//
	// Summary:
	//     Manager class for the SimStore Client Library.
	public class SimboxManager
	{
		//
		// Summary:
		//     Callback type for whitelist update events.
		public delegate void WhitelistUpdated(object sender, WhitelistSyncArgs e);

		//
		// Summary:
		//     Callback type for file downloaded event.
		public delegate void FileDownloaded(object sender, FileDownloadEventArg e);

		//
		// Summary:
		//     Callback type for logging.
		public delegate void LogWriteCallback(string s);

		//
		// Summary:
		//     Callback types for when client starts to sync.
		public delegate SyncAnswer SyncUpdateCallback(List<string> scenariosToUpdate);

		/// <summary>
		/// Patient cases found on disk, with their ids filled in. Null means not loaded yet, so
		/// CheckPatientCaseLicense and GetPatientCase reload it on demand. A failed load leaves an
		/// empty list, which stays cached until InvalidatePatientCaseCache sets it back to null.
		/// </summary>
		private static List<PatientCaseInfo> cachePatientCaseInfo;

		/// <summary>
		/// The current sync session. SyncStart replaces it, SyncAbort clears it, and SyncTick
		/// reports Aborted while it is null.
		/// </summary>
		private static Sync sync = null;

		//
		// Summary:
		//     Event raised when whitelist has been updated.
		public static event WhitelistUpdated OnWhitelistUpdated;

		//
		// Summary:
		//     Event raised when a file has been downloaded.
		public static event FileDownloaded OnFileDownloaded;

		//
		// Summary:
		//     Clears the cached data containing the patient cases.
		public static void InvalidatePatientCaseCache()
		{
			// The next patient case lookup rebuilds the list from the whitelist and the files on
			// disk.
			cachePatientCaseInfo = null;
		}

		/// <summary>
		/// Rebuilds the patient case cache. The whitelist is loaded and validated, then matched
		/// against the files on disk, and each listed case gets its id read from its own archive.
		/// </summary>
		private static void LoadPatientCaseInfo()
		{
			// Reset first, so a failure in any step below cannot leave the old entries in place.
			cachePatientCaseInfo = null;

			try
			{
				Whitelist whitelist = new Whitelist();
				whitelist.Load();
				whitelist.ValidateExistingWhitelist();
				whitelist.FindFilesOnDisk();
				List<PatientCaseInfo> info = whitelist.GetListOfPatientCasesFoundOnDisk();
				LoadPatientCaseIds(info);
				// Assigned only after every id has been read. A case whose archive could not be
				// read keeps an empty id.
				cachePatientCaseInfo = info;
				return;
			}
			catch
			{
			}

			// Any failure above lands here. An empty list, unlike null, stops every later lookup
			// from retrying the load until InvalidatePatientCaseCache is called.
			cachePatientCaseInfo = new List<PatientCaseInfo>();
			return;
		}

		/// <summary>
		/// Looks up a cached patient case by id. A practice case passes even when expired, a
		/// non-practice case passes only while unexpired, and an unknown id fails. The first match
		/// decides, so later entries with the same id are ignored. An empty id matches a case whose
		/// id could not be read.
		/// </summary>
		public static bool CheckPatientCaseLicense(string id)
		{
			if (cachePatientCaseInfo == null)
				LoadPatientCaseInfo();
			foreach (PatientCaseInfo info in cachePatientCaseInfo)
			{
				if (info.id == id)
					return info.practice || !info.expired;
			}
			return false;
		}

		//
		// Summary:
		//     Parses a patient case file
		//
		// Parameters:
		//   path:
		//     The path to the file
		//
		//   info:
		//     Output info if successful
		//
		// Returns:
		//     true if successful.
		public static bool LoadPatientCaseInfoFromFile(string path, out PatientCaseInfo info)
		{
			// info is null on every false return.
			info = null;
			// The comparison is case-sensitive, so a name ending in .PATIENTCASE is rejected.
			if (!path.EndsWith(".patientcase")) return false;
			if (!File.Exists(path)) return false;

			try
			{
				ScenarioInfo tmpInfo;
				// Also rejects files that fail IsSimStoreScenario. For .patientcase, that means
				// the file does not start with a zip signature.
				if (LoadHeaderDirect(path, out tmpInfo) != Result.Ok)
					return false;

				PatientCaseInfo _info = new PatientCaseInfo();
				_info.scenarioFilenameOnDisk = path;
				_info.practice = tmpInfo.practice;
				_info.guid = tmpInfo.guid;
				// Reads the id and checks the embedded guid. On failure the id stays empty, but
				// true is still returned.
				LoadPatientCaseIds(new List<PatientCaseInfo>() { _info });
				info = _info;
				return true;
			}
			catch
			{

			}
			return false;
		}

		/// <summary>
		/// Uses the same lazy load and first-match lookup as CheckPatientCaseLicense, but returns
		/// the entry itself without any license check. Returns null when no cached case has the id.
		/// </summary>
		public static PatientCaseInfo GetPatientCase(string id)
		{
			if (cachePatientCaseInfo == null)
				LoadPatientCaseInfo();
			foreach (PatientCaseInfo info in cachePatientCaseInfo)
			{
				if (info.id == id)
					return info;
			}
			return null;
		}

		//
		// Summary:
		//     Value indicating if SimStore runs on a server
		public static bool IsRunningOnServer
		{
			// When true, CheckLicense and both UnzipScenario methods skip the whitelist check, as
			// they do for practice scenarios.
			get
			{
				return Config.IsRunningOnServer;
			}
			set
			{
				Config.IsRunningOnServer = value;
			}
		}

		//
		// Summary:
		//     Get folder to place scenarios in
		public static string ScenarioFolder
		{
			get
			{
				return Config.Get().SimboxScenarioFolder();
			}
		}

		//
		// Summary:
		//     Get folder to place support material in
		public static string SupportMaterialFolder
		{
			get
			{
				return Config.Get().SimboxMaterialFolder();
			}
		}

		//
		// Summary:
		//     Initializes the local hidden data. Can be called more than once.
		//
		// Parameters:
		//   productName:
		//     The name of the product
		//
		//   productVersion:
		//     The version of the product
		public static void InitDeviceId(string productName, double productVersion)
		{
			Config.Get().InitDeviceId(productName, productVersion);
		}

		//
		// Summary:
		//     Determine whether the device has an id for the product.
		//
		// Parameters:
		//   productName:
		//     The name of the product
		//
		// Returns:
		//     Returns true if the id exists
		public static bool HasDeviceId(string productName)
		{
			return Config.HasDeviceId(productName);
		}

		//
		// Summary:
		//     Get device ID (UUID)
		//
		// Returns:
		//     On success, the UUID is returned.
		public static string DeviceId()
		{
			return Config.Get().DeviceId();
		}

		//
		// Summary:
		//     Create a set of keys for external licensing providers
		//
		// Parameters:
		//   keys:
		//     supported keys from whitelist.advanced.keys
		//
		//   legacySimStoreIdList:
		//     UUID keys from Simstore from older SimStore version
		public static void CreateExternalLicensingHardwareId(List<string> keys, List<string> legacySimStoreIdList = null)
		{
			Config.Get().CreateExternalLicensingHardwareId(keys, legacySimStoreIdList);
		}

		//
		// Summary:
		//     Get the IDs created by the CreateExternalLicensingHardwareId function.
		public static List<string> GetExternalLicensingHardwareIds()
		{
			return Config.Get().GetExternalLicensingHardwareIds();
		}

		//
		// Summary:
		//     Get Simstore IDs created from older SimStore versions. Returns an empty dictionary of
		//     none.
		public static Dictionary<string, string> GetLegacySimStoreIds()
		{
			return Config.Get().simstoreHardwareIdFromLegacy;
		}

		//
		// Summary:
		//     Get product name from scenario file
		//
		// Parameters:
		//   filename:
		//     The file to parse
		//
		// Returns:
		//     Returns the product name if exist, otherwise null
		public static string GetProductName(string filename)
		{
			// The lower-cased extension picks the rule. .scx and .sce files are opened and read,
			// the other known extensions map straight to a fixed product name, and anything else
			// gives null.
			var extension = Path.GetExtension(filename).ToLowerInvariant();
			object cookie;
			string script;
			ICSharpCode.SharpZipLib.Zip.ZipFile zip = null;
			switch (extension)
			{
				case ".scx":
					// Decrypts with overrideWhitelist set to true, so reading the product name
					// needs no license. zip stays null on any non-Ok result.
					if (LoadScenarioDirect(filename, false, out cookie, out script, out zip, true) != Result.Ok || zip == null)
						return null;

					// Without a ScenarioInfo.xml entry the product cannot be told.
					if (null == zip.GetEntry("ScenarioInfo.xml"))
						return null;

					string content;
					using (var s = zip.GetInputStream(zip.GetEntry("ScenarioInfo.xml")))
					using (var reader = new StreamReader(s))
					{
						content = reader.ReadToEnd();
					}
					// Uses a plain regex rather than an XML parse. The greedy group takes
					// everything between the first opening tag and the last closing tag on the
					// same line.
					var manikinmatch = Regex.Match(content, "<AA:TargetedManikin>(.*)</AA:TargetedManikin>");
					if (manikinmatch.Success)
					{
						var retval = manikinmatch.Groups[1].ToString();
						// Some manikin names are folded into the product names used below. ALS
						// becomes AlsIa, as for .sca files, and both SimMom delivery variants
						// become SimMom, as for .scm files.
						if (retval == "ALS")
							retval = "AlsIa";
						if (retval == "SimMomManualDelivery" || retval == "SimMomAutomaticDelivery")
							retval = "SimMom";
						return retval;
					}
					return null;

				case ".sce":
					string filecontent;
					try
					{
						// The result code is not checked. On failure filecontent stays empty, so
						// the regex below finds no match and null is returned. The archive is
						// closed in finally because only the text is needed.
						LoadScenarioDirect(filename, false, out cookie, out filecontent, out zip, true);
					}
					catch (Exception e)
					{
						throw e;
					}
					finally
					{
						if (zip != null)
						{
							zip.Close();
							zip = null;
						}
					}
					// With Multiline, ^ matches at each line start. The two groups are the single
					// characters around the dot after the tag. For example, "# Code generator:
					// 4.2-SimMan" gives group 1 "4" and the result SimMan3G, while "3.1-SimMan"
					// gives SimMan.
					var match = Regex.Match(filecontent, "^# Code generator:[\\s]*(.)\\.(.)-SimMan", RegexOptions.Multiline);
					if (match.Success)
					{
						if (match.Groups[1].ToString() == "4")
							return "SimMan3G";
						return "SimMan";
					}
					return null;

				case ".scb":
					return "SimBaby";

				case ".sct":
					return "SimNewB";

				case ".sca":
					return "AlsIa";

				case ".scj":
					return "SimJunior";

				case ".scm":
					return "SimMom";

				default:
					return null;
			}
		}

		/// <summary>
		/// Lists the whitelisted scenarios found on disk. Any failure while loading, validating or
		/// scanning yields an empty list instead of an error, so a missing whitelist looks the same
		/// as having no scenarios.
		/// </summary>
		public static List<ScenarioInfo> GetScenarios()
		{
			List<ScenarioInfo> scenarios = new List<ScenarioInfo>();
			try
			{
				Whitelist whitelist = new Whitelist();
				whitelist.Load();
				whitelist.ValidateExistingWhitelist();
				whitelist.FindFilesOnDisk();
				scenarios = whitelist.GetListOfScenariosFoundOnDisk();
			}
			catch { }
			return scenarios;
		}

		//
		// Summary:
		//     Determines if a (compatible) scenario file is a SimStore scenario.
		public static bool IsSimStoreScenario(string scenarioFilename)
		{
			// Decides from the lower-cased extension. The listed formats and names without an
			// extension are never SimStore scenarios. A .patientcase file only needs a zip
			// signature, and every other extension is opened to look for a simstore.xml.cy8 entry.
			string extension = Path.GetExtension(scenarioFilename).ToLower();
			switch (extension)
			{
				case ".escx":
				case ".esce":
				case ".textpatient":
				case ".patient":
				case "":
					return false;
				case ".patientcase":
					{
						bool isZip = false;
						try
						{
							using (FileStream fs = File.OpenRead(scenarioFilename))
							{
								//validate magic bytes for a zip file
								isZip = isZipFile(fs);
							}
						}
						catch (Exception e)
						{
							Log.WriteException(e);
						}
						// Stays false when the file cannot be opened; the exception is only
						// logged.
						return isZip;
					}
				default:
					return ScenarioContainsSimStoreHeader(scenarioFilename); //for .scx and .sce
			}
		}

		//
		// Summary:
		//     Check if a scenario can be run, independently of the product.
		//
		// Parameters:
		//   scenarioFilename:
		//     The file to check
		//
		//   info:
		//     The ScenarioInfo object is populated with the data.
		public static Result LoadHeaderDirect(string scenarioFilename, out ScenarioInfo info)
		{
			// info is never null on return, but its fields are filled only on Ok. NotSimStore
			// comes from the extension and content check, and any failure reading the header
			// becomes CorruptedData.
			info = new ScenarioInfo();

			if (!IsSimStoreScenario(scenarioFilename))
				return Result.NotSimStore;

			try
			{
				ScenarioHeader header = Scenario.LoadHeaderDirect(scenarioFilename);
				info.guid = header.guid.ToString();
				info.practice = header.practice;
			}
			catch
			{
				return Result.CorruptedData;
			}

			return Result.Ok;
		}

		/// <summary>
		/// Works on an already unpacked folder. The guid in its simstore.xml.cy8 header selects the
		/// whitelist entry, which is then matched against the scenario and material folders to
		/// build the info. info stays null on any non-Ok result.
		/// </summary>
		public static Result LoadScenarioInfo(string folder, out ScenarioInfo info)
		{
			info = null;
			try
			{
				Whitelist whitelist = new Whitelist();
				whitelist.Load();
				whitelist.ValidateExistingWhitelist();
				// LoadHeader turns any read or decrypt failure into CorruptedData.
				var header = LoadHeader(folder);
				var scenario = whitelist.GetScenario(header.guid.ToString());
				var scenarioFolder = Config.Get().SimboxScenarioFolder();
				var materialFolder = Config.Get().SimboxMaterialFolder();
				scenario.FindFilesOnDisk(scenarioFolder, materialFolder);
				info = scenario.GetScenarioInfo();
			}
			catch (Return.WhitelistNotFound)
			{
				return Result.WhiteListNotFound;
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.ValidationError)
			{
				return Result.ValidationError;
			}
			catch (Return.DeviceIDError)
			{
				return Result.DeviceIDError;
			}
			catch (Return.ClockError)
			{
				return Result.ClockError;
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch (Return.NoLicense)
			{
				return Result.NoLicense;
			}
			catch
			{
				// ExpiredError, IsLocked and SyncRequired have no case of their own here, so they
				// end up as Unknown.
				return Result.Unknown;
			}
			return Result.Ok;
		}

		/// <summary>
		/// Checks whether a scenario file may run on this device. After the SimStore and header
		/// checks, practice scenarios and server mode pass at once. Otherwise the product's
		/// whitelist must list the scenario as unexpired, and some failures fall back to the SimSW
		/// whitelist. Each Return outcome becomes a Result, and any other exception becomes
		/// Unknown.
		/// </summary>
		public static Result CheckLicense(string scenarioFilename)
		{
			string productname = null;
			if (!IsSimStoreScenario(scenarioFilename))
				return Result.NotSimStore;
			// The product name selects which whitelist is checked. Null or empty leads to
			// NoLicense below unless the SimSW fallback applies.
			productname = SimboxManager.GetProductName(scenarioFilename);
			try
			{
				//obtain scenario guid
				ScenarioInfo info;
				// A header that cannot be read is reported as NotSimStore here, not as
				// CorruptedData.
				if (LoadHeaderDirect(scenarioFilename, out info) != Result.Ok)
					return Result.NotSimStore;

				//skip check for practice scenarios or if program is running on a server
				if (info.practice || Config.IsRunningOnServer)
					return Result.Ok;

				//first check that the scenario has a valid license
				try
				{
					// Both cases throw NoLicense, which the catch below routes into the SimSW
					// fallback.
					if (String.IsNullOrEmpty(productname))
						throw new Return.NoLicense();
					if (!Config.HasDeviceId(productname))
						throw new Return.NoLicense();
					Whitelist whitelist = new Whitelist(productname);
					whitelist.Load();
					whitelist.ValidateExistingWhitelist();
					var scenario = whitelist.GetScenario(info.guid.ToString());
					if (scenario.HasExpired())
						throw new Return.ExpiredError();
				}
				catch (Exception e)
				{
					// Only these four errors try the SimSW whitelist. ExpiredError,
					// ValidationError and all others are rethrown unchanged, so an expired product
					// license is not rescued by SimSW.
					if (e is Return.FileNotFound || e is Return.NoLicense || e is Return.DeviceIDError || e is Return.WhitelistNotFound)
					{
						// A product name of SimSW, or a device without a SimSW id, has nothing to fall back
						// to, so the original error is rethrown.
						if (productname != "SimSW" && Config.HasDeviceId("SimSW")) //if not already SimSW, then try this license
						{
							//then check if the scenario has a SimSW license (currently used by some central applications)
							Whitelist whitelist = new Whitelist("SimSW");
							// An error from this second lookup, such as WhitelistNotFound,
							// replaces the original error in the result.
							whitelist.Load();
							whitelist.ValidateExistingWhitelist();
							var scenario = whitelist.GetScenario(info.guid.ToString());
							if (scenario.HasExpired())
								throw new Return.ExpiredError();
						}
						else
							throw e;
					}
					else
						throw e;
				}
			}
			catch (Return.WhitelistNotFound)
			{
				return Result.WhiteListNotFound;
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.ValidationError)
			{
				return Result.ValidationError;
			}
			catch (Return.DeviceIDError)
			{
				return Result.DeviceIDError;
			}
			catch (Return.ClockError)
			{
				return Result.ClockError;
			}
			catch (Return.NoLicense)
			{
				return Result.NoLicense;
			}
			catch (Return.ExpiredError)
			{
				return Result.ExpiredError;
			}
			catch
			{
				return Result.Unknown;
			}
			return Result.Ok;
		}

		/// <summary>
		/// Unpacks a scenario to a temporary folder, returned through folder, and checks its
		/// license. Practice scenarios and server mode skip the whitelist. Otherwise the whitelist
		/// is loaded and validated before unpacking, and a failed lookup after unpacking deletes
		/// the folder again in finally.
		/// </summary>
		public static Result UnzipScenario(string scenarioFilename, ref string folder)
		{
			if (!IsSimStoreScenario(scenarioFilename))
				return Result.NotSimStore;

			bool failed = false;
			try
			{
				//obtain scenario guid
				ScenarioInfo info;
				if (LoadHeaderDirect(scenarioFilename, out info) != Result.Ok)
					return Result.NotSimStore;

				//skip check for practice scenarios or if program is running on a server
				if (info.practice || Config.IsRunningOnServer)
				{
					Util.UnzipToTempFolder(scenarioFilename, ref folder);
				}
				else
				{
					//check if the scenario is (still) in the whitelist
					Whitelist whitelist = new Whitelist();
					whitelist.Load();
					whitelist.ValidateExistingWhitelist();
					Util.UnzipToTempFolder(scenarioFilename, ref folder); //set folder even on expired

					// Set after unpacking and before the lookup, so any exception from GetScenario
					// or the expiry check makes finally delete the folder. A failure during
					// whitelist validation or unpacking leaves failed false.
					failed = true;
					var scenario = whitelist.GetScenario(info.guid.ToString());
					if (scenario.HasExpired())
						throw new Return.ExpiredError();

					failed = false;
				}
			}
			catch (Return.WhitelistNotFound)
			{
				return Result.WhiteListNotFound;
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.ValidationError)
			{
				return Result.ValidationError;
			}
			catch (Return.DeviceIDError)
			{
				return Result.DeviceIDError;
			}

			catch (Return.ClockError)
			{
				return Result.ClockError;
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch (Return.NoLicense)
			{
				return Result.NoLicense;
			}
			catch (Return.IsLocked)
			{
				return Result.IsLocked;
			}
			catch (Return.ExpiredError)
			{
				return Result.ExpiredError;
			}
			catch (Return.SyncRequired)
			{
				return Result.SyncRequired;
			}
			catch
			{
				return Result.Unknown;
			}
			finally
			{
				// Runs on every exit, including the early NotSimStore return, but deletes only
				// when the lookup failed. RemoveScenario's own result is ignored.
				if (failed)
					RemoveScenario(folder);
			}
			return Result.Ok;
		}

		/// <summary>
		/// Follows the same flow as UnzipScenario, including the cleanup after a failed lookup, but
		/// unpacks with UnzipToTempFolderSimPad.
		/// </summary>
		public static Result UnzipScenarioSimPad(string scenarioFilename, ref string folder)
		{
			if (!IsSimStoreScenario(scenarioFilename))
				return Result.NotSimStore;

			bool failed = false;
			try
			{
				//obtain scenario guid
				ScenarioInfo info;
				if (LoadHeaderDirect(scenarioFilename, out info) != Result.Ok)
					return Result.NotSimStore;

				// skip check for practice scenarios or if program is running on a server
				if (info.practice || Config.IsRunningOnServer)
				{
					Util.UnzipToTempFolderSimPad(scenarioFilename, ref folder);
				}
				else
				{
					//check that the scenario exist in the whitelist
					Whitelist whitelist = new Whitelist();
					whitelist.Load();
					whitelist.ValidateExistingWhitelist();
					Util.UnzipToTempFolderSimPad(scenarioFilename, ref folder); //set folder even on expired
					failed = true;
					var scenario = whitelist.GetScenario(info.guid.ToString());
					if (scenario.HasExpired())
						throw new Return.ExpiredError();
					failed = false;
				}
			}
			catch (Return.WhitelistNotFound)
			{
				return Result.WhiteListNotFound;
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.ValidationError)
			{
				return Result.ValidationError;
			}
			catch (Return.DeviceIDError)
			{
				return Result.DeviceIDError;
			}

			catch (Return.ClockError)
			{
				return Result.ClockError;
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch (Return.NoLicense)
			{
				return Result.NoLicense;
			}
			catch (Return.IsLocked)
			{
				return Result.IsLocked;
			}
			catch (Return.ExpiredError)
			{
				return Result.ExpiredError;
			}
			catch (Return.SyncRequired)
			{
				return Result.SyncRequired;
			}
			catch
			{
				return Result.Unknown;
			}
			finally
			{
				if (failed)
					RemoveScenario(folder);
			}
			return Result.Ok;
		}

		/// <summary>
		/// Reads the decrypted script bytes from an unpacked folder. The header's guid must match
		/// the guid bytes at the start of the decrypted scenario.tcl.cy8, otherwise CorruptedData
		/// is returned. No whitelist check is made here, and script stays null on failure.
		/// </summary>
		public static Result LoadScenario(string folder, out byte[] script)
		{
			script = null;
			try
			{
				var header = LoadHeader(folder);
				script = DecryptScenarioScript(folder, header.guid); // Detect tampering of the scenario file test
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch
			{
				return Result.Unknown;
			}
			return Result.Ok;
		}

		/// <summary>
		/// Calls the full overload and discards the guid.
		/// </summary>
		public static Result LoadScenarioDirect(string scenarioFilename, bool forEdit, out object cookie, out string script, out ICSharpCode.SharpZipLib.Zip.ZipFile zip, bool overrideWhitelist = false)
		{
			string _;
			return LoadScenarioDirect(scenarioFilename, forEdit, out cookie, out script, out zip, overrideWhitelist, out _);
		}

		/// <summary>
		/// Reads a scenario straight from its archive without unpacking it. The header is read
		/// first, and asking to edit a non-tweakable scenario gives IsLocked. A non-practice
		/// scenario must be listed and unexpired unless overrideWhitelist is set. On Ok, script
		/// holds the decoded text, zip the archive and cookie the header, which SaveScenarioDirect
		/// takes back.
		/// </summary>
		public static Result LoadScenarioDirect(string scenarioFilename, bool forEdit, out object cookie, out string script, out ICSharpCode.SharpZipLib.Zip.ZipFile zip, bool overrideWhitelist, out string guid)
		{
			guid = null;
			cookie = null;
			script = "";
			zip = null;
			try
			{
				var header = Scenario.LoadHeaderDirect(scenarioFilename);
				if (forEdit && !header.tweakable)
					throw new Return.IsLocked();
				if (!header.practice && !overrideWhitelist)
				{
					//check that the scenario exist in the whitelist
					Whitelist whitelist = new Whitelist();
					whitelist.Load();
					whitelist.ValidateExistingWhitelist();
					var scenario = whitelist.GetScenario(header.guid.ToString());
					if (scenario.HasExpired())
						throw new Return.ExpiredError();
				}
				// Runs before the archive is opened, so a guid mismatch or decrypt failure returns
				// CorruptedData with zip, cookie and guid still null.
				script = SimboxManager.DecryptScenarioScriptDirect(scenarioFilename, header.guid);   // Detect tampering of the scenario file test
				zip = Util.GetZip(scenarioFilename);
				cookie = header;
				guid = header.guid.ToString();
			}
			catch (Return.WhitelistNotFound)
			{
				return Result.WhiteListNotFound;
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.ValidationError)
			{
				return Result.ValidationError;
			}
			catch (Return.DeviceIDError)
			{
				return Result.DeviceIDError;
			}
			catch (Return.ClockError)
			{
				return Result.ClockError;
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch (Return.NoLicense)
			{
				return Result.NoLicense;
			}
			catch (Return.IsLocked)
			{
				return Result.IsLocked;
			}
			catch (Return.ExpiredError)
			{
				return Result.ExpiredError;
			}
			catch (Return.SyncRequired)
			{
				return Result.SyncRequired;
			}
			catch (Exception)
			{
				return Result.Unknown;
			}
			return Result.Ok;
		}

		/// <summary>
		/// Any failure, including a missing file, is reported as CorruptedData, and comment is then
		/// empty.
		/// </summary>
		public static Result LoadCommentDirect(string scenarioFilename, out string comment)
		{
			comment = "";
			try
			{
				comment = Scenario.LoadCommentDirect(scenarioFilename);
			}
			catch
			{
				return Result.CorruptedData;
			}
			return Result.Ok;
		}

		/// <summary>
		/// Writes a new scenario file from a script and the cookie returned by LoadScenarioDirect.
		/// The stream from Scenario.Create goes to the caller. A cookie that is not a
		/// ScenarioHeader gives CorruptedData and a null stream.
		/// </summary>
		public static Result SaveScenarioDirect(object cookie, string script, string scenarioFilename, out ICSharpCode.SharpZipLib.Zip.ZipOutputStream stream)
		{
			stream = null;
			try
			{
				ScenarioHeader header = cookie as ScenarioHeader;
				if (header == null)
					throw new Return.CorruptedData();
				// The flag is set on the caller's cookie object itself, so it stays set for later
				// saves that use the same cookie.
				header.tweaked = true;
				stream = Scenario.Create(scenarioFilename, script, header);
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch
			{
				return Result.Unknown;
			}
			return Result.Ok;
		}

		/// <summary>
		/// Deletes a temporary folder created by the unzip methods or by ImportScenarios. Access
		/// errors give AccessDenied and all other errors give Unknown.
		/// </summary>
		public static Result RemoveScenario(string folder)
		{
			try
			{
				Util.RemoveTempFolder(folder);
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch
			{
				return Result.Unknown;
			}
			return Result.Ok;
		}

		public static void SyncStart(SyncUpdateCallback updateCallback)
		{
			SyncStart(updateCallback, null);
		}

		/// <summary>
		/// Only one session is kept. A previous session is unhooked before it is aborted, so its
		/// events no longer reach this class's subscribers. A new Sync is then wired to the
		/// forwarding handlers and started.
		/// </summary>
		public static void SyncStart(SyncUpdateCallback updateCallback, SyncUpdateCallback downloadCallback)
		{
			if (sync != null)
			{
				sync.OnWhitelistUpdated -= sync_OnWhitelistUpdated;
				sync.OnFileDownloaded -= sync_OnFileDownloaded;
				sync.Abort();
			}

			sync = new Sync();

			sync.OnWhitelistUpdated += sync_OnWhitelistUpdated;
			sync.OnFileDownloaded += sync_OnFileDownloaded;

			sync.Start(updateCallback, downloadCallback);
		}

		/// <summary>
		/// Passes the event on to static subscribers; the null check skips raising it when none are
		/// registered.
		/// </summary>
		private static void sync_OnFileDownloaded(object sender, FileDownloadEventArg e)
		{
			if (OnFileDownloaded != null)
				OnFileDownloaded(sender, e);
		}

		/// <summary>
		/// Passes the event on to static subscribers in the same way as sync_OnFileDownloaded.
		/// </summary>
		private static void sync_OnWhitelistUpdated(object sender, WhitelistSyncArgs e)
		{
			if (OnWhitelistUpdated != null)
				OnWhitelistUpdated(sender, e);
		}

		/// <summary>
		/// Passes through to the current session's Tick. With no session, before any SyncStart or
		/// after SyncAbort, it returns Aborted with progress 0, an empty file name and null
		/// failedScenarios.
		/// </summary>
		public static Result SyncTick(out int progress, out string currentFile, out List<string> failedScenarios)
		{
			if (sync == null)
			{
				progress = 0;
				currentFile = "";
				failedScenarios = null;
				return Result.Aborted;
			}
			return sync.Tick(out progress, out currentFile, out failedScenarios);
		}

		/// <summary>
		/// Clearing the field makes later SyncTick calls return Aborted.
		/// </summary>
		public static void SyncAbort()
		{
			if (sync != null)
			{
				sync.Abort();
				sync = null;
			}
		}

		/// <summary>
		/// Imports an offline bundle. The archive is unpacked to a temporary folder, and its
		/// whitelist.xml.cy8 is validated as a new whitelist and saved. Each listed scenario and
		/// material archive is copied into the configured folders, and the temporary folder is
		/// removed. The saved whitelist is then checked against the disk.
		/// </summary>
		public static Result ImportScenarios(string file, string folder = "")
		{
			bool syncRequired = false;

			try
			{
				//unzip the file to the temp folder
				Util.UnzipToTempFolder(file, ref folder);

				//load the whitelist from the temp folder
				Whitelist whitelistFromFile = new Whitelist();
				whitelistFromFile.Load(Path.Combine(folder, "whitelist.xml.cy8"));
				whitelistFromFile.ValidateNewWhitelist();

				//save whitelists to whitelist folder
				whitelistFromFile.Save();
				whitelistFromFile.SaveHiddenData();

				// A copy failure is logged per scenario and does not stop the import, so a partly
				// copied bundle still reaches the check below, where a missing file can show up.
				CopyImportScenarios(whitelistFromFile, folder);

				RemoveScenario(folder);

				whitelistFromFile.FindFilesOnDisk();
				whitelistFromFile.LoadScenarioHeaderInfo();
				// When no step throws, only this check decides SyncRequired, and the whitelist has
				// already been saved by this point.
				syncRequired = whitelistFromFile.AreThereMissingOrOldScenarios();
			}
			catch (Return.WhitelistNotFound)
			{
				return Result.WhiteListNotFound;
			}
			catch (Return.AccessDenied)
			{
				return Result.AccessDenied;
			}
			catch (Return.CorruptedData)
			{
				return Result.CorruptedData;
			}
			catch (Return.FileNotFound)
			{
				return Result.FileNotFound;
			}
			catch (Return.UnknownDevice)
			{
				return Result.UnknownDevice;
			}
			catch (Return.ValidationError)
			{
				return Result.ValidationError;
			}
			catch (Return.DeviceIDError)
			{
				return Result.DeviceIDError;
			}
			catch (Return.ExpiredError)
			{
				return Result.ExpiredError;
			}
			catch (Return.SyncRequired)
			{
				// Not returned at once; it falls through to the shared SyncRequired return below.
				syncRequired = true;
			}
			catch (Return.ClockError)
			{
				return Result.ClockError;
			}
			catch (Exception)
			{
				return Result.Unknown;
			}
			if (syncRequired)
				return Result.SyncRequired;
			return Result.Ok;
		}

		/// <summary>
		/// Returns the whitelist timestamp, converted to local time and formatted for the current
		/// culture. Returns an empty string when there is no whitelist file or it fails to load or
		/// validate.
		/// </summary>
		public static string GetLastSynced()
		{
			string lastSynced = "";
			try
			{
				Whitelist whitelist = new Whitelist();
				if (whitelist.FileExists)
				{
					whitelist.Load();

					whitelist.ValidateExistingWhitelist();

					// Formatted with the current culture, so the text is for display and not for
					// parsing back in a fixed format.
					lastSynced = whitelist.timestamp.ToLocalTime().ToString(CultureInfo.CurrentCulture);
				}
			}
			catch
			{
			}
			return lastSynced;
		}

		public static String RegisterUrl
		{
			get
			{
				return Config.RegisterUrl;
			}
		}

		public static String BrowseUrl
		{
			get
			{
				return Config.BrowseUrl;
			}
		}

		public static void RegisterLogWriteCallback(LogWriteCallback callback)
		{
			Log.RegisterLogWriteCallback(callback);
		}

		/// <summary>
		/// Reads simstore.xml.cy8, the same entry whose presence ScenarioContainsSimStoreHeader
		/// looks for inside an archive.
		/// </summary>
		public static ScenarioHeader LoadHeader(string folder)
		{
			return LoadHeader(folder, "simstore.xml.cy8");
		}

		/// <summary>
		/// Decrypts and parses a header file in a folder. FlushFinal is checked only after parsing,
		/// and a false result counts as corruption. Any other exception, including a missing file,
		/// is logged and reaches the caller as Return.CorruptedData.
		/// </summary>
		public static ScenarioHeader LoadHeader(string folder, string simstoreFileName)
		{
			var filename = Path.Combine(folder, simstoreFileName);

			var header = new ScenarioHeader();
			try
			{
				using (var stream = File.OpenRead(filename))
				{
					using (var cry = new Crypt(stream))
					{
						header.fromXml(new XmlTextReader(cry));
						if (!cry.FlushFinal())
						{
							Log.WriteLine(String.Format("File '{0}' is corrupt.", filename));
							throw new Return.CorruptedData();
						}
					}
				}
			}
			catch (Return.CorruptedData)
			{
				// Rethrown as it is, so the general handler below does not log it a second time.
				throw;
			}
			catch (Exception e)
			{
				Log.WriteException(e, String.Format("Corrupted file: {0}", filename));
				throw new Return.CorruptedData();
			}
			return header;
		}

		/// <summary>
		/// Opens the file, checks the zip signature, then scans the entry names for
		/// simstore.xml.cy8. Any exception is logged and gives false.
		/// </summary>
		private static bool ScenarioContainsSimStoreHeader(string scenarioFilename)
		{
			try
			{
				using (var stream = File.OpenRead(scenarioFilename))
				{
					//validate magic bytes for a zip file
					if (isZipFile(stream))
					{
						using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(stream))
						{
							zip.Password = Simbox.Util.GetZipPassword();
							// With IsStreamOwner false, disposing the ZipFile leaves the stream
							// open, and the outer using closes it.
							zip.IsStreamOwner = false;

							// check if "simstore.xml.cy8" exists
							foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zip)
							{
								if (entry.Name == "simstore.xml.cy8")
									return true;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Log.WriteException(e);
			}

			return false;
		}

		/// <summary>
		/// Compares the first four bytes with the zip local file header signature, P K 0x03 0x04. A
		/// file shorter than four bytes, or a read error, gives false. The stream position advances
		/// by the bytes read.
		/// </summary>
		private static bool isZipFile(FileStream stream)
		{
			bool isZip = false;

			try
			{
				var fileIsZip = new byte[4];
				if (stream.Read(fileIsZip, 0, 4) == 4)
				{
					isZip = fileIsZip[0] == 'P'
						 && fileIsZip[1] == 'K'
						 && fileIsZip[2] == 0x3
						 && fileIsZip[3] == 0x4;
				}
			}
			catch (Exception e)
			{
				Log.WriteException(e);
			}

			return isZip;
		}

		/// <summary>
		/// Fills in each case's id from the patientcase.xml.cy8 entry of its archive. The decrypted
		/// entry starts with 16 guid bytes that must equal the case's guid, followed by XML whose
		/// patientcase element carries the id. Errors are caught per case, so one bad archive does
		/// not stop the rest.
		/// </summary>
		private static void LoadPatientCaseIds(List<PatientCaseInfo> patientCases)
		{
			for (var i = 0; i < patientCases.Count; i++)
			{
				var patientCase = patientCases[i];
				// Reset before reading, so a case whose archive cannot be opened or whose guid
				// does not match ends with an empty id.
				patientCase.id = "";

				try
				{
					using (ICSharpCode.SharpZipLib.Zip.ZipFile zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(patientCase.scenarioFilenameOnDisk))
					{
						zip.Password = Simbox.Util.GetZipPassword();
						zip.IsStreamOwner = false;

						using (var stream = Util.FindZipEntry(zip, "patientcase.xml.cy8"))
						using (var cry = new Crypt(stream))
						{
							//read/check simstore header guid
							byte[] guid = new byte[16];
							int offset = 0;
							// Read may return fewer bytes than requested, so the loop runs until
							// all 16 guid bytes are in. A zero read means the entry ended early.
							while (offset < guid.Length)
							{
								int bytesRead = cry.Read(guid, offset, guid.Length - offset);
								if (bytesRead == 0)
									throw new Return.CorruptedData();
								offset += bytesRead;
							}
							// The string constructor parses the stored guid text, and the byte
							// constructor takes the raw 16 bytes, so both sides compare as values.
							if (new Guid(patientCase.guid) != new Guid(guid))
								throw new Return.CorruptedData();

							//read the actual scripting here
							using (var reader = new XmlTextReader(cry))
							{
								// Every patientcase element is visited, so when there are several,
								// the last one's id wins.
								while (reader.Read())
								{
									if (reader.NodeType == XmlNodeType.Element)
									{
										if (reader.Name == "patientcase")
										{
											patientCase.id = reader.GetAttribute("id");
										}
									}
								}
							}

							if (!cry.FlushFinal())
							{
								Log.WriteLine(String.Format("File '{0}' is corrupt.", patientCase.scenarioFilenameOnDisk));
								throw new Return.CorruptedData();
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reads scenario.tcl.cy8 from an unpacked folder. The first 16 decrypted bytes must equal
		/// the header guid, the rest is collected as raw bytes in 32768-byte chunks, and a failed
		/// FlushFinal rejects the result. Every failure leaves as Return.CorruptedData.
		/// </summary>
		private static byte[] DecryptScenarioScript(string folder, Guid guidFromHeader)
		{
			byte[] bytes = null;
			var filename = Path.Combine(folder, "scenario.tcl.cy8");
			try
			{
				using (var stream = File.OpenRead(filename))
				{
					using (var cry = new Crypt(stream))
					{
						//read/check simstore header guid
						byte[] guid = new byte[16];
						int offset = 0;
						while (offset < guid.Length)
						{
							int bytesRead = cry.Read(guid, offset, guid.Length - offset);
							if (bytesRead == 0)
							{
								Log.WriteLine(String.Format("All bytes in file '{0}' could not be read", filename));
								throw new Return.CorruptedData();
							}
							offset += bytesRead;
						}
						if (guidFromHeader != new Guid(guid))
						{
							Log.WriteLine(String.Format("File '{0}' contains a wrong id compared to the scenario id", filename));
							throw new Return.CorruptedData();
						}

						//read the actual scripting here
						const int bufferSize = 32768;
						var buffer = new byte[bufferSize];
						using (var memory = new MemoryStream())
						{
							while (true)
							{
								var bytes_read = cry.Read(buffer, 0, bufferSize);
								// A zero read ends the loop. The guid bytes already consumed are
								// not part of the returned script.
								if (bytes_read <= 0)
									break;
								memory.Write(buffer, 0, bytes_read);
							}
							bytes = memory.ToArray();
						}
						if (!cry.FlushFinal())
						{
							Log.WriteLine(String.Format("File '{0}' is corrupt.", filename));
							throw new Return.CorruptedData();
						}
					}
				}
			}
			catch (Return.CorruptedData)
			{
				throw;
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				throw new Return.CorruptedData();
			}
			return bytes;
		}

		/// <summary>
		/// Uses the same guid-prefixed format as DecryptScenarioScript, but reads an entry inside
		/// the archive and returns text. For .scx the entry is Scenario.xml.cy8 decoded as UTF-8;
		/// every other extension uses scenario.tcl.cy8 decoded as Windows-1252. Failures are
		/// rethrown as Return.CorruptedData.
		/// </summary>
		public static string DecryptScenarioScriptDirect(string scenarioFilename, Guid guidFromHeader)
		{
			var scx = Path.GetExtension(scenarioFilename).ToLowerInvariant() == ".scx";
			var encoding = scx ? System.Text.Encoding.UTF8 : Encoding.GetEncoding(1252);
			var sb = new StringBuilder();
			try
			{
				using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(scenarioFilename))
				{
					zip.Password = Simbox.Util.GetZipPassword();
					using (var stream = Util.FindZipEntry(zip, scx ? "Scenario.xml.cy8" : "scenario.tcl.cy8"))
					using (var cry = new Crypt(stream))
					{
						//read/check simstore header guid
						byte[] guid = new byte[16];
						int offset = 0;
						int bytesRead;
						while (offset < guid.Length)
						{
							bytesRead = cry.Read(guid, offset, guid.Length - offset);
							if (bytesRead == 0)
								throw new Return.CorruptedData();
							offset += bytesRead;
						}
						if (guidFromHeader != new Guid(guid))
							throw new Return.CorruptedData();

						//read the actual scripting here
						const int bufferSize = 256;
						var buffer = new byte[bufferSize];
						// One decoder for all chunks, so a UTF-8 character split between two reads stays whole.
						var decoder = encoding.GetDecoder();
						// Sized for the most characters one 256-byte chunk can decode to, so
						// GetChars never writes past the array.
						var chars = new char[encoding.GetMaxCharCount(bufferSize)];
						do
						{
							bytesRead = cry.Read(buffer, 0, bufferSize);
							if (bytesRead > 0)
								sb.Append(chars, 0, decoder.GetChars(buffer, 0, bytesRead, chars, 0));

						} while (bytesRead > 0);
						if (!cry.FlushFinal())
						{
							Log.WriteLine(String.Format("File '{0}' is corrupt.", scenarioFilename));
							throw new Return.CorruptedData();
						}
					}
				}
			}
			catch (Return.CorruptedData)
			{
				throw;
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				throw new Return.CorruptedData();
			}
			return sb.ToString();
		}

		/// <summary>
		/// For each scenario in the imported whitelist, copies its archive from the unpacked bundle
		/// into the scenario folder under a name with the guid added. Its material archive goes
		/// into the material folder when there is one, and existing files are overwritten. A
		/// failure skips the rest of that scenario's copying, is logged, and the loop moves on.
		/// </summary>
		private static void CopyImportScenarios(Whitelist whitelist, string folder)
		{
			foreach (var scenario in whitelist.scenarios)
			{
				try
				{
					// copy the scenario zip
					if (scenario.scenarioZipname == "")
					{
						Log.WriteLine("scenarioZipname was empty");
						throw new Return.FileNotFound();
					}
					string scenarioZipFullName = Path.Combine(folder, scenario.scenarioZipname);

					// add guid to the scenario file and put it in the scenario folder
					string scenarioFullName = Path.Combine(Config.Get().SimboxScenarioFolder(), Config.AddGuidToFilename(scenario.scenarioFilename, scenario.guid));

					// try to copy the scenario zip to the scenario folder
					File.Copy(scenarioZipFullName, scenarioFullName, true);

					// An empty materialFilename means the scenario has no support material. A
					// named material with an empty zip name is treated as a missing file.
					if (scenario.materialFilename != "")
					{
						// copy the support material zip
						if (scenario.materialZipname == "")
						{
							Log.WriteLine("materialZipname was empty");
							throw new Return.FileNotFound();
						}
						string materialZipFullName = Path.Combine(folder, scenario.materialZipname);

						// add guid to the support material file and put it in the material folder
						string materialFullName = Path.Combine(Config.Get().SimboxMaterialFolder(), Config.AddGuidToFilename(scenario.materialFilename, scenario.guid));

						// try to copy the support material zip to the material folder
						File.Copy(materialZipFullName, materialFullName, true);
					}
				}
				catch (Exception e)
				{
					Log.WriteException(e);
				}
			}
		}
	}
}
