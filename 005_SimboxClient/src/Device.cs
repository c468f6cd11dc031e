using System;
using System.Globalization;

namespace Simbox.Client
{
    /// <summary>
    /// The device string sent to the store and written into whitelists:
    /// "&lt;deviceType&gt;_&lt;version&gt;_&lt;hardware id&gt;", e.g. "SimMan3G_2.3_1459ff49290f4f9097734d0c0b33834e".
    /// </summary>
    sealed class Device
    {
        public string deviceType;
        public double version;
        public Guid hardwareId;

        public static string deviceTypeFromString(string productName)
        {
            if (productName == "ALS")
                return "AlsIa";
            return productName;
        }

        public string asString()
        {
            return deviceType + "_" + version.ToString(CultureInfo.InvariantCulture) + "_" + hardwareId.ToString("N");
        }

        /// <summary>
        /// A string that is not a device string raises DeviceIDError.
        /// </summary>
        public void fromString(string s)
        {
            int first = s == null ? -1 : s.IndexOf('_');
            int last = s == null ? -1 : s.LastIndexOf('_');
            if (first <= 0 || last <= first)
                throw new Return.DeviceIDError();
            try
            {
                deviceType = s.Substring(0, first);
                version = Double.Parse(s.Substring(first + 1, last - first - 1), CultureInfo.InvariantCulture);
                hardwareId = new Guid(s.Substring(last + 1));
            }
            catch (FormatException)
            {
                throw new Return.DeviceIDError();
            }
        }
    }
}
