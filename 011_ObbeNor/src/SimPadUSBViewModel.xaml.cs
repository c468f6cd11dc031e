/*
 * Detects SimPad devices that appear as removable drives labelled SimPad, and locates SimPad
 * upgrade packages either on such a drive or among the installer's bundled and downloaded files.
 * The static helpers are called independently: HasSimPadAttached enumerates drives,
 * SimPadUSBDetection turns each drive it finds into a ManikinInfo entry, and
 * InstallerSimPadVersion picks the highest-versioned package available locally. As a wizard step,
 * the view model only reports the drive and that USB upgrade is disabled, then lets the wizard
 * move on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using Updater;

namespace ObbeNor
{
    //--------------------------------------------------------------------------------------
    internal class SimPadUSBViewModel : WizardStepWithMessage
    {
        /// <summary>
        /// Drive name given by the caller; used only in the message shown when the step starts.
        /// </summary>
        private string drive;

        //--------------------------------------------------------------------------------------
        public override string Title
        {
            get
            {
                return Localization.Translate("Updating SimPad over USB");
            }
        }

        //--------------------------------------------------------------------------------------
        public SimPadUSBViewModel(string drive)
        {
            this.drive = drive;
        }

        //--------------------------------------------------------------------------------------
        private static int RemoveableDriveSimPadUpgradeNumber(SimPadDevice.PlatformType platformType, String drive,
            out String foundPath)
        {
            // Lists only the top level of the drive for files matching the platform's pattern and
            // keeps the file whose regex capture is the largest number; captures of 3 and 7 return
            // 7 with that file's path. Any exception, including Int32.Parse rejecting a
            // non-numeric capture, aborts the whole search with -1 and a null path.
            foundPath = null;
            String searchFor = Constants.SimPadUpgradeFilePattern(platformType);
            String regexString = Constants.SimPadUpgradeRegEx(platformType);
            try
            {
                // Starting at -1 lets any parsed number, including 0, replace it, and -1 doubles
                // as the not-found result.
                int number = -1;

                string[] files = Directory.GetFiles(drive, searchFor);
                if (files == null || files.Length == 0)
                    return number;

                foreach (string file in files)
                {
                    Regex aRegex = new Regex(regexString);
                    Match aMatch = aRegex.Match(file);
                    // Group 0 is the whole match, so a count of 2 means exactly one capture group,
                    // which holds the number.
                    if (aMatch.Groups.Count == 2)
                    {
                        int num = Int32.Parse(aMatch.Groups[1].Value);
                        if (num > number)
                        {
                            number = num;
                            foundPath = file;
                        }
                    }
                }
                if (number == -1)
                    foundPath = null;
                return number;
            }
            catch (Exception error)
            {
                Log.Info(error, "Unable to find simpad upgrade on drive");
                foundPath = null;
                return -1;
            }
        }

        //--------------------------------------------------------------------------------------
        public static bool InstallerSimPadVersion(SimPadDevice.PlatformType platformType, bool isSimPadPlus, out System.Version version, out String upgradeFile)
        {
            // Candidates are the package bundled next to the executable, in the subfolder named by
            // the SimPadPath app setting, plus any matching link box packages in an updates folder
            // under the common application data directory. The highest readable version wins, and
            // because the comparison is strict the bundled file, added first, wins a tie. Returns
            // false when no candidate exists or anything throws.
            version = null;
            upgradeFile = null;
            try
            {
                String executingPath = Constants.ExecutingAssemblyPath;
                String path = Path.Combine(executingPath + Path.DirectorySeparatorChar + Tools.GetAppSetting<string>(ManikinFamilyType.SimPad.ToString() + "Path"));

                String appData = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", "SFNW", "Updates");
                String fileName = path + Path.DirectorySeparatorChar + Constants.SimUpdateUpgradeFileName(platformType);


                version = null;
                upgradeFile = null;

                List<string> allSpuPaths = new List<string>();
                {
                    allSpuPaths.Add(fileName);
                    String searchPattern = "SimPadLinkBox_classic_*";
                    // The downloaded-package pattern follows isSimPadPlus, while the bundled file
                    // name follows platformType.
                    if(isSimPadPlus)
                    {
                        searchPattern = "SimPadLinkBox_plus_*";
                    }
                    // A missing updates folder adds no candidates instead of throwing.
                    String[] dirSPUFiles = Directory.Exists(appData) ? Directory.GetFiles(appData, searchPattern) : new String[0];
                    foreach (String dirSPUFile in dirSPUFiles)
                    {
                        allSpuPaths.Add(dirSPUFile);
                    }
                }

                foreach (String spuPath in allSpuPaths)
                {
                    Version verTemp = null;
                    // Candidates absent from disk, such as a missing bundled file, are skipped.
                    if (File.Exists(spuPath))
                    {
                        verTemp = SimPadViewModel.ExtractSPUVersion(spuPath);
                        if (version == null || verTemp > version)
                        {
                            version = verTemp;
                            upgradeFile = spuPath;
                        }
                    }
                }

                if (version == null || !File.Exists(upgradeFile))
                {
                    Log.Error("Unable to find simpad upgrade file");
                    return false;

                }
                return true;
            }
            catch (Exception error)
            {
                Log.Error(error, "Unable to find simpad upgrade version number");
                return false;
            }

        }

        //--------------------------------------------------------------------------------------
        public static void SimPadUSBDetection(ref List<ManikinInfo> manikinInfoList, SetMessageDelegate SetMessage)
        {
            List<DriveInfo> drives;
            // Adds one SimPadUSB entry per detected drive, keyed by the drive name; with no drive
            // attached the list is left unchanged.
            if (HasSimPadAttached(out drives))
            {
                foreach (DriveInfo drive in drives)
                {
                    SetMessage(MessageEnum.DetailOnly, Localization.Translate("Found SimPad drive at {0}", drive.Name));
                    manikinInfoList.Add(new ManikinInfo(Tools.GetDescription(ManikinFamilyType.SimPadUSB), ManikinFamilyType.SimPadUSB, drive, drive.Name, true));
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public override void Start(CancellationToken token)
        {
            // No upgrade is attempted: the step only reports the drive and marks itself ready so
            // the wizard can advance.
            SetMessage(MessageEnum.Message, Localization.Translate("SimPad drive located at {0}. SimPad upgrade over USB has been disabled.", drive));
            IsReadyForNext = true;
        }
        
        //--------------------------------------------------------------------------------------
        public static bool HasSimPadAttached(out List<DriveInfo> simpadDrives)
        {
            // Created before the try, so callers get an empty list rather than null when nothing
            // is found.
            simpadDrives = new List<DriveInfo>();
            try
            {
                DriveInfo[] dis = DriveInfo.GetDrives();
                foreach (DriveInfo di in dis)
                {
                    if (!di.IsReady)
                        continue;

                    if (di.DriveType != DriveType.Removable)
                        continue;

                    // Exact, case-sensitive comparison with the volume label; removable drives
                    // labelled otherwise are ignored.
                    if (di.VolumeLabel != "SimPad")
                        continue;

                    simpadDrives.Add(di);

                }
            }
            catch (System.Exception)
            {
            }
            // Any enumeration error is swallowed, and drives added before it are still returned.
            return simpadDrives.Count > 0;

        }   


    }//close class
}
