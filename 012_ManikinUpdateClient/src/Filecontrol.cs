/*
 * Describes one update file for a module (full path, file name, size, version text and build
 * number) and supplies its bytes for upload. One of two readers fills the fields.
 * ReadProductInformation takes them from an installer description. ReadFileInformation scans a
 * folder for names starting with a prefix and keeps the file with the highest version encoded in
 * its name. Until a reader has run, the path and version getters return null and getContent has no
 * file to open.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace ManikinUpdateClient
{
    class Filecontrol
    {
        private string m_Filename;
        private string m_Name;
        private long m_FileSize;
        /// <summary>
        /// Kept as a builder so ReadFileInformation can assemble "major.minor.patch" plus an
        /// optional build suffix. It stays null until a reader runs, and getVersion then returns
        /// null.
        /// </summary>
        private StringBuilder m_VersionText;
        private string m_BuildNr;
       
        public string getFileName
        {
            get
            {
                return m_Filename;
            }
        }
        public string getName
        {
            get
            {
                return m_Name;
            }
        }
        public long getSize
        {
            get
            {
                return m_FileSize;
            }
        }
        public string getVersion
        {
            get
            {
                if (m_VersionText != null)
                    return m_VersionText.ToString();
                else
                    return null;
            }
        }
        public string getBuildNr
        {
            get
            {
                return m_BuildNr;
            }
        }

        public void ReadProductInformation(SOMApplication info)
        {
            m_VersionText = new StringBuilder();
            m_VersionText.Append(info.ProductInfo.Version);
            
            string fullFileName = info.InstallerLocation;
            System.Version productVersion = System.Version.Parse(info.ProductInfo.Version);
            m_BuildNr = productVersion.Build.ToString();

            m_Name = info.ProductInfo.PatchName;
            m_Filename = fullFileName;

            System.IO.FileInfo fileinfo = new FileInfo(fullFileName);
            m_FileSize = fileinfo.Length;
            
        }

        
        /// <summary>
        /// Names are read at fixed character positions, whatever the prefix length. Characters 7-8
        /// are major, 9-10 minor and 11-12 patch. Character 13 is either '.' (no build) or a
        /// separator before a build number that runs up to the last '.'. For example
        /// "ABCDEFG010203_45.hex" gives 1.2.3 with build 45. Files are compared on major first,
        /// then minor, patch and build, and each new leader's path, name and size replace the
        /// stored ones.
        /// </summary>
        public void ReadFileInformation(string FilePrefix, string sourceFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceFolder);
            FileInfo[] finfoList = dir.GetFiles(FilePrefix+"*");

            byte major = 0;
            byte minor = 0;
            byte patch = 0;
            int build = 0;

            foreach (FileInfo finfo in finfoList)
            {
                // Records the version before this file, so the catch block can tell whether this
                // file had already raised it when a later parse failed.
                byte lastMajor = major, lastMinor = minor, lastPatch = patch;
                try
                {
                    // byte.Parse throws on non-digits and Substring throws on names too short for
                    // these positions; both cases go to the catch block.
                    byte currentMajor = byte.Parse(finfo.Name.Substring(7, 2));
                    if (currentMajor > major)
                    {
                        major = currentMajor;
                        minor = byte.Parse(finfo.Name.Substring(9, 2));
                        patch = byte.Parse(finfo.Name.Substring(11, 2));
                        if (finfo.Name[13].Equals('.'))
                        {
                            build = 0;
                        }
                        else
                        {
                            // The build text lies between index 14 and the last '.', so "…_45.hex"
                            // yields "45". A last '.' earlier than index 13 makes Substring throw.
                            int idx = finfo.Name.LastIndexOf('.');
                            build = int.Parse(finfo.Name.Substring(14, idx - 14));
                        }
                        m_Filename = finfo.FullName;
                        m_Name = finfo.Name;
                        m_FileSize = finfo.Length;
                    }
                    else if (currentMajor == major)
                    {
                        // currentMajor is reused here for the minor field, and further down for
                        // the patch field.
                        currentMajor = byte.Parse(finfo.Name.Substring(9, 2));
                        if (currentMajor > minor)
                        {
                            m_Filename = finfo.FullName;
                            m_Name = finfo.Name;
                            m_FileSize = finfo.Length;

                            minor = currentMajor;
                            patch = byte.Parse(finfo.Name.Substring(11, 2));
                            if (finfo.Name[13].Equals('.'))
                            {
                                build = 0;
                            }
                            else
                            {
                                int idx2 = finfo.Name.LastIndexOf('.');
                                build = int.Parse(finfo.Name.Substring(14, idx2 - 14));
                            }
                        }
                        else if (currentMajor == minor)
                        {
                            currentMajor = byte.Parse(finfo.Name.Substring(11, 2));
                            if (currentMajor > patch)
                            {
                                m_Filename = finfo.FullName;
                                m_Name = finfo.Name;
                                m_FileSize = finfo.Length;

                                patch = currentMajor;
                                if (finfo.Name[13].Equals('.'))
                                {
                                    build = 0;
                                }
                                else
                                {
                                    int idx3 = finfo.Name.LastIndexOf('.');
                                    build = int.Parse(finfo.Name.Substring(14, idx3 - 14));
                                }
                            }
                            else if (currentMajor == patch)
                            {
                                int tempBuild = 0;
                                if (finfo.Name[13].Equals('.'))
                                {
                                    build = 0;
                                }
                                else
                                {
                                    int idx = finfo.Name.LastIndexOf('.');
                                    tempBuild = int.Parse(finfo.Name.Substring(14, idx - 14));
                                    // At equal major, minor and patch, a build at least as high as
                                    // the current one takes over. Among equal builds, the file
                                    // that GetFiles lists last is kept.
                                    if (tempBuild >= build)
                                    {
                                        m_Filename = finfo.FullName;
                                        m_Name = finfo.Name;
                                        m_FileSize = finfo.Length;

                                        build = tempBuild;
                                    }
                                }
                                
                            }
                        }
                    }
                }
                catch
                {
                    // A name whose version was taken before its build failed to parse is kept with
                    // build 0; any other unparsable name is only a fallback when nothing was found.
                    if (m_Filename == null || major != lastMajor || minor != lastMinor || patch != lastPatch)
                    {
                        m_Filename = finfo.FullName;
                        m_Name = finfo.Name;
                        m_FileSize = finfo.Length;
                        build = 0;
                    }
                    continue;
                }
                

                
            }
            // If no file parsed, the counters stay 0 and the version reads "0.0.0". The
            // BuildVersion0 suffix is added only for a build above zero.
            m_BuildNr = build.ToString();
            m_VersionText = new StringBuilder(major.ToString());
            m_VersionText.Append(".");
            m_VersionText.Append(minor);
            m_VersionText.Append(".");
            m_VersionText.Append(patch);
            if (build > 0)
            {
                m_VersionText.Append(" ");
                m_VersionText.Append(string.Format(Properties.Resources.BuildVersion0, m_BuildNr));
            }
        }

        /// <summary>
        /// Needs a reader call first, since the path and length come from it; the buffer is sized
        /// from the length recorded then, not measured again.
        /// </summary>
        public byte[] getContent()
        {
            using (FileStream fstr = new FileStream(m_Filename, FileMode.Open, FileAccess.Read))
            {
                byte[] arrData = new byte[m_FileSize];

                fstr.Read(arrData, 0, (int)m_FileSize);

                return arrData;
            }
        }

    }
}
