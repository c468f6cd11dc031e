/*
 * Holds the license data types and one process-wide Licenses object that answers which packages
 * can be used on this machine. init must run exactly once before get; it registers a log callback
 * and a device id, then creates the instance, and a second init or an early get throws. Query
 * methods filter the list from allPackages by machine validity, activation, deletion and days
 * remaining. acquirablePackages can add extra packages based on a registry upgrade code.
 * newPackagesMerge applies pending add and remove lists from HKLM, stores the result and then
 * deletes those pending values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NetLicenses;
using Simbox.Client;
using global::Microsoft.Win32;

namespace NetLicenses
{
	/// <summary>
	/// One license entry. An entry counts as usable only when validMachine and activated are true,
	/// deleted is false and daysRemaining is zero or more; payloadMacro is compared only by the
	/// payload-aware queries.
	/// </summary>
	public struct LicenseInfo
	{
		public Package packageId;

		public string key;

		public string programCode;

		public bool activated;

		public int year;

		public int month;

		public int day;

		public int daysRemaining;

		public bool validMachine;

		public bool validLegacyMachine;

		public bool deleted;

		public ushort machineId;

		public PayloadMacro payloadMacro;
	}

	/// <summary>
	/// Tells GetLicensedAppVersion where to find an installed product's version. VersionRegistryKey
	/// is either an HKLM subkey whose VersionRegistryValue holds a version string, or, when it
	/// starts with '@', a folder under Program Files in which VersionRegistryValue names a file.
	/// </summary>
	public class LicensedInstallationInformation
	{
		public PayloadMacro SpecificPayload;

		public string Product;

		/// <summary>
		/// isProductUsingLegacyHardwareId treats an installed version below this one as using the
		/// legacy hardware id.
		/// </summary>
		public Version FirstVersionWithSimStoreBasedHardwareId;

		public string VersionRegistryKey;

		public string VersionRegistryValue;

		public string UseAlternativeSimboxDevice;

		public string LicensesRegistryKey;

		public string LicensesRegistryValue;

		/// <summary>
		/// U1 marshals the bool as a single byte.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool UseLegacyLicenseFormat;

		[MarshalAs(UnmanagedType.U1)]
		public bool IsInstalled;

		public LicensedInstallationInformation(string aProduct, PayloadMacro aSpecificPayload, Version aFirstVersion, string aRegKey, string aRegValue, string alternativeSimboxDevice, string aLicensesRegistryKey, string aLicensesRegistryValue, [MarshalAs(UnmanagedType.U1)] bool aUseLegacyLicenseFormat)
		{
			UseLegacyLicenseFormat = aUseLegacyLicenseFormat;
			LicensesRegistryKey = aLicensesRegistryKey;
			LicensesRegistryValue = aLicensesRegistryValue;
			UseAlternativeSimboxDevice = alternativeSimboxDevice;
			Product = aProduct;
			FirstVersionWithSimStoreBasedHardwareId = aFirstVersion;
			VersionRegistryKey = aRegKey;
			VersionRegistryValue = aRegValue;
			IsInstalled = false;
			SpecificPayload = aSpecificPayload;
		}

		public LicensedInstallationInformation()
		{
		}
	}

	public enum PayloadMacro
	{
		Development = 0,
		Demo = 1,
		ALS = 120,
		SimMom = 122,
		SimJunior = 124,
		ResusciAnne = 320,
		PatientMonitor = 300,
		SimMan3G = 17,
		LLEAP = 125,
		LLEAPReserved = 126,
		LLEAPIntroductionOffer = 127,
		LLEAP_SDK = 128,
		Verbose = 2,
		Custom = 3
	}

	/// <summary>
	/// Several names share one value (250 is both SimMan3Scenario_250 and NLNVol2Scenarios, and 770
	/// is used three times), so the aliases cannot be told apart, and ToString returns just one of
	/// them.
	/// </summary>
	public enum Package
	{
		Equipment_Zalrevel = 4,
		Equipment_Philips = 5,
		Equipment_Medtronic = 6,
		Equipment_Zoll = 7,
		Equipment_RCUK = 8,
		Equipment_ERC = 9,
		Equipment_ERC_Spanish = 10,
		Equipment_AHA = 11,
		Equipment_AHA_No_Books = 12,
		Equipment_AHA_Equipment = 15,
		ResusciAnne_Wireless_Skillreporter = 320,
		ResusciAnne_ARC = 501,
		ResusciAnne_NZRC = 502,
		Devel = 18,
		SimMan3Standard = 951,
		Support = 950,
		SimMan3Scenario_250 = 250,
		SimMan3Scenario_251 = 251,
		SimMan3Scenario_252 = 252,
		SimMan3Scenario_253 = 253,
		SimMan3Scenario_254 = 254,
		SimMan3Scenario_255 = 255,
		SimMan3Scenario_256 = 256,
		SimMan3Scenario_257 = 257,
		SimMan3Scenario_258 = 258,
		SimMan3Scenario_259 = 259,
		SimMan3Scenario_260 = 260,
		SimMan3Scenario_261 = 261,
		SimMan3Scenario_262 = 262,
		SimMan3Scenario_263 = 263,
		SimMan3Scenario_264 = 264,
		SimMan3Scenario_265 = 265,
		SimMan3Scenario_266 = 266,
		SimMan3Scenario_267 = 267,
		SimMan3Scenario_268 = 268,
		SimMan3Scenario_269 = 269,
		SimMan3Scenario_270 = 270,
		SimMan3Scenario_271 = 271,
		SimMan3Scenario_272 = 272,
		SimMan3Scenario_273 = 273,
		SimMan3Scenario_274 = 274,
		SimMan3Scenario_275 = 275,
		SimMan3Scenario_276 = 276,
		SimMan3Scenario_277 = 277,
		SimMan3Scenario_278 = 278,
		SimMan3Scenario_279 = 279,
		SimMan3Scenario_280 = 280,
		SimMan3Scenario_281 = 281,
		SimMan3Scenario_282 = 282,
		SimMan3Scenario_283 = 283,
		SimMan3Scenario_284 = 284,
		SimMan3Scenario_285 = 285,
		SimMan3Scenario_286 = 286,
		SimMan3Scenario_287 = 287,
		SimMan3Scenario_288 = 288,
		SimMan3Scenario_289 = 289,
		SimMan3Scenario_290 = 290,
		SimMan3Scenario_291 = 291,
		SimMan3Scenario_292 = 292,
		SimMan3Scenario_293 = 293,
		SimMan3Scenario_294 = 294,
		SimMan3Scenario_295 = 295,
		SimMan3Scenario_296 = 296,
		SimMan3Scenario_297 = 297,
		SimMan3Scenario_298 = 298,
		SimMan3Scenario_299 = 299,
		NLNVol2Scenarios = 250,
		ACLSVol1Scenarios = 251,
		NLNVol1Scenarios = 252,
		EmergencyPreparednessScenarios = 253,
		AllInOnescenarioAndPatientCaseProducts = 254,
		NLNVol1PatientCases = 255,
		NLNVol2PatientCases = 256,
		EmergencyPatientCases = 257,
		TraumaPatientCases = 260,
		SimMan3Essential = 263,
		SimMan3EssentialBleeding = 265,
		ACLSVol1PatientCases = 290,
		ResusciAnneWirelessSkillReporter_320 = 320,
		ResusciAnneWirelessSkillReporter = 320,
		ZalrevelPatientMonitor = 300,
		ALSAdvanced = 770,
		SimJunior = 770,
		SimMom = 770,
		LLEAP = 960,
		LLEAPReserved = 961,
		LLEAP_SDK = 962,
		ELS = 1,
		FEMale = 2,
		FEMaleSide = 3,
		GUI = 16,
		AutoDebriefingViewer = 17,
		Unknown = -1
	}

	public partial class Licenses : IDisposable
	{
		/// <summary>
		/// Null until init assigns it; get returns it.
		/// </summary>
		private static Licenses instance = (Licenses)null;

		/// <summary>
		/// isProductUsingLegacyHardwareId and getLicensedInstallationInformation iterate this list
		/// directly, so it must be non-null before either is called.
		/// </summary>
		public List<LicensedInstallationInformation> LicensedInstallationInformationList;

		/// <summary>
		/// For packages in this list, the two-argument packageToString appends the payload name.
		/// </summary>
		public List<Package> PackagesThatRequireCorrectPayload;

		/// <summary>
		/// When true, getMachineId returns macBasedMachineId, whatever UseAlternativeSimboxDevice
		/// holds.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool UseLegacyHardwareIdWhenActivating;

		/// <summary>
		/// Any value other than the empty string makes getMachineId look up its machine id in
		/// legacySimStoreBasedIds under this name.
		/// </summary>
		public string UseAlternativeSimboxDevice;

		private static string OLDSTORAGEFILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SimSW", "payloads.txt");

		/// <summary>
		/// Per-machine data file under CommonApplicationData; OLDSTORAGEFILE is the same file name
		/// one folder level higher.
		/// </summary>
		private static string STORAGEFILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", "SimSW", "payloads.txt");

		private static string STORAGEKEY = "SOFTWARE\\Zalrevel Medical\\SimSW";

		/// <summary>
		/// Path that Windows registry virtualization uses to redirect HKLM writes made by a process
		/// without elevation.
		/// </summary>
		private static string VIRTUALSTORAGEKEY = "Software\\Classes\\VirtualStore\\MACHINE\\" + "SOFTWARE\\Zalrevel Medical\\SimMan 3G";

		private static string STORAGEVALUE = "LICENSES";

		private static string STORAGEVALUE_BackupBase = "LICENSES_";

		/// <summary>
		/// Read by addPackagesDueToUpgrade; only a value of exactly the single character 'P'
		/// unlocks the extra packages.
		/// </summary>
		private static string UPGRADECODE = "UpgradeCode";

		/// <summary>
		/// NEWPACKAGESVALUE and REMOVEPACKAGESVALUE hold pending lists; newPackagesMerge consumes
		/// them and then deletes them.
		/// </summary>
		private static string NEWPACKAGESVALUE = "NEW_PACKAGES";

		private static string REMOVEPACKAGESVALUE = "REMOVE_PACKAGES";

		private static string PACKAGESNAMEVALUE = "PACKAGE_NAME_";

		private static string OLDSTORAGEKEY = "SYSRND";

		private static string OLDSTORAGEVALUE = "INITIAL";

		/// <summary>
		/// uninitialize disposes this and sets it to null. deleteAllKeys uses it without checking,
		/// so it must not be called after Dispose.
		/// </summary>
		private LicenseHandler storage;

		/// <summary>
		/// newPackagesMerge tries the three machine ids in the order simStore, mac, old when it
		/// matches an activation code.
		/// </summary>
		private ushort simStoreBasedMachineId;

		private ushort macBasedMachineId;

		private ushort oldMachineId;

		/// <summary>
		/// Maps an alternative device name to its machine id for getMachineIdFromAlternativeDevice.
		/// </summary>
		private Dictionary<string, ushort> legacySimStoreBasedIds;

		private int _canStore;

		public static Licenses get()
		{
			if (instance == null)
			{
				throw new Exception("You need to call Licenses::init first");
			}
			return instance;
		}

		public static void init(string aSimStoreDeviceId, double aSimStoreDeviceVersion, SimboxManager.LogWriteCallback logCallback)
		{
			if (instance != null)
			{
				throw new Exception("You may only call Licenses::init once");
			}
			SimboxManager.RegisterLogWriteCallback(logCallback);
			SimboxManager.InitDeviceId(aSimStoreDeviceId, aSimStoreDeviceVersion);
			// instance is assigned only after both registrations return, so if either one throws,
			// instance stays null and init can be called again.
			instance = new Licenses();
		}

		/// <summary>
		/// Each listed ReturnCode maps to a message, and any other value gives "unknown error".
		/// </summary>
		public static string returnCodeToString(ReturnCode code)
		{
			switch (code)
			{
			case ReturnCode.Ok:
				return "success";
			case ReturnCode.KeyInUse:
				return "key is already in use";
			case ReturnCode.Expiration:
				return "key has expired";
			case ReturnCode.Host:
				return "key is for another machine";
			case ReturnCode.Program:
				return "key is for another program";
			case ReturnCode.Server:
				return "key is for a license server";
			case ReturnCode.UnknownMacro:
				return "upgrade program to a newer version";
			case ReturnCode.SignatureBad:
				return "broken key";
			case ReturnCode.Unreachable:
				return "activation server did not respond";
			case ReturnCode.Rejected:
				return "activation server rejected the key";
			default:
				return "unknown error";
			}
		}

		/// <summary>
		/// Matches case-sensitive prefixes in the order shown. For example "trauma1_a" gives the
		/// name of package 260, and a name that matches no prefix returns "Unknown package".
		/// </summary>
		public string getPackageNameFromFileName(string fileName)
		{
			if (fileName.StartsWith("trauma1") || fileName.StartsWith("saps10Trauma1"))
			{
				return packageToString(Package.SimMan3Scenario_260);
			}
			if (fileName.StartsWith("emergency1") || fileName.StartsWith("saps10Emergency1"))
			{
				return packageToString(Package.SimMan3Scenario_257);
			}
			if (fileName.StartsWith("nlnVol2PatientCase"))
			{
				return packageToString(Package.SimMan3Scenario_256);
			}
			if (fileName.StartsWith("nlnVol1"))
			{
				return packageToString(Package.SimMan3Scenario_255);
			}
			if (fileName.StartsWith("aclsVol1x"))
			{
				return packageToString(Package.SimMan3Scenario_290);
			}
			return "Unknown package";
		}

		/// <summary>
		/// The suffix uses the enum member name. For example, payload Demo on a listed package
		/// gives the package name followed by " (Demo)"; packages not in the list get no suffix.
		/// </summary>
		public string packageToString(PayloadMacro payload, Package package)
		{
			string text = "";
			if (PackagesThatRequireCorrectPayload.Contains(package))
			{
				text = text + " (" + payload + ")";
			}
			return packageToString(package) + text;
		}

		/// <summary>
		/// Matches known product codes exactly and case-sensitively; any other code is returned
		/// unchanged.
		/// </summary>
		public string productToString(string product)
		{
			if (product == "rawsr")
			{
				return "Resusci Anne";
			}
			if (product == "saps")
			{
				return "SimMan 3G";
			}
			if (product == "LLEAP")
			{
				return "LLEAP";
			}
			if (product == "AlsIA")
			{
				return "ALS Instructor Application";
			}
			return product;
		}

		private unsafe void uninitialize()
		{
			// Setting storage to null after disposing makes a second Dispose call do nothing.
			if (storage != null)
			{
				storage.Dispose();
				storage = null;
			}
		}

		public ReturnCode addKey(string key, string origin)
		{
			// Narrowing to ushort loses nothing, because every source getMachineId uses is a
			// ushort or 0.
			return addKeyWithMachineId(key, origin, (ushort)getMachineId());
		}

		public unsafe void deleteAllKeys()
		{
			storage.deleteAllKeys();
		}

		/// <summary>
		/// True when either pending value under the HKLM key is a non-empty string. A missing key
		/// means there is nothing to merge.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool needNewPackagesMerge()
		{
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(STORAGEKEY);
			if (registryKey == null)
			{
				return false;
			}
			string text = (string)registryKey.GetValue(NEWPACKAGESVALUE);
			if (text != (string)null && text.Length != 0)
			{
				return true;
			}
			text = (string)registryKey.GetValue(REMOVEPACKAGESVALUE);
			if (text != (string)null && text.Length != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each NEW_PACKAGES entry is separated by ';' and holds four comma-separated fields: key,
		/// expected activation code, activation reply, origin. Entries with a different field count
		/// or an empty key are skipped. REMOVE_PACKAGES is a ';' list of package numbers. Returns
		/// false without storing when neither list has content; otherwise it stores and clears both
		/// values, or throws if storing fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool newPackagesMerge()
		{
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(STORAGEKEY);
			if (registryKey == null)
			{
				throw new Exception("Licenses::newPackagesMerge() expected registry key was not found");
			}
			bool result = false;
			string text = (string)registryKey.GetValue(NEWPACKAGESVALUE);
			if (text != (string)null && text.Length != 0)
			{
				result = true;
				string[] array = text.Split(';');
				for (int i = 0; i < array.Length; i++)
				{
					string[] array2 = array[i].Split(',');
					if (array2.Length != 4)
					{
						continue;
					}
					string text2 = array2[0];
					if (text2.Length == 0)
					{
						continue;
					}
					string text3 = array2[1];
					string text4 = "";
					// Removes dashes so the code can be compared with a generated one. For example
					// "AB-CD-EF" becomes "ABCDEF".
					for (int j = 0; j < text3.Length; j++)
					{
						if (text3[j] != '-')
						{
							text4 += text3[j];
						}
					}
					string text5 = array2[2];
					bool flag = false;
					bool flag2 = false;
					// Tries the simStore id, then the mac id, then the old id, and keeps the first
					// id whose generated code matches.
					string text6 = generateActivationCodeWithMachineId(text2, simStoreBasedMachineId);
					if (string.Compare(text4, text6) != 0)
					{
						text6 = generateActivationCodeWithMachineId(text2, macBasedMachineId);
						if (string.Compare(text4, text6) == 0)
						{
							flag2 = true;
						}
						else
						{
							text6 = generateActivationCodeWithMachineId(text2, oldMachineId);
							flag = string.Compare(text4, text6) == 0;
						}
					}
					string text7 = array2[3];
					// When no id matches, the simStore id is used anyway.
					ushort num = simStoreBasedMachineId;
					if (flag)
					{
						num = oldMachineId;
					}
					else if (flag2)
					{
						num = macBasedMachineId;
					}
					addKeyWithMachineId(text2, "User", num);
					// The third field is the activation reply and the fourth is passed as its
					// origin.
					activateWithMachineId(text5, text7, num);
				}
			}
			string text8 = (string)registryKey.GetValue(REMOVEPACKAGESVALUE);
			if (text8 != (string)null && text8.Length != 0)
			{
				result = true;
				string[] array3 = text8.Split(';');
				for (int k = 0; k < array3.Length; k++)
				{
					string s = array3[k];
					uint num2 = 0u;
					try
					{
						// Non-numeric entries are skipped by the catch. The int is cast to uint
						// unchecked, so "-1" becomes 4294967295.
						num2 = (uint)int.Parse(s);
					}
					catch (Exception)
					{
						continue;
					}
					// A value of zero is ignored.
					if (num2 != 0)
					{
						deleteKeysWithPackageId(num2, true);
					}
				}
			}
			if (!result)
			{
				return false;
			}
			// The pending values are deleted only after store succeeds, so a failed store leaves
			// them in place for another attempt.
			if (store())
			{
				RegistryKey registryKey2 = Registry.LocalMachine.OpenSubKey(STORAGEKEY, true);
				if (registryKey2 == null)
				{
					throw new Exception("Licenses::newPackagesMerge() expected registry key could not be opened for writing");
				}
				// Passing false means a value that is already missing raises no error.
				registryKey2.DeleteValue(NEWPACKAGESVALUE, false);
				registryKey2.DeleteValue(REMOVEPACKAGESVALUE, false);
				return true;
			}
			throw new Exception("Licenses::newPackagesMerge() cannot store license in registry");
		}

		/// <summary>
		/// Uses the same usability test as isActivated. Duplicates are never removed, so a package
		/// with several usable entries appears more than once.
		/// </summary>
		public Package[] acquirablePackages()
		{
			List<LicenseInfo> list = allPackages();
			List<Package> list2 = new List<Package>();
			for (int i = 0; i < list.Count; i++)
			{
				LicenseInfo licenseInfo = list[i];
				if (licenseInfo.validMachine && licenseInfo.activated && !licenseInfo.deleted && licenseInfo.daysRemaining >= 0)
				{
					list2.Add(licenseInfo.packageId);
				}
			}
			addPackagesDueToUpgrade(list2);
			return list2.ToArray();
		}

		public List<LicenseInfo> allPackages()
		{
			return allPackages((List<PayloadMacro>)null);
		}

		/// <summary>
		/// Precedence: the legacy flag first, then an alternative device name, otherwise the
		/// simStore-based id.
		/// </summary>
		public int getMachineId()
		{
			if (UseLegacyHardwareIdWhenActivating)
			{
				return macBasedMachineId;
			}
			if (UseAlternativeSimboxDevice != "")
			{
				return getMachineIdFromAlternativeDevice();
			}
			return simStoreBasedMachineId;
		}

		public int getLegacyMachineId()
		{
			return macBasedMachineId;
		}

		/// <summary>
		/// Returns 0 for a name that is not in the map, and callers such as addKey then use 0 as
		/// the machine id.
		/// </summary>
		public int getMachineIdFromAlternativeDevice()
		{
			if (legacySimStoreBasedIds.ContainsKey(UseAlternativeSimboxDevice))
			{
				return legacySimStoreBasedIds[UseAlternativeSimboxDevice];
			}
			return 0;
		}

		public string generateActivationCode(string key)
		{
			return generateActivationCodeWithMachineId(key, (ushort)getMachineId());
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool activate(string activationReply, string whence)
		{
			return activateWithMachineId(activationReply, whence, (ushort)getMachineId());
		}

		/// <summary>
		/// Joins package numbers with ';' in the order acquirablePackages returns them. For example
		/// packages 951 and 263 give "951;263", and no packages give an empty string.
		/// </summary>
		public string getFormattedLicenseString()
		{
			string text = "";
			Package[] array = acquirablePackages();
			for (int i = 0; i < array.Length; i++)
			{
				if (i > 0)
				{
					text += ";";
				}
				int num = (int)array[i];
				text += num;
			}
			return text;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool isPackageHidden(Package package)
		{
			// These are exactly the three packages that addPackagesDueToUpgrade can add.
			return package == Package.SimMan3Scenario_266 || package == Package.SimMan3Scenario_267 || package == Package.SimMan3Scenario_268;
		}

		/// <summary>
		/// True when any installed entry for the product reports a version below its threshold. For
		/// example, installed 2.1 with a threshold of 3.0 returns true; an unreadable version does
		/// not count.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool isProductUsingLegacyHardwareId(string productCode, PayloadMacro payloadMacro)
		{
			string productFromInfo = getProductFromInfo(productCode, payloadMacro);
			foreach (LicensedInstallationInformation licensedInstallationInformation in LicensedInstallationInformationList)
			{
				if (licensedInstallationInformation.IsInstalled && licensedInstallationInformation.Product.Equals(productFromInfo))
				{
					Version licensedAppVersion = GetLicensedAppVersion(licensedInstallationInformation);
					if (licensedAppVersion != (Version)null && licensedAppVersion < licensedInstallationInformation.FirstVersionWithSimStoreBasedHardwareId)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first entry whose Product matches exactly, or null.
		/// </summary>
		public LicensedInstallationInformation getLicensedInstallationInformation(string product)
		{
			foreach (LicensedInstallationInformation item in LicensedInstallationInformationList)
			{
				if (!(item.Product != product))
				{
					return item;
				}
			}
			return null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool isActivated(Package package)
		{
			List<LicenseInfo> list = allPackages();
			for (int i = 0; i < list.Count; i++)
			{
				LicenseInfo licenseInfo = list[i];
				if (licenseInfo.packageId == package && licenseInfo.validMachine && licenseInfo.activated && !licenseInfo.deleted && licenseInfo.daysRemaining >= 0)
				{
					return true;
				}
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool isActivated(PayloadMacro payload, Package package)
		{
			List<LicenseInfo> list = allPackages();
			for (int i = 0; i < list.Count; i++)
			{
				LicenseInfo licenseInfo = list[i];
				if (licenseInfo.packageId == package && licenseInfo.payloadMacro == payload && licenseInfo.validMachine && licenseInfo.activated && !licenseInfo.deleted && licenseInfo.daysRemaining >= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike isActivated, this ignores activation, machine validity, deletion and expiry.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool isPackagePartOfPayload(PayloadMacro payload, Package package)
		{
			List<LicenseInfo> list = allPackages();
			for (int i = 0; i < list.Count; i++)
			{
				LicenseInfo licenseInfo = list[i];
				if (licenseInfo.packageId == package && licenseInfo.payloadMacro == payload)
				{
					return true;
				}
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsLicensedAppInstalled(LicensedInstallationInformation info)
		{
			return GetLicensedAppVersion(info) != (Version)null;
		}

		/// <summary>
		/// Every exception, such as a missing registry value or a malformed version string, is
		/// written to the debug output and gives null.
		/// </summary>
		public Version GetLicensedAppVersion(LicensedInstallationInformation info)
		{
			string text = null;
			RegistryKey registryKey = null;
			string text2 = null;
			Version result = null;
			FileVersionInfo fileVersionInfo = null;
			registryKey = null;
			result = null;
			Exception ex = null;
			try
			{
				if (info != null)
				{
					// For example "@Folder\\App" with value "app.exe" checks
					// ProgramFilesX86\Folder\App first and then ProgramFiles\Folder\App, and
					// parses the file's ProductVersion.
					if (info.VersionRegistryKey.StartsWith("@"))
					{
						text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), info.VersionRegistryKey.Substring(1));
						if (!Directory.Exists(text))
						{
							text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), info.VersionRegistryKey.Substring(1));
						}
						if (!Directory.Exists(text))
						{
							return null;
						}
						text2 = Path.Combine(text, info.VersionRegistryValue);
						if (!File.Exists(text2))
						{
							return null;
						}
						fileVersionInfo = FileVersionInfo.GetVersionInfo(text2);
						return new Version(fileVersionInfo.ProductVersion);
					}
					// A registry key that is missing falls through to return null.
					registryKey = Registry.LocalMachine.OpenSubKey(info.VersionRegistryKey, false);
					if (registryKey != null)
					{
						result = new Version(registryKey.GetValue(info.VersionRegistryValue).ToString());
						return result;
					}
				}
			}
			catch (Exception ex2)
			{
				ex = ex2;
				Debug.WriteLine(ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// Traced: with 951 in the list and UpgradeCode "P", it adds 266, 267 and 268. With 263 or
		/// 265 it adds 268, plus 267 when the code is "P". With 951 alone and no "P", it adds
		/// nothing. Packages already in the list may be added again.
		/// </summary>
		private void addPackagesDueToUpgrade(List<Package> available)
		{
			bool flag = available.Contains(Package.SimMan3Standard);
			bool flag2 = available.Contains(Package.SimMan3Scenario_263);
			bool flag3 = available.Contains(Package.SimMan3Scenario_265);
			bool flag4 = false;
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(STORAGEKEY);
			if (registryKey != null)
			{
				string text = (string)registryKey.GetValue(UPGRADECODE);
				if (text != (string)null && text.Length == 1)
				{
					flag4 = text[0] == 'P';
				}
			}
			if (flag)
			{
				if (flag4)
				{
					available.Add(Package.SimMan3Scenario_266);
					available.Add(Package.SimMan3Scenario_267);
				}
			}
			else if (flag2 || flag3)
			{
				if (flag4)
				{
					available.Add(Package.SimMan3Scenario_267);
				}
			}
			else
			{
				return;
			}
			// Reached only when 951, 263 or 265 is present.
			if (flag2 || flag3 || (flag && flag4))
			{
				available.Add(Package.SimMan3Scenario_268);
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only the disposing path releases storage; a call with false does nothing.
			if (disposing)
			{
				uninitialize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
