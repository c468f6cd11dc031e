/*
 * Keeps the licence keys on disk and answers questions about them, relaying each key operation to
 * a LicenseHandler held in storage. The constructor marks which licensed applications are
 * installed and works out the candidate machine ids from the device, the first network adapter and
 * the registry. load rebuilds the engine from the key file, binding every key to the current
 * machine id, and store writes the engine's state back. The static tables map product codes to
 * payloads and payloads to purchasable packages. The lookups and display names read from these
 * tables and do not touch the engine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using Simbox.Client;
using global::Microsoft.Win32;

namespace NetLicenses
{
	/// <summary>
	/// The store half of Licenses: the product catalog, the machine ids, and loading and storing the keys
	/// through the licence engine (LicenseHandler), which decodes and checks every key and activation.
	/// The store is a text file (STORAGEFILE, else the older OLDSTORAGEFILE) with one "key,origin" line
	/// per key.
	/// </summary>
	public partial class Licenses
	{
		/// <summary>
		/// Payloads of each product code (the codes productToString knows).
		/// </summary>
		private static readonly Dictionary<string, PayloadMacro[]> productPayloads = new Dictionary<string, PayloadMacro[]>
		{
			{ "saps", new[] { PayloadMacro.SimMan3G, PayloadMacro.Development, PayloadMacro.Demo, PayloadMacro.Verbose, PayloadMacro.Custom } },
			{ "rawsr", new[] { PayloadMacro.ResusciAnne } },
			{ "LLEAP", new[] { PayloadMacro.LLEAP, PayloadMacro.LLEAPReserved, PayloadMacro.LLEAPIntroductionOffer, PayloadMacro.LLEAP_SDK } },
			{ "AlsIA", new[] { PayloadMacro.ALS, PayloadMacro.SimMom, PayloadMacro.SimJunior } }
		};

		/// <summary>
		/// Packages that can be bought for each payload.
		/// </summary>
		private static readonly Dictionary<PayloadMacro, Package[]> payloadPackages = new Dictionary<PayloadMacro, Package[]>
		{
			{ PayloadMacro.SimMan3G, new[] { Package.SimMan3Standard, Package.SimMan3Essential, Package.SimMan3EssentialBleeding, Package.GUI, Package.ELS, Package.FEMale, Package.FEMaleSide, Package.AutoDebriefingViewer,
				Package.NLNVol2Scenarios, Package.ACLSVol1Scenarios, Package.NLNVol1Scenarios, Package.EmergencyPreparednessScenarios, Package.NLNVol1PatientCases, Package.NLNVol2PatientCases, Package.EmergencyPatientCases, Package.TraumaPatientCases, Package.ACLSVol1PatientCases } },
			{ PayloadMacro.Development, new[] { Package.Devel } },
			{ PayloadMacro.Demo, new[] { Package.Devel } },
			{ PayloadMacro.Verbose, new[] { Package.Devel } },
			{ PayloadMacro.Custom, new[] { Package.Devel } },
			{ PayloadMacro.ResusciAnne, new[] { Package.ResusciAnne_Wireless_Skillreporter, Package.ResusciAnne_ARC, Package.ResusciAnne_NZRC, Package.Equipment_Zalrevel, Package.Equipment_Philips, Package.Equipment_Medtronic, Package.Equipment_Zoll,
				Package.Equipment_RCUK, Package.Equipment_ERC, Package.Equipment_ERC_Spanish, Package.Equipment_AHA, Package.Equipment_AHA_No_Books, Package.Equipment_AHA_Equipment } },
			{ PayloadMacro.LLEAP, new[] { Package.LLEAP } },
			{ PayloadMacro.LLEAPReserved, new[] { Package.LLEAPReserved } },
			{ PayloadMacro.LLEAPIntroductionOffer, new[] { Package.LLEAP } },
			{ PayloadMacro.LLEAP_SDK, new[] { Package.LLEAP_SDK } },
			{ PayloadMacro.ALS, new[] { Package.ALSAdvanced } },
			{ PayloadMacro.SimMom, new[] { Package.SimMom } },
			{ PayloadMacro.SimJunior, new[] { Package.SimJunior } },
			{ PayloadMacro.PatientMonitor, new[] { Package.ZalrevelPatientMonitor } }
		};

		/// <summary>
		/// Fills the product list and the machine ids. The SimStore device id must have been initialised
		/// (init does that first).
		/// </summary>
		public Licenses()
		{
			UseLegacyHardwareIdWhenActivating = false;
			UseAlternativeSimboxDevice = "";
			PackagesThatRequireCorrectPayload = new List<Package> { Package.LLEAP, Package.LLEAPReserved, Package.LLEAP_SDK };
			LicensedInstallationInformationList = new List<LicensedInstallationInformation>
			{
				new LicensedInstallationInformation("saps", PayloadMacro.SimMan3G, new Version(5, 0), "SOFTWARE\\Zalrevel Medical\\SimMan 3G", "Version", "SimMan3G", STORAGEKEY, STORAGEVALUE, true),
				new LicensedInstallationInformation("rawsr", PayloadMacro.ResusciAnne, new Version(3, 0), "SOFTWARE\\Zalrevel Medical\\Resusci Anne Wireless SkillReporter", "Version", "", STORAGEKEY, STORAGEVALUE, true),
				new LicensedInstallationInformation("LLEAP", PayloadMacro.LLEAP, new Version(1, 0), "SOFTWARE\\Zalrevel Medical\\LLEAP", "Version", "", STORAGEKEY, STORAGEVALUE, false),
				new LicensedInstallationInformation("AlsIA", PayloadMacro.ALS, new Version(1, 1), "SOFTWARE\\Zalrevel Medical\\ALS Instructor Application", "Version", "AlsIa", STORAGEKEY, STORAGEVALUE, false)
			};
			// Each installation entry is checked for being installed. Device names from entries
			// with a non-empty alternative device are gathered for the hardware-id call below.
			List<string> alternativeDevices = new List<string>();
			foreach (LicensedInstallationInformation info in LicensedInstallationInformationList)
			{
				info.IsInstalled = IsLicensedAppInstalled(info);
				if (info.UseAlternativeSimboxDevice != "")
				{
					alternativeDevices.Add(info.UseAlternativeSimboxDevice);
				}
			}

			// The SimStore-based id is the device's 4-hex-digit external licensing id; devices of older
			// SimStore versions give one id each.
			SimboxManager.CreateExternalLicensingHardwareId(new List<string>(), alternativeDevices);
			List<string> ids = SimboxManager.GetExternalLicensingHardwareIds();
			// The first id is read as hex, so "1A2F" gives 6703. No ids gives 0, and text that is
			// not hex throws here without being caught.
			simStoreBasedMachineId = (ids != null && ids.Count > 0) ? Convert.ToUInt16(ids[0], 16) : (ushort)0;
			legacySimStoreBasedIds = new Dictionary<string, ushort>();
			foreach (KeyValuePair<string, string> legacy in SimboxManager.GetLegacySimStoreIds())
			{
				legacySimStoreBasedIds[legacy.Key] = Convert.ToUInt16(legacy.Value, 16);
			}
			macBasedMachineId = getMacBasedMachineId();
			oldMachineId = getOldMachineId();
			// The engine starts empty and only load fills it with keys.
			storage = new LicenseHandler();
		}

		/// <summary>
		/// The first network adapter's address folded into 16 bits (0 when there is none).
		/// </summary>
		private static ushort getMacBasedMachineId()
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				// Loopback adapters and adapters with fewer than six address bytes are skipped.
				// The first remaining adapter, in the order the system lists them, decides the id.
				if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				{
					continue;
				}
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				if (mac.Length < 6)
				{
					continue;
				}
				// Bytes at even positions are XORed into the low byte and bytes at odd positions
				// into the high byte. Example: 00-1A-2B-3C-4D-5E gives low 00^2B^4D = 66 and high
				// 1A^3C^5E = 78, so 0x7866.
				int id = 0;
				for (int i = 0; i < mac.Length; i++)
				{
					id ^= mac[i] << ((i % 2) * 8);
				}
				return (ushort)id;
			}
			return 0;
		}

		/// <summary>
		/// The id kept by the oldest installations (HKLM\SOFTWARE\SYSRND, INITIAL), 0 when there is none.
		/// </summary>
		private static ushort getOldMachineId()
		{
			try
			{
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\" + OLDSTORAGEKEY);
				if (registryKey != null)
				{
					object value = registryKey.GetValue(OLDSTORAGEVALUE);
					if (value != null)
					{
						// The stored value is converted to int and then cast to 16 bits. Under the
						// default unchecked cast only the low 16 bits stay, so 70000 gives 4464. A
						// value that cannot be converted throws, is caught below and gives 0.
						return (ushort)Convert.ToInt32(value);
					}
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
			return 0;
		}

		/// <summary>
		/// Reads the stored keys again; each goes through the licence engine, which keeps only the keys
		/// it accepts. Returns false when no store exists.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool load()
		{
			// The old engine is disposed and replaced before the file check. A missing store
			// therefore leaves an empty engine rather than the previous keys.
			if (storage != null)
			{
				storage.Dispose();
			}
			storage = new LicenseHandler();
			// The older file is read only when the current one is missing. Since store always
			// writes STORAGEFILE, the older file stops being read after the first successful
			// store.
			string file = File.Exists(STORAGEFILE) ? STORAGEFILE : OLDSTORAGEFILE;
			if (!File.Exists(file))
			{
				return false;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				// " KEY1 , Shop " gives key "KEY1" and origin "Shop". A line without a comma gets
				// origin "User", fields after the second are ignored and blank lines are skipped.
				// addKey's result is discarded, so a refused key drops out without notice.
				string[] fields = line.Split(',');
				if (fields[0].Trim().Length == 0)
				{
					continue;
				}
				storage.addKey(fields[0].Trim(), fields.Length > 1 ? fields[1].Trim() : "User", (ushort)getMachineId());
			}
			return true;
		}

		/// <summary>
		/// Writes the engine's keys to the store. False when it cannot be written (no admin rights).
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool store()
		{
			try
			{
				// WriteAllText does not create folders, so the folder is made first. _canStore
				// records the outcome: 1 after a write, 0 after any exception, such as missing
				// rights.
				Directory.CreateDirectory(Path.GetDirectoryName(STORAGEFILE));
				File.WriteAllText(STORAGEFILE, storage.serialize());
				_canStore = 1;
				return true;
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.ToString());
				_canStore = 0;
				return false;
			}
		}

		/// <summary>
		/// Copies every engine entry into a LicenseInfo. A null filter keeps every entry and an
		/// empty filter keeps none. Entries flagged deleted are not dropped; only their flag is
		/// copied.
		/// </summary>
		public List<LicenseInfo> allPackages(List<PayloadMacro> payloadFilter)
		{
			List<LicenseInfo> list = new List<LicenseInfo>();
			foreach (LicenseHandler.Entry entry in storage.allEntries())
			{
				LicenseInfo info = new LicenseInfo();
				info.packageId = (Package)entry.packageId;
				info.key = entry.key;
				info.programCode = entry.programCode;
				info.activated = entry.activated;
				info.year = entry.year;
				info.month = entry.month;
				info.day = entry.day;
				info.daysRemaining = entry.daysRemaining;
				info.validMachine = entry.validMachine;
				info.validLegacyMachine = entry.validLegacyMachine;
				info.deleted = entry.deleted;
				info.machineId = entry.machineId;
				info.payloadMacro = (PayloadMacro)entry.payload;
				if (payloadFilter == null || payloadFilter.Contains(info.payloadMacro))
				{
					list.Add(info);
				}
			}
			return list;
		}

		/// <summary>
		/// Listed packages get fixed display names. Any other defined member shows its enum name
		/// with underscores as spaces, so A_B becomes "A B". A value outside the enum shows its
		/// number, so (Package)999 gives "999".
		/// </summary>
		public string packageToString(Package package)
		{
			switch (package)
			{
			case Package.SimMan3Standard:
				return "SimMan 3G Standard";
			case Package.SimMan3Essential:
				return "SimMan 3G Essential";
			case Package.SimMan3EssentialBleeding:
				return "SimMan 3G Essential Bleeding";
			case Package.GUI:
				return "SimMan 3G";
			case Package.ELS:
				return "ELS";
			case Package.FEMale:
				return "Female";
			case Package.FEMaleSide:
				return "Female (side)";
			case Package.AutoDebriefingViewer:
				return "Auto Debriefing Viewer";
			case Package.NLNVol2Scenarios:
				return "NLN Vol. 2 Scenarios";
			case Package.ACLSVol1Scenarios:
				return "ACLS Vol. 1 Scenarios";
			case Package.NLNVol1Scenarios:
				return "NLN Vol. 1 Scenarios";
			case Package.EmergencyPreparednessScenarios:
				return "Emergency Preparedness Scenarios";
			case Package.NLNVol1PatientCases:
				return "NLN Vol. 1 Patient Cases";
			case Package.NLNVol2PatientCases:
				return "NLN Vol. 2 Patient Cases";
			case Package.EmergencyPatientCases:
				return "Emergency Patient Cases";
			case Package.TraumaPatientCases:
				return "Trauma Patient Cases";
			case Package.ACLSVol1PatientCases:
				return "ACLS Vol. 1 Patient Cases";
			case Package.ResusciAnne_Wireless_Skillreporter:
				return "Resusci Anne Wireless SkillReporter";
			case Package.ZalrevelPatientMonitor:
				return "Patient Monitor";
			case Package.ALSAdvanced:
				return "ALS / SimJunior / SimMom";
			case Package.Devel:
				return "Development";
			case Package.LLEAP_SDK:
				return "LLEAP SDK";
			case Package.Unknown:
				return "Unknown package";
			default:
				return Enum.IsDefined(typeof(Package), package) ? package.ToString().Replace('_', ' ') : ((int)package).ToString();
			}
		}

		/// <summary>
		/// The product code whose payloads hold the payload; the key's program code otherwise.
		/// </summary>
		public string getProductFromInfo(string programCode, PayloadMacro payload)
		{
			// With the tables above, each payload sits under at most one product code, so the
			// first match is the only one. PatientMonitor is under none and falls back to
			// programCode.
			foreach (KeyValuePair<string, PayloadMacro[]> product in productPayloads)
			{
				if (Array.IndexOf(product.Value, payload) >= 0)
				{
					return product.Key;
				}
			}
			return programCode;
		}

		public List<PayloadMacro> getPayloadsInProduct(string product)
		{
			PayloadMacro[] payloads;
			// The lookup uses the exact, case-sensitive code, so "lleap" finds nothing. Null and
			// unknown codes give an empty list. A new list is returned so that callers cannot
			// change the shared table.
			if (product != null && productPayloads.TryGetValue(product, out payloads))
			{
				return new List<PayloadMacro>(payloads);
			}
			return new List<PayloadMacro>();
		}

		public List<Package> getPackagesInPayload(string product, PayloadMacro payload)
		{
			Package[] packages;
			// Packages are only returned when the payload belongs to the product. A mismatched
			// pair gives an empty list, and with the tables above PatientMonitor's package is
			// never reached.
			if (getPayloadsInProduct(product).Contains(payload) && payloadPackages.TryGetValue(payload, out packages))
			{
				return new List<Package>(packages);
			}
			return new List<Package>();
		}

		/// <summary>
		/// These wrappers forward to the engine that was created in the constructor and replaced by
		/// load. The U1 marshalling passes the bool to native callers as one byte.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool deleteKey(string key)
		{
			return storage.deleteKey(key);
		}

		public void deleteKeysWithPackageId(uint packageId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool remove)
		{
			storage.deleteKeysWithPackageId(packageId, remove);
		}

		public ReturnCode addKeyWithMachineId(string key, string origin, ushort machineId)
		{
			// The engine's numeric result is cast to ReturnCode. Here the caller chooses the
			// machine id, whereas load always uses getMachineId.
			return (ReturnCode)storage.addKey(key, origin, machineId);
		}

		public string generateActivationCodeWithMachineId(string key, ushort machineId)
		{
			return storage.generateActivationCode(key, machineId);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool activateWithMachineId(string activationReply, string origin, ushort machineId)
		{
			return storage.activate(activationReply, origin, machineId);
		}
	}
}
