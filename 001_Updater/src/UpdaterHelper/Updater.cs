/*
 * Holds what the update site offers for a product, compared with the installed version. The caller
 * sets CurrentVersion, updateURL and fullUpdaterURL and then calls Query, which fills the version
 * strings, parsed versions, download sizes and release notes; IsNewer then compares them. Every
 * network failure is absorbed and leaves an empty string, version 0.0 or size 0.
 */
using System;
using System.IO;
using System.Net;

namespace UpdaterHelper
{
    /// <summary>
    /// What the update site offers for one product: the patch update and the full (big) update
    /// </summary>
    public class Updater
    {
        /// <summary>
        /// A default Version is 0.0, which IsNewer never finds greater than CurrentVersion.
        /// </summary>
        public Version CurrentVersion = new Version();

        public string AvailableVersionString = "";
        public Version AvailableVersion = new Version();
        public long AvailableVersionSize = 0;

        public string AvailableFullVersionString = "";
        public Version AvailableFullVersion = new Version();
        public long AvailableFullVersionSize = 0;

        public string customName = "";
        public string updateURL;
        public string fullUpdaterURL;
        public string Info = "";

        /// <summary>
        /// Reads the version files (first line holds the version), the sizes of the downloads and the release notes
        /// </summary>
        public void Query(string versionURL, string fullVersionURL, string infoURL)
        {
            // The size is requested only when a version line was read. It uses updateURL, so that
            // field must be set before Query.
            AvailableVersionString = ReadVersion(versionURL);
            AvailableVersion = ParseVersion(AvailableVersionString);
            if (AvailableVersionString != "")
                AvailableVersionSize = GetSize(updateURL);

            AvailableFullVersionString = ReadVersion(fullVersionURL);
            AvailableFullVersion = ParseVersion(AvailableFullVersionString);
            if (AvailableFullVersionString != "")
                AvailableFullVersionSize = GetSize(fullUpdaterURL);

            // Info keeps its previous text when the notes can't be fetched.
            if (!string.IsNullOrEmpty(infoURL))
            {
                try
                {
                    using (WebClient client = new WebClient())
                        Info = client.DownloadString(infoURL);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Is a newer patch or full update there
        /// </summary>
        public bool IsNewer()
        {
            // E.g. current 2.1 with patch 2.2 and no full version (0.0) is newer; 2.1 against 2.1
            // and 2.0 is not.
            return AvailableVersion > CurrentVersion || AvailableFullVersion > CurrentVersion;
        }

        private static string ReadVersion(string url)
        {
            // A URL starting with '?' is treated like no URL.
            if (string.IsNullOrEmpty(url) || url.StartsWith("?"))
                return "";
            try
            {
                using (WebClient client = new WebClient())
                using (StringReader reader = new StringReader(client.DownloadString(url)))
                {
                    string line = reader.ReadLine();
                    // Only the first line counts, trimmed; an empty reply gives ''.
                    return line == null ? "" : line.Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static Version ParseVersion(string s)
        {
            try
            {
                // Text that doesn't parse, such as 'beta', yields 0.0 instead of throwing.
                if (s != "")
                    return new Version(s);
            }
            catch (Exception)
            {
            }
            return new Version();
        }

        private static long GetSize(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // HEAD fetches only the headers, so the size comes from Content-Length without
                // downloading the file; a missing length (-1) or any failure gives 0.
                request.Method = "HEAD";
                using (WebResponse response = request.GetResponse())
                    return response.ContentLength < 0 ? 0 : response.ContentLength;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
