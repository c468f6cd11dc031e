/*
 * Builds paths for saved router configuration files and writes and reads their bytes. A name is
 * the router short name, "-", the mode, "Mode", then a local timestamp and ".dat". The file goes
 * in a folder for each router under the user's application data folder, which is created on
 * demand. SaveConfig and GetCurrentConfig log failures and return false.
 */
using System;
using System.IO;

namespace JaltaVik
{
    static class RouterSettings
    {
        const string FileFormat = "-{0:yyyyMMdd-HHmmss}.dat";
        public static string NewRouterSettingsFileName(IRouterData routerData)
        {
            string name = routerData.RouterShortName;
            string filename = routerData.RouterShortName + "-" + routerData.RouterMode + "Mode";
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                "Zalrevel Network Configuration" + Path.DirectorySeparatorChar + name;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // The name is used as part of the format string, with DateTime.Now filling the
            // timestamp to the second. Two saves within the same second get the same path.
            return dir + Path.DirectorySeparatorChar + string.Format(filename + FileFormat, DateTime.Now);
        }
        /// <summary>
        /// Saved config data to file
        /// </summary>
        public static bool SaveConfig(byte[] data, string path)
        {
            try
            {
                // FileMode.Create overwrites an existing file at the path.
                using (FileStream file = new FileStream(path, FileMode.Create))
                {
                    file.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unable to save config file");
                return false;
            }
            return true;
        }
        public static bool GetCurrentConfig(IRouter router, out byte[] data)
        {
            // Assigned first so the out parameter has a value; the router call then replaces it.
            data = null;
            if (!router.GetConfiguration(out data))
            {
                Log.Error("Unable to get router configuration");
                return false;
            }
            return true;
        }
    }
}
