using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace NetworkConfig
{
    /// <summary>
    /// Event data for a disk (USB stick) that was attached to the system
    /// </summary>
    public class DiskDetectorEventArgs : EventArgs
    {
        private string drivePath;

        public DiskDetectorEventArgs(string aDrivePath)
        {
            drivePath = aDrivePath;
        }

        /// <summary>
        /// the path to the drive ie. G:\
        /// </summary>
        public string DrivePath
        {
            get { return drivePath; }
        }
    }

    /// <summary>
    /// Hosts the config items: runs their start-up check and tells them when a removable disk arrives
    /// </summary>
    public class ConfigManager
    {
        public event DiskDetectorEventHandler DiskArrived;

        private List<IConfigItem> configItems = new List<IConfigItem>();
        private List<string> knownDrives = new List<string>();
        private Thread diskDetectorThread;
        private volatile bool shouldStop;

        public ConfigManager()
        {
            configItems.Add(new UpdateService.LogCollectorManager());
            foreach (IConfigItem item in configItems)
            {
                item.StartUpCheck();
            }

            knownDrives.AddRange(GetRemovableDrives());
            DiskArrived += new DiskDetectorEventHandler(OnDiskArrived);

            diskDetectorThread = new Thread(new ThreadStart(DetectDisks));
            diskDetectorThread.IsBackground = true;
            diskDetectorThread.Start();
        }

        public void Abort()
        {
            shouldStop = true;
        }

        private void OnDiskArrived(object sender, DiskDetectorEventArgs e)
        {
            foreach (IConfigItem item in configItems)
            {
                item.DiskArrived(e.DrivePath);
            }
        }

        private void DetectDisks()
        {
            while (!shouldStop)
            {
                Thread.Sleep(2000);
                List<string> drives = GetRemovableDrives();
                foreach (string drive in drives)
                {
                    if (!knownDrives.Contains(drive) && DiskArrived != null)
                    {
                        DiskArrived(this, new DiskDetectorEventArgs(drive));
                    }
                }
                knownDrives = drives;
            }
        }

        private static List<string> GetRemovableDrives()
        {
            List<string> drives = new List<string>();
            try
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType == DriveType.Removable && drive.IsReady)
                    {
                        drives.Add(drive.RootDirectory.FullName);
                    }
                }
            }
            catch
            {
            }
            return drives;
        }

        /// <summary>
        /// Plays the system "ding" count times, one second apart
        /// </summary>
        /// <param name="count">number of dings</param>
        public static void PlayDings(int count)
        {
            for (int i = 0; i < count; i++)
            {
                try
                {
                    System.Media.SystemSounds.Asterisk.Play();
                }
                catch
                {
                }
                Thread.Sleep(1000);
            }
        }
    }
}
