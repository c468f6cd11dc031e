/*
 * Maps every InstallationEnum value to an InstallationProductInfo that records where a product's
 * installation data lives in the Windows registry, and adds patch bookkeeping, running-install
 * detection and string encryption on top. One shared InstallationManager builds the table in
 * Initialize. Callers look entries up by enum value or by case-insensitive name, then read or
 * write registry values through the entry's helpers, which resolve every path relative to its
 * MainRegistryPath. Patch state is kept in subkeys Patches\<version>\<patch number> holding Name,
 * Installed and Block values, so the patch methods depend on the entry's Version and
 * MainRegistryPath. Registry reads prefer a per-user copy of a machine value and can delete the
 * machine copy when both exist.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;

using Microsoft.Win32;

namespace UnifiedTools
{
    /// <summary>
    /// InstallationManager is used to get information about the registered product, that has been installed through the UnifiedInstaller.
    /// It uses the UnifiedInstaller/ClientUpdater to read this information, but also adds information about other products, that should be checked. These products can be anything
    /// installed on the computer and installers for these products will of course have to implement the registration code satisfying the InstallationManager.
    /// </summary>
    public class InstallationManager
    {
        /// <summary>
        /// Singleton
        /// </summary>
        public static InstallationManager Instance
        {
            // Returns the object built by the static initializer of the protected instance field,
            // so every caller shares one table unless it builds its own InstallationManager.
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The enum values MUST match the installer index used to find the installation in the
        ///  products list (used by the UnifiedInstaller and some of the other tools)
        /// </summary>
        public enum InstallationEnum
        {
            // None product = not installed
            None,

            // Product's the UnifiedInstaller can handle (should not be changed...)
            InstructorApplication, LicenseManager, SimDesigner, PatientMonitor, NetConfigTool, 
            /// <summary>
            /// Values are implicit integers counted from None = 0, so InstructorApplication is 1
            /// and the following names count up by one. Inserting or reordering a name shifts every
            /// later number and breaks the index match the comment above requires.
            /// </summary>
            ConnectionService, LanguageSelector, ManikinUpdate, Documentation, SimViewer, LLEAPHome, SonoSim,
            /// <summary>
            /// The last installer-handled values end at 14, and the other products continue from
            /// 15. New values are appended at the end so that no existing number moves.
            /// </summary>
            ACLS_RQI, BLS_RQI,

            // Other products
            AlsIA, SimMan, SimBaby, SimMom, SimNewB, SimMan3G, ResusciAnne, SimJunior, VitalSim, PCSkillRep,

            /// <summary>
            /// These two values belong to none of the three product lists below, but Initialize
            /// still registers an entry for each of them.
            /// </summary>
            AuditLogger, INSTRUCTOR_FEEDBACK
        }

        /// <summary>
        /// The main register key, that describes the installation. The UnifiedInstaller uses the same path to determine, 
        /// if a product is installed.
        /// </summary>
        public static string UINSTALL_REG_BASE_KEY = "HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
        /// <summary>
        /// The base paths are public static fields and are not readonly. They are read only while
        /// Initialize runs, so a change made later affects the table only after Initialize is
        /// called again.
        /// </summary>
        public static string REG_BASE_KEY = "HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\";
        /// <summary>
        /// This second vendor root is used only for entries whose data sits outside the main vendor
        /// branch.
        /// </summary>
        public static string TELBETRA_REG_BASE_KEY = "HKEY_LOCAL_MACHINE\\Software\\TelbeTra\\";

        /// <summary>
        /// All products, that are handled by the UnifiedInstaller
        /// </summary>
        public List<InstallationEnum> UnifiedProducts = new List<InstallationEnum>() { 
            InstallationEnum.InstructorApplication, InstallationEnum.LicenseManager, InstallationEnum.SimDesigner, 
            InstallationEnum.PatientMonitor, InstallationEnum.NetConfigTool, InstallationEnum.ConnectionService,
            InstallationEnum.LanguageSelector, InstallationEnum.ManikinUpdate, InstallationEnum.SimViewer, InstallationEnum.LLEAPHome };

        /// <summary>
        /// All products, that are handled by the ClientUpdater - should match the UnifiedProducts list above
        /// </summary>
        public List<InstallationEnum> AutoUpdateProducts = new List<InstallationEnum>() { 
            InstallationEnum.InstructorApplication, InstallationEnum.LicenseManager, InstallationEnum.SimDesigner, 
            InstallationEnum.PatientMonitor, InstallationEnum.NetConfigTool, InstallationEnum.ConnectionService, 
            InstallationEnum.LanguageSelector, InstallationEnum.ManikinUpdate, InstallationEnum.SimViewer, InstallationEnum.LLEAPHome, InstallationEnum.SonoSim };

        /// <summary>
        /// Legacy products, that will be turned into unified products at some time..
        /// </summary>
        public List<InstallationEnum> LegacyProducts = new List<InstallationEnum>() { 
            InstallationEnum.AlsIA, InstallationEnum.ResusciAnne, InstallationEnum.SimBaby, InstallationEnum.SimJunior, InstallationEnum.SimMan, InstallationEnum.SimMan3G, InstallationEnum.SimMom, InstallationEnum.SimNewB, InstallationEnum.VitalSim, InstallationEnum.PCSkillRep
        };

        /// <summary>
        /// Creates a new installation manager. The default constructor is meant for testing only - as we only want one InstallationManager instance in the app!
        /// </summary>
        public InstallationManager()
        {
            // The table is filled here, so a manager is usable as soon as it is constructed. The
            // instance field initializer for installations has already run, so the dictionary
            // exists before Initialize touches it.
            Initialize();
        }

        /// <summary>
        /// Rebuilds the whole table from scratch. The Clear call is what lets Initialize run more
        /// than once: every entry after None is added with Add, which throws ArgumentException on a
        /// key that is already present. Every InstallationEnum value gets exactly one entry, so
        /// GetInstallation succeeds for any defined value. A new enum value needs a matching entry
        /// here, or looking it up throws KeyNotFoundException.
        /// </summary>
        public void Initialize()
        {
            installations.Clear();

            // The None entry is built with all paths null and then forced to Installed = true
            // without any registry check. Any check made against the None entry therefore sees it
            // as present.
            InstallationProductInfo product = new UpdaterBasedInstallationProductInfo("None", null, null, null, null, null);
            product.Installed = true;
            // The indexer is used for None, and every later entry uses Add. Add throws on a
            // duplicate key, so accidentally registering the same product twice is caught.
            installations[InstallationEnum.None] = product;

            // Each registration passes a display name, a key under a vendor root, a key under the
            // uninstall root, a value name, another key, another value name, and an optional list
            // of further InstallationEnum entries. This entry carries the longest such list, and
            // most entries pass null.
            installations.Add(InstallationEnum.InstructorApplication, new UpdaterBasedInstallationProductInfo(
                "LLEAP",
                REG_BASE_KEY + "Zalrevel Instructor Application",
                UINSTALL_REG_BASE_KEY + "Zalrevel Instructor Application",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Instructor Application",
                "UninstallString",
                new List<InstallationEnum>() { InstallationEnum.PatientMonitor, InstallationEnum.SimDesigner,
                    InstallationEnum.Documentation, InstallationEnum.LanguageSelector, InstallationEnum.LicenseManager,
                    InstallationEnum.LLEAPHome, InstallationEnum.ManikinUpdate, InstallationEnum.NetConfigTool, InstallationEnum.SimViewer}
                ));
            // The fourth argument names the registry value read for this product. It differs per
            // product (VersionNr here, DisplayVersion for most), so it must match the value name
            // the product's installer actually writes.
            installations.Add(InstallationEnum.PatientMonitor, new UpdaterBasedInstallationProductInfo(
                "Patient Monitor",
                REG_BASE_KEY + "Zalrevel Patient Monitor Application",
                UINSTALL_REG_BASE_KEY + "Zalrevel Patient Monitor Application",
                "VersionNr",
                UINSTALL_REG_BASE_KEY + "Zalrevel Patient Monitor Application",
                "UninstallString",
                new List<InstallationEnum>() { 
                    InstallationEnum.Documentation, InstallationEnum.LanguageSelector, InstallationEnum.LicenseManager,
                    InstallationEnum.LLEAPHome, InstallationEnum.ManikinUpdate, InstallationEnum.NetConfigTool}
                ));
            installations.Add(InstallationEnum.LicenseManager, new UpdaterBasedInstallationProductInfo(
                "License Manager",
                REG_BASE_KEY + "Zalrevel License Manager",
                UINSTALL_REG_BASE_KEY + "Zalrevel License Manager",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel License Manager",
                "UninstallString",
                null
                ));
            // The first key uses a shorter name than the uninstall key, so the two paths are not
            // built from one shared string.
            installations.Add(InstallationEnum.SimDesigner, new UpdaterBasedInstallationProductInfo(
                "SimDesigner",
                REG_BASE_KEY + "SimDesigner",
                UINSTALL_REG_BASE_KEY + "Zalrevel SimDesigner",
                "VersionNr",
                UINSTALL_REG_BASE_KEY + "Zalrevel SimDesigner",
                "UninstallString",
                new List<InstallationEnum>() { InstallationEnum.Documentation, InstallationEnum.LanguageSelector }
                ));
            installations.Add(InstallationEnum.ConnectionService, new UpdaterBasedInstallationProductInfo(
                "Connection Service",
                REG_BASE_KEY + "Zalrevel Connection Service",
                UINSTALL_REG_BASE_KEY + "Zalrevel Connection Service",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Connection Service",
                "UninstallString",
                null
                ));
            installations.Add(InstallationEnum.NetConfigTool, new UpdaterBasedInstallationProductInfo(
                "Network Configuration",
                REG_BASE_KEY + "Zalrevel 3G Network Configuration",
                UINSTALL_REG_BASE_KEY + "Zalrevel 3G Network Configuration",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel 3G Network Configuration",
                "UninstallString",
                null
                ));
            installations.Add(InstallationEnum.LanguageSelector, new UpdaterBasedInstallationProductInfo(
                "Language Selector",
                REG_BASE_KEY + "Zalrevel Language Selector",
                UINSTALL_REG_BASE_KEY + "Zalrevel Language Selector",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Language Selector",
                "UninstallString",
                null
                ));
            installations.Add(InstallationEnum.ManikinUpdate, new UpdaterBasedInstallationProductInfo(
                "Simulator Firmware & Network Wizard",
                REG_BASE_KEY + "Zalrevel Manikin Update",
                UINSTALL_REG_BASE_KEY + "Zalrevel Manikin Update",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Manikin Update",
                "UninstallString",
                null
                ));
            installations.Add(InstallationEnum.Documentation, new UpdaterBasedInstallationProductInfo(
                "Documentation Viewer",
                REG_BASE_KEY + "Zalrevel Documentation Viewer",
                UINSTALL_REG_BASE_KEY + "Zalrevel Documentation Viewer",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Documentation Viewer",
                "UninstallString",
                null
                ));
            // This entry breaks the usual pattern. Its first and fifth arguments sit under the
            // second vendor root, and its third argument is a marked string followed by the
            // uninstall root, not a full key path.
            installations.Add(InstallationEnum.SimViewer, new UpdaterBasedInstallationProductInfo(
                "Session Viewer",
                TELBETRA_REG_BASE_KEY + "SimViewer",
                "#DisplayName:Session Viewer#" + UINSTALL_REG_BASE_KEY,
                "DisplayVersion",
                TELBETRA_REG_BASE_KEY + "SimViewer",
                "InstallPath",
                null
                ));
            // From here on most entries point the fifth and sixth arguments at the vendor key and
            // a Path value, not at the uninstall key and UninstallString.
            installations.Add(InstallationEnum.SimMan3G, new UpdaterBasedInstallationProductInfo(
                "SimMan3G",
                REG_BASE_KEY + "SimMan 3G",
                UINSTALL_REG_BASE_KEY + "SimMan 3G",
                "VersionNr",
                REG_BASE_KEY + "SimMan 3G",
                "Path",
                null
                ));
            installations.Add(InstallationEnum.AlsIA, new UpdaterBasedInstallationProductInfo(
                "ALS",
                REG_BASE_KEY + "ALS Simulator Instructor Application",
                UINSTALL_REG_BASE_KEY + "ALS Simulator Instructor Application",
                "DisplayVersion",
                REG_BASE_KEY + "ALS Simulator Instructor Application",
                "Path",
                null
                ));
            // These uninstall keys are named by braced identifiers and must be copied character
            // for character, since they are matched as literal registry key names.
            installations.Add(InstallationEnum.SimMan, new UpdaterBasedInstallationProductInfo(
                "SimMan",
                REG_BASE_KEY + "SimMan",
                UINSTALL_REG_BASE_KEY + "{F88D3E05-D7F3-4B20-A8AC-98888ECAA273}",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "{F88D3E05-D7F3-4B20-A8AC-98888ECAA273}",
                "InstallLocation",
                null
                ));
            installations.Add(InstallationEnum.SimBaby, new UpdaterBasedInstallationProductInfo(
                "SimBaby",
                REG_BASE_KEY + "SimBaby",
                UINSTALL_REG_BASE_KEY + "{4CEE14CD-065F-4574-95CF-11808EA86242}",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "{4CEE14CD-065F-4574-95CF-11808EA86242}",
                "InstallLocation",
                null
                ));
            installations.Add(InstallationEnum.SimMom, new UpdaterBasedInstallationProductInfo(
                "SimMom",
                REG_BASE_KEY + "SimMom Instructor Application",
                UINSTALL_REG_BASE_KEY + "SimMom Instructor Application",
                "DisplayVersion",
                REG_BASE_KEY + "SimMom Instructor Application",
                "Path",
                null
                ));
            installations.Add(InstallationEnum.SimNewB, new UpdaterBasedInstallationProductInfo(
                "SimNewB",
                REG_BASE_KEY + "SimNewB",
                UINSTALL_REG_BASE_KEY + "{29EC74CE-2440-488F-B409-6EDD6D6C72E0}",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "{29EC74CE-2440-488F-B409-6EDD6D6C72E0}",
                "InstallLocation",
                null
                ));
            // In this entry the first argument is the uninstall key itself, the fifth argument is
            // an '@'-prefixed relative string rather than a rooted key, and the sixth argument is
            // null.
            installations.Add(InstallationEnum.ResusciAnne, new UpdaterBasedInstallationProductInfo(
                "Resusci Anne SkillReporter",
                UINSTALL_REG_BASE_KEY + "{E6BAC99B-AC96-434E-994A-97FF90FF6C8D}",
                UINSTALL_REG_BASE_KEY + "{E6BAC99B-AC96-434E-994A-97FF90FF6C8D}",
                "DisplayVersion",
                "@Zalrevel Medical\\Resusci Anne Wireless SkillReporter",
                null,
                null
                ));
            installations.Add(InstallationEnum.SimJunior, new UpdaterBasedInstallationProductInfo(
                "SimJunior",
                REG_BASE_KEY + "SimJunior Instructor Application",
                UINSTALL_REG_BASE_KEY + "SimJunior Instructor Application",
                "DisplayVersion",
                REG_BASE_KEY + "SimJunior Instructor Application",
                "Path",
                null
                ));
            installations.Add(InstallationEnum.VitalSim, new UpdaterBasedInstallationProductInfo(
                "VitalSim",
                REG_BASE_KEY + "VitalSim",
                UINSTALL_REG_BASE_KEY + "VitalSim",
                "DisplayVersion",
                REG_BASE_KEY + "VitalSim",
                "Path",
                null
                ));
            installations.Add(InstallationEnum.LLEAPHome, new UpdaterBasedInstallationProductInfo(
                "Zalrevel Simulation Home",
                REG_BASE_KEY + "Zalrevel Simulation Home",
                UINSTALL_REG_BASE_KEY + "Zalrevel Simulation Home",
                "DisplayVersion",
                REG_BASE_KEY + "Zalrevel Simulation Home",
                "Path",
                null
                ));
            installations.Add(InstallationEnum.PCSkillRep, new UpdaterBasedInstallationProductInfo(
                "Zalrevel PC Skillreporting System",
                UINSTALL_REG_BASE_KEY + "{F66F06C8-A3BB-4C1D-A4DF-D5B7F0FFDD23}",
                UINSTALL_REG_BASE_KEY + "{F66F06C8-A3BB-4C1D-A4DF-D5B7F0FFDD23}",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "{F66F06C8-A3BB-4C1D-A4DF-D5B7F0FFDD23}",
                "InstallLocation",
                null
                ));

            // This is the only entry built from a dedicated subclass with no arguments, so none of
            // the path conventions above apply to it.
            installations.Add(InstallationEnum.SonoSim, new SonoSimInstallationProductInfo());

            // Both the first and third arguments point at the same key under the uninstall root,
            // with no vendor-branch key involved.
            installations.Add(InstallationEnum.ACLS_RQI, new UpdaterBasedInstallationProductInfo(
                                "ACLS RQI",
                                UINSTALL_REG_BASE_KEY + "ACLS 2010 RQI Skills Test Scorm",
                                UINSTALL_REG_BASE_KEY + "ACLS 2010 RQI Skills Test Scorm",
                                "DisplayVersion",
                                UINSTALL_REG_BASE_KEY + "ACLS 2010 RQI Skills Test Scorm",
                                "UninstallString",
                                null
                ));

            installations.Add(InstallationEnum.BLS_RQI, new UpdaterBasedInstallationProductInfo(
                                "BLS RQI",
                                UINSTALL_REG_BASE_KEY + "BLS 2010 RQI Skills Test Scorm",
                                UINSTALL_REG_BASE_KEY + "BLS 2010 RQI Skills Test Scorm",
                                "DisplayVersion",
                                UINSTALL_REG_BASE_KEY + "BLS 2010 RQI Skills Test Scorm",
                                "UninstallString",
                                null
                ));

            // These last two entries follow the common pattern: a vendor-branch key, and an
            // uninstall key read for DisplayVersion and UninstallString.
            installations.Add(InstallationEnum.AuditLogger, new UpdaterBasedInstallationProductInfo(
                "Audit Logger",
                REG_BASE_KEY + "Zalrevel Audit Logger",
                UINSTALL_REG_BASE_KEY + "Zalrevel Audit Logger",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Audit Logger",
                "UninstallString",
                null
                ));
            installations.Add(InstallationEnum.INSTRUCTOR_FEEDBACK, new UpdaterBasedInstallationProductInfo(
                "Instructor Feedback",
                REG_BASE_KEY + "Zalrevel Instructor Feedback",
                UINSTALL_REG_BASE_KEY + "Zalrevel Instructor Feedback",
                "DisplayVersion",
                UINSTALL_REG_BASE_KEY + "Zalrevel Instructor Feedback",
                "UninstallString",
                null
                ));
        }

        /// <summary>
        /// Load the patches from a string from the downloaded patch location
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public UnifiedTools_CS.PatchProductContainer LoadPatchesFromString(string xmlData)
        {
            // XmlSerializer maps the XML root to PatchProductContainer. Malformed XML or an
            // unexpected root element makes Deserialize throw InvalidOperationException, and a
            // null xmlData throws while encoding.
            XmlSerializer xml = new XmlSerializer(typeof(UnifiedTools_CS.PatchProductContainer));

            // The string is turned into UTF-8 bytes and read from a MemoryStream. The `as` cast
            // yields null rather than throwing if the result is not a PatchProductContainer.
            return xml.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(xmlData))) as UnifiedTools_CS.PatchProductContainer;
        }

        /// <summary>
        /// Reads the Block string stored on this patch's own key. SetPatchBlocked writes a '1' into
        /// that string at the position of each patch that blocks this one, so any '1' means at
        /// least one patch currently blocks it. Example: SetPatchBlocked(p, patch 3, [5], true)
        /// stores "--1" under key 5, and IsPatchBlocked(p, 5) then returns true.
        /// </summary>
        public bool IsPatchBlocked(InstallationManager.InstallationEnum product, UnifiedTools_CS.PatchProductInfo.PatchEnum patchEnum)
        {
            var installation = GetInstallation(product);
            var blockedList = installation.GetProductRegistryEntry("Patches\\" + installation.Version + "\\" + (int)patchEnum, "Block");
            // No Block value means no patch has ever recorded a block against this one.
            if (blockedList == null)
                return false;

            // Position does not matter here, and '0' and '-' both count as not blocked. Only the
            // presence of a '1' matters.
            if (blockedList.Contains("1"))
                return true;

            return false;
        }

        public List<String> GetPatches(InstallationManager.InstallationEnum product)
        {
            // The lookup uses the installation's current Version, so patches recorded under an
            // earlier version are not listed after the version changes.
            var installation = GetInstallation(product);
            var patchList = new List<String>();

            try
            {
                // Subkey names are the patch numbers as integers. A key is listed only if it has
                // an Installed value. Keys that SetPatchBlocked creates to hold only Name and
                // Block are therefore skipped.
                foreach (var patch in installation.GetProductRegistrySubKeys("Patches\\" + installation.Version))
                {
                    if (installation.GetProductRegistryEntry("Patches\\" + installation.Version + "\\" + patch, "Installed") != null)
                        patchList.Add(installation.GetProductRegistryEntry("Patches\\" + installation.Version + "\\" + patch, "Name"));
                }
            }
            catch { }
            // The catch above swallows any registry error. The caller gets the names gathered so
            // far, or an empty list, and never an exception.
            return patchList;
        }

        public void SetPatchRemoved(InstallationManager.InstallationEnum product, UnifiedTools_CS.PatchProductInfo.PatchEnum patch)
        {
            var installation = GetInstallation(product);
            // Deletes the patch's whole subkey, including any Block string stored on it, so blocks
            // recorded against this patch are lost as well. RegistryKey.DeleteSubKey throws if the
            // key is missing or still has subkeys.
            installation.RemoveProductRegistryKey("Patches\\" + installation.Version + "\\" + (int)patch);
        }

        public void SetPatchAdded(InstallationManager.InstallationEnum product, UnifiedTools_CS.PatchProductInfo.PatchEnum patch)
        {
            var installation = GetInstallation(product);
            // Name holds the enum name for display, and Installed = "1" is the marker GetPatches
            // checks. Passing false writes to the machine path rather than redirecting to the
            // current user.
            installation.SetProductRegistryEntry("Patches\\" + installation.Version + "\\" + (int)patch, "Name", patch.ToString(), false);
            installation.SetProductRegistryEntry("Patches\\" + installation.Version + "\\" + (int)patch, "Installed", "1", false);
        }

        public void SetPatchBlocked(InstallationManager.InstallationEnum product, UnifiedTools_CS.PatchProductInfo.PatchEnum patch, List<UnifiedTools_CS.PatchProductInfo.PatchEnum> blockedPatches, bool blocked)
        {
            var installation = GetInstallation(product);

            foreach (var blockedPatch in blockedPatches)
            {
                // Each patch in blockedPatches owns a Block string, and position (int)patch - 1 in
                // that string records whether the given patch blocks it. The patch value must
                // therefore be at least 1, or the index falls below zero and StringBuilder throws
                // ArgumentOutOfRangeException.
                int blockedPatchKey = (int)blockedPatch;

                var blockedList = installation.GetProductRegistryEntry("Patches\\" + installation.Version + "\\" + blockedPatchKey, "Block");

                // Pads with '-' until the string is long enough to hold the position. A null value
                // concatenates as empty, so for patch 3 and no stored value the loop yields "-",
                // "--", "---".
                while (blockedList == null || blockedList.Length < (int)patch)
                    blockedList += "-";

                StringBuilder builder = new StringBuilder(blockedList);
                // Unblocking writes '0' rather than shortening the string, so the positions of
                // other patches' flags never shift. Continuing the example, blocked = true turns
                // "---" into "--1".
                builder[(int)patch - 1] = blocked ? '1' : '0';
                blockedList = builder.ToString();

                installation.SetProductRegistryEntry("Patches\\" + installation.Version + "\\" + blockedPatchKey, "Block", blockedList, false);
                // Name is stored alongside Block so the key carries a readable label. Casting the
                // number back gives the enum name, or the digits if the value is undefined.
                installation.SetProductRegistryEntry("Patches\\" + installation.Version + "\\" + blockedPatchKey, "Name", ((UnifiedTools_CS.PatchProductInfo.PatchEnum)blockedPatchKey).ToString(), false);
            }
        }   

        /// <summary>
        /// Gets the installation product information for the given installation product
        /// </summary>
        /// <param name="installationEnumString"></param>
        /// <returns></returns>
        public InstallationProductInfo GetInstallation(String installationEnumString)
        {
            // Enum.Parse ignores case here. It throws ArgumentException for a name that matches no
            // value, and it also accepts a numeric string, which maps straight to that enum
            // number.
            return GetInstallation((InstallationEnum)Enum.Parse(typeof(InstallationEnum), installationEnumString, true));
        }

        /// <summary>
        /// Get the installation product based on the installation enumerator
        /// </summary>
        /// <param name="installationEnum"></param>
        /// <returns></returns>
        public InstallationProductInfo GetInstallation(InstallationEnum installationEnum)
        {
            // The dictionary indexer throws KeyNotFoundException for a value that has no entry,
            // rather than returning null.
            return installations[installationEnum];
        }
        
        /// <summary>
        /// Finds the installation, that currently is running.
        /// </summary>
        /// <returns></returns>
        public InstallationProductInfo GetRunningInstallation()
        {
            // CodeBase is the assembly location as a URI string, so dir is the directory part of
            // that URI. Matching below is a plain substring test, so an install path must appear
            // inside this string exactly as stored.
            string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            foreach (var installation in installations)
            {
                // Entries with a null InstallPath are skipped. The first entry whose path occurs
                // in dir wins, so when one install path contains another, the order in which the
                // dictionary is enumerated decides the result.
                if (installation.Value != null && installation.Value.InstallPath != null && dir.Contains(installation.Value.InstallPath))
                {
                    return installation.Value;
                }
            }
            // Null means the running assembly lies under none of the known install paths.
            return null;
        }

        /// <summary>
        /// Static fields initialize in textual order, so the base-path strings above are set before
        /// this constructor runs Initialize. Moving this field above them would make Initialize see
        /// null roots.
        /// </summary>
        protected static InstallationManager instance = new InstallationManager();

        /// <summary>
        /// Keyed by enum value, one entry each. Initialize owns its contents and empties it on
        /// every call.
        /// </summary>
        protected Dictionary<InstallationEnum, InstallationProductInfo> installations = new Dictionary<InstallationEnum, InstallationProductInfo>();
    }

    /// <summary>
    /// An installation product info is a single product, that can be handled by the InstallationManager.
    /// </summary>
    public class InstallationProductInfo
    {
        /// <summary>
        /// Where auto updates are fetched from
        /// </summary>
        public enum AutoUpdateLocationEnum
        {
            /// <summary>
            /// These values are passed to the virtual URL methods below, which the base class
            /// ignores.
            /// </summary>
            Release,
            Beta,
            Dev
        }

        /// <summary>
        /// Singleton for the logging callback
        /// </summary>
        public static Action<string> StaticLogCallback;

        /// <summary>
        /// The productname of the installation. This should match up the installer name.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Is the product installed on the computer.
        /// </summary>
        public bool Installed { get; set; }

        /// <summary>
        /// What is the version number of the current installation.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The path where the product is installed.
        /// </summary>
        public string InstallPath { get; set; }

        /// <summary>
        /// The root for every registry helper below, which prefix it to the key they are given. It
        /// must begin with HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER for the remove and subkey
        /// helpers to touch anything.
        /// </summary>
        public string MainRegistryPath { get; set; }
        public string MainExecutable { get; set; }
        public string Icon { get; set; }

        /// <summary>
        /// Is the product a subinstaller of another product?
        /// </summary>
        public List<InstallationManager.InstallationEnum> SubInstallers { get; set; }

        /// <summary>
        /// Create a new installation product with an empty version.
        /// </summary>
        public InstallationProductInfo()
        {
            Version = "";
        }

        /// <summary>
        /// Initialize auto update for this product
        /// </summary>
        /// <returns></returns>
        public virtual bool InitializeAutoUpdate()
        {
            // The base class supports no auto update and reports false. Subclasses override this
            // method to enable it.
            return false;
        }

        /// <summary>
        /// Gets an update for the product as a zip file (or installer - this is the installer class!)
        /// </summary>
        /// <param name="fullUpdate"></param>
        /// <param name="location"></param>
        /// <param name="customBetaLocation"></param>
        /// <returns></returns>
        public virtual string GetUpdateDownloadURL(bool fullUpdate, AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            // Null from the base means there is no download location. The location and
            // customBetaLocation parameters are only used by overrides.
            return null;
        }

        /// <summary>
        /// Gets version for an update for the product as xml file for patch files
        /// </summary>
        /// <param name="fullUpdate"></param>
        /// <param name="location"></param>
        /// <param name="customBetaLocation"></param>
        /// <returns></returns>
        public virtual string GetUpdateVersionURL(bool fullUpdate, AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            // Like the download URL, the base returns null so callers can tell that no version
            // document exists.
            return null;
        }

        /// <summary>
        /// Returns the relevant information URL
        /// </summary>
        /// <param name="location"></param>
        /// <param name="customBetaLocation"></param>
        /// <returns></returns>
        public virtual string GetUpdateInformationURL(AutoUpdateLocationEnum location, string customBetaLocation = null)
        {
            // Null here means the product publishes no information page through this class.
            return null;
        }

        /// <summary>
        /// Install an downloaded file - this is the EXE INSTALLER CLASS NOT the LLEAPCD - because DotNetChainInstaller asks for admin access.
        /// </summary>
        /// <param name="targetFile">The target file</param>
        /// <param name="success">Was the install successful</param>
        /// <param name="error">Error message</param>
        /// <returns></returns>
        public virtual bool InstallDownloadedFile(string targetFile, out bool success, out string error)
        {
            // The return value and the out flags are separate. This base method reports success =
            // true with no error, yet returns false.
            success = true;
            error = null;
            return false;
        }

        public virtual bool IsDownloadSeparate()
        {
            // By default the download is treated as separate from the install step.
            return true;
        }

        #region Registry related methods

        /// <summary>
        /// The key material starts from the machine's host name, so a string encrypted here
        /// decrypts correctly only where the host name is the same. Renaming the machine makes
        /// earlier ciphertext unreadable.
        /// </summary>
        protected static readonly string PasswordHash = System.Net.Dns.GetHostName(); // The machine name is the hash...
        protected static readonly string SaltKey = "SALT_PLACEHOLDER"; // The salt key - affects encryption and decryption
        /// <summary>
        /// The IV string is turned into ASCII bytes and must give exactly 16 of them, which is the
        /// default Rijndael block size of 128 bits.
        /// </summary>
        protected static readonly string VIKey = "IV_PLACEHOLDER16"; // The initialization vector...

        public void RemoveProductRegistryKey(String key)
        {
            // The key is relative to MainRegistryPath. Example: "Patches\x\3" becomes
            // MainRegistryPath + "\Patches\x\3".
            key = MainRegistryPath + "\\" + key;

            if (key.Contains("HKEY_LOCAL_MACHINE\\"))
            {
                // The machine key is deleted first, and DeleteSubKey throws if it is missing. The
                // same relative path is then deleted under the current user with
                // throwOnMissingSubKey false, which clears any per-user copy
                // SetProductRegistryEntry may have written.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(key.Substring("HKEY_LOCAL_MACHINE\\".Length));
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(key.Substring("HKEY_LOCAL_MACHINE\\".Length), false);
            }
            if (key.Contains("HKEY_CURRENT_USER\\"))
            {
                // Only reached for a path already rooted at the current user. This deletion throws
                // if the key is missing.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(key.Substring("HKEY_CURRENT_USER\\".Length));
            }
        }

        public void RemoveProductRegistryEntry(String key, String value)
        {
            // Removes one value, and only in the machine hive. A missing key is skipped, and
            // DeleteValue with false ignores a missing value.
            key = MainRegistryPath + "\\" + key;

            if (key.Contains("HKEY_LOCAL_MACHINE\\"))
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key.Substring("HKEY_LOCAL_MACHINE\\".Length), true);
                if (regKey != null)
                {
                    regKey.DeleteValue(value, false);
                    regKey.Close();
                }
            }
        }

        public void SetProductRegistryEntry(String key, String value, String content)
        {
            // Defaults to writing under the machine root, not under the current user.
            SetProductRegistryEntry(key, value, content, false);
        }

        public void SetProductRegistryEntry(String key, String value, String content, bool currentUserOnly)
        {
            key = MainRegistryPath + "\\" + key;

            // With currentUserOnly the same relative path is written under HKEY_CURRENT_USER.
            // GetRegistryValue later prefers that copy over the machine value.
            if (currentUserOnly && key.Contains("HKEY_LOCAL_MACHINE"))
            {
                key = key.Replace("HKEY_LOCAL_MACHINE", "HKEY_CURRENT_USER");
            }
            // Registry.SetValue creates missing keys along the path and stores the content as a
            // string value. Writing under the machine root needs write access to that hive.
            Microsoft.Win32.Registry.SetValue(key, value, content);
        }

        public String GetProductRegistryEntry(String value)
        {
            // Reads a value directly on MainRegistryPath. Per-user overrides apply through
            // GetRegistryValue.
            return GetRegistryValue(MainRegistryPath, value);
        }

        public String GetProductRegistryEntry(String key, String value)
        {
            // Reads a value on a subkey of MainRegistryPath, with the same per-user override
            // rules.
            return GetRegistryValue(MainRegistryPath + "\\" + key, value);
        }

        public String[] GetProductRegistrySubKeys(String key)
        {
            // Lists the names of subkeys under MainRegistryPath\key. GetPatches uses this to find
            // patch numbers.
            return GetRegistrySubKeys(MainRegistryPath, key);
        }

        public String[] GetProductRegistrySubKeys()
        {
            // A null second argument lists the subkeys of MainRegistryPath itself.
            return GetRegistrySubKeys(MainRegistryPath, null);
        }

        protected String[] GetRegistrySubKeys(String key, String value)
        {
            // A null root yields an empty array, so callers can loop over the result without a
            // null check.
            if (key == null) { return new String[0]; }
            try
            {
                if (value != null)
                {
                    key = key + "\\" + value;
                }

                // The substring skips the root name plus its backslash, because
                // RegistryKey.OpenSubKey expects a path relative to the hive.
                if (key.StartsWith("HKEY_LOCAL_MACHINE"))
                {
                    Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key.Substring("HKEY_LOCAL_MACHINE\\".Length));
                    if (regKey != null)
                    {
                        return regKey.GetSubKeyNames();
                    }
                }
                // Checked after the machine branch. A path that starts with neither root falls
                // through to the empty result below.
                if (key.StartsWith("HKEY_CURRENT_USER"))
                {
                    Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key.Substring("HKEY_CURRENT_USER\\".Length));
                    if (regKey != null)
                    {
                        return regKey.GetSubKeyNames();
                    }
                }
                return new string[0];
            }
            catch
            {
                // Any failure, such as denied access, returns an empty array, never an exception.
                return new string[0];
            }
        }

        protected String GetRegistryValue(String key, String value)
        {
            // A null key gives "" while a missing value gives null, so callers that test for null
            // treat these two cases differently.
            if (key == null) { return ""; }            
            String val = null;
            if (key != null)
            {
                if (key.Contains("HKEY_LOCAL_MACHINE"))
                {
                    // For a machine key, the same path under HKEY_CURRENT_USER is read first, so a
                    // per-user value overrides the machine value. A value that is not a string
                    // becomes null through `as string` and counts as absent.
                    val = Microsoft.Win32.Registry.GetValue(key.Replace("HKEY_LOCAL_MACHINE", "HKEY_CURRENT_USER"), value, null) as string;
                }
            }
            if (val != null)
            {
                // A user-specific value exists, so the machine value is removed
                try{
                    // Only when the path is in the vendor branch under the machine root and both
                    // copies exist is the machine value deleted, so the per-user value stays in
                    // force for later reads. Any error, including OpenSubKey returning null when
                    // write access is denied, is swallowed, and the read still returns the user
                    // value.
                    if (key.Contains("Zalrevel Medical") && key.StartsWith("HKEY_LOCAL_MACHINE") && Microsoft.Win32.Registry.GetValue(key, value, null) != null)
                    {
                        try
                        {
                            string newKey = key.Replace("HKEY_LOCAL_MACHINE\\", "");
                            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(newKey, true).DeleteValue(value);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception){}
            }
            if (val == null)
            {
                // With no per-user value, the key is read as given. A missing value, or one stored
                // in a non-string format, returns null.
                val = Microsoft.Win32.Registry.GetValue(key, value, null) as string;
            }
            return val;
        }
        
        #endregion

        #region Encryption and decryption methods

        /// <summary>
        /// UTF-8 text is encrypted with a 32-byte key from Rfc2898DeriveBytes, in CBC mode with the
        /// default 16-byte block and zero padding, and then Base64-encoded. Example: a 5-byte input
        /// pads to 16 bytes and gives 24 Base64 characters. A 16-byte input gets no extra block.
        /// </summary>
        public static String Encrypt(String plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));

            byte[] cipherTextBytes;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    // The buffer is copied after FlushFinalBlock, so the last padded block is
                    // included.
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }
            return Convert.ToBase64String(cipherTextBytes);
        }

        /// <summary>
        /// Uses the same key and IV as Encrypt, but with PaddingMode.None, so the zero pad bytes
        /// come through as data. The Base64 input must decode to a multiple of 16 bytes.
        /// </summary>
        public static String Decrypt(String encryptedText)
        {
            var cipherTextBytes = Convert.FromBase64String(encryptedText);
            var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

            var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // The plaintext can be no longer than the ciphertext, so a buffer of the ciphertext's
            // length is enough. Only decryptedByteCount bytes of it are decoded.
            var plainTextBytes = new byte[cipherTextBytes.Length];

            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            // Trailing '\0' characters are stripped to remove the zero padding. A plaintext that
            // itself ended in '\0' characters loses them too.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
        }

        #endregion
    }

} // End namespace UnifiedTools
