/*
 * Represents one licensed scenario or patient case and reads and writes its scenario file. An
 * entry is filled from a whitelist element by LoadDataFromWhitelist and written back by
 * SaveDataToWhitelist with the same attributes. FindFilesOnDisk then resolves where its files lie,
 * and it must run before LoadRevisionFromHeader, GetScenarioInfo and GetPatientCaseInfo, since
 * they open scenarioFilenameOnDisk. The static methods work on any file path: LoadHeaderDirect
 * decrypts and parses the header entry, and Create writes a new file's header and script.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Simbox.Scenario;

namespace Simbox.Client
{
    /// <summary>
    /// One whitelist entry (a scenario or patient case licensed to this device) and the scenario file
    /// format. In the whitelist each entry is one element:
    /// &lt;scenario guid license_id revision sku group patientcase filename url zipname
    /// material_filename material_url material_zipname expires/&gt; (expires: Unix time, empty = never).
    /// A scenario file is a zip (password Simbox.Util.GetZipPassword()) holding the encrypted header
    /// "simstore.xml.cy8" and the encrypted script ("Scenario.xml.cy8" for .scx, UTF-8, else
    /// "scenario.tcl.cy8", Windows-1252), the script preceded by the 16 bytes of the scenario GUID.
    /// </summary>
    internal sealed class Scenario
    {
        private string productName;

        public string guid = "";
        public string licenseId = "";
        /// <summary>
        /// Revision listed in the whitelist; revisionInHeader is read separately from the header of
        /// the file on disk.
        /// </summary>
        public int revision;
        public int revisionInHeader;
        public string sku = "";
        public string group = "";
        public bool isPatientCase;
        public string scenarioFilename = "";
        public string scenarioUrl = "";
        public string scenarioZipname = "";
        public string materialFilename = "";
        public string materialUrl = "";
        public string materialZipname = "";
        /// <summary>
        /// Null means the entry never expires.
        /// </summary>
        public DateTime? expires;

        /// <summary>
        /// Full paths set by FindFilesOnDisk, '' when the file is absent; an empty scenario path
        /// makes header reads return null.
        /// </summary>
        public string scenarioFilenameOnDisk = "";
        public string materialFilenameOnDisk = "";

        public Scenario(string productName)
        {
            this.productName = productName;
        }

        public void LoadDataFromWhitelist(XmlReader reader)
        {
            // A missing or empty guid is the only thing that rejects the entry. Other missing
            // attributes default to '' or 0, but a non-numeric revision or expires throws
            // FormatException.
            guid = reader.GetAttribute("guid") ?? "";
            if (guid == "")
                throw new Return.CorruptedData();
            licenseId = reader.GetAttribute("license_id") ?? "";
            revision = Convert.ToInt32(reader.GetAttribute("revision") ?? "0");
            sku = reader.GetAttribute("sku") ?? "";
            group = reader.GetAttribute("group") ?? "";
            // Only the exact text 'true' marks a patient case; 'True' or '1' do not.
            isPatientCase = reader.GetAttribute("patientcase") == "true";
            scenarioFilename = reader.GetAttribute("filename") ?? "";
            scenarioUrl = reader.GetAttribute("url") ?? "";
            scenarioZipname = reader.GetAttribute("zipname") ?? "";
            materialFilename = reader.GetAttribute("material_filename") ?? "";
            materialUrl = reader.GetAttribute("material_url") ?? "";
            materialZipname = reader.GetAttribute("material_zipname") ?? "";
            string s = reader.GetAttribute("expires");
            expires = String.IsNullOrEmpty(s) ? (DateTime?)null : Simbox.Util.UnixTimeToDateTime(Convert.ToInt64(s));
        }

        public void SaveDataToWhitelist(XmlWriter writer)
        {
            writer.WriteStartElement("scenario");
            writer.WriteAttributeString("guid", guid);
            writer.WriteAttributeString("license_id", licenseId);
            writer.WriteAttributeString("revision", revision.ToString());
            writer.WriteAttributeString("sku", sku);
            writer.WriteAttributeString("group", group);
            writer.WriteAttributeString("patientcase", isPatientCase ? "true" : "false");
            writer.WriteAttributeString("filename", scenarioFilename);
            writer.WriteAttributeString("url", scenarioUrl);
            writer.WriteAttributeString("zipname", scenarioZipname);
            writer.WriteAttributeString("material_filename", materialFilename);
            writer.WriteAttributeString("material_url", materialUrl);
            writer.WriteAttributeString("material_zipname", materialZipname);
            // A null expiry is written as '', which LoadDataFromWhitelist reads back as null, so
            // the round trip keeps 'never'.
            writer.WriteAttributeString("expires", expires.HasValue ? Simbox.Util.DateTimeToUnixTime(expires.Value).ToString() : "");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Files are stored under "name.guid.ext" (Config.AddGuidToFilename); a missing file leaves "".
        /// </summary>
        public void FindFilesOnDisk(string scenarioFolder, string materialFolder)
        {
            // Cleared first so that a file deleted since the last call no longer shows as present.
            scenarioFilenameOnDisk = "";
            materialFilenameOnDisk = "";
            if (!String.IsNullOrEmpty(scenarioFilename))
            {
                string f = Path.Combine(scenarioFolder, Config.AddGuidToFilename(scenarioFilename, guid));
                if (File.Exists(f))
                    scenarioFilenameOnDisk = f;
            }
            if (!String.IsNullOrEmpty(materialFilename))
            {
                string f = Path.Combine(materialFolder, Config.AddGuidToFilename(materialFilename, guid));
                if (File.Exists(f))
                    materialFilenameOnDisk = f;
            }
        }

        /// <summary>
        /// A file that is missing or unreadable counts as revision 0, so it is offered for update.
        /// </summary>
        public void LoadRevisionFromHeader()
        {
            revisionInHeader = 0;
            ScenarioHeader header = TryLoadHeader();
            if (header != null)
                revisionInHeader = header.revision;
        }

        private ScenarioHeader TryLoadHeader()
        {
            if (String.IsNullOrEmpty(scenarioFilenameOnDisk))
                return null;
            // Any failure to read or decrypt is logged and treated as no header.
            try
            {
                return LoadHeaderDirect(scenarioFilenameOnDisk);
            }
            catch (Exception e)
            {
                Log.WriteException(e, "Reading the header of " + scenarioFilenameOnDisk);
                return null;
            }
        }

        /// <summary>
        /// False whenever expires is null.
        /// </summary>
        public bool HasExpired()
        {
            return expires.HasValue && Util.GetTimestamp() > expires.Value;
        }

        private string ExpireInfo()
        {
            return expires.HasValue ? expires.Value.ToLocalTime().ToShortDateString() : "";
        }

        public ScenarioInfo GetScenarioInfo()
        {
            ScenarioInfo info = new ScenarioInfo();
            // Each call reopens and decrypts the file; an unreadable header leaves practice false.
            ScenarioHeader header = TryLoadHeader();
            info.guid = guid;
            // The name is the whitelist filename without its extension, e.g. 'Sepsis.scx' gives
            // 'Sepsis'.
            info.name = Path.GetFileNameWithoutExtension(scenarioFilename);
            info.practice = header != null && header.practice;
            info.expired = HasExpired();
            info.expireInfo = ExpireInfo();
            info.scenarioFilenameOnDisk = scenarioFilenameOnDisk;
            info.materialFilenameOnDisk = materialFilenameOnDisk;
            return info;
        }

        /// <summary>
        /// Same as GetScenarioInfo but without the material path.
        /// </summary>
        public PatientCaseInfo GetPatientCaseInfo()
        {
            PatientCaseInfo info = new PatientCaseInfo();
            ScenarioHeader header = TryLoadHeader();
            info.guid = guid;
            info.name = Path.GetFileNameWithoutExtension(scenarioFilename);
            info.practice = header != null && header.practice;
            info.expired = HasExpired();
            info.expireInfo = ExpireInfo();
            info.scenarioFilenameOnDisk = scenarioFilenameOnDisk;
            return info;
        }

        public static ScenarioHeader LoadHeaderDirect(string scenarioFilename)
        {
            ScenarioHeader header = new ScenarioHeader();
            using (ZipFile zip = Util.GetZip(scenarioFilename))
            using (Stream stream = Util.FindZipEntry(zip, "simstore.xml.cy8"))
            using (Crypt cry = new Crypt(stream))
            {
                XmlTextReader reader = new XmlTextReader(cry);
                // With no resolver, the XML reader fetches no external DTDs or entities.
                reader.XmlResolver = null;
                header.fromXml(reader);
                // Even after the header parsed, a false result from FlushFinal rejects the file as
                // corrupted.
                if (!cry.FlushFinal())
                    throw new Return.CorruptedData();
            }
            return header;
        }

        /// <summary>
        /// Opens and decrypts the whole header only to return its comment.
        /// </summary>
        public static string LoadCommentDirect(string scenarioFilename)
        {
            return LoadHeaderDirect(scenarioFilename).comment;
        }

        /// <summary>
        /// Writes the header and the script of a new scenario file. The returned zip stream stays open
        /// so the caller can add its other entries; closing it finishes the file.
        /// </summary>
        public static ZipOutputStream Create(string scenarioFilename, string script, ScenarioHeader header)
        {
            // The check ignores case, e.g. 'case.SCX' selects the XML script entry and UTF-8.
            bool scx = Path.GetExtension(scenarioFilename).ToLowerInvariant() == ".scx";
            Encoding encoding = scx ? Encoding.UTF8 : Encoding.GetEncoding(1252);
            // The caller owns zip on success; on failure it is closed here.
            ZipOutputStream zip = Util.CreateZip(scenarioFilename);
            try
            {
                zip.PutNextEntry(new ZipEntry("simstore.xml.cy8"));
                using (Crypt w = new Crypt(zip, Crypt.Direction.Encrypting))
                {
                    // The XmlWriter is disposed before FlushFinal so that its buffered text
                    // reaches w first.
                    using (XmlWriter writer = XmlWriter.Create(w, Simbox.Util.DefaultXmlWriterSettings))
                    {
                        header.toXml(writer);
                    }
                    w.FlushFinal();
                }
                zip.CloseEntry();

                zip.PutNextEntry(new ZipEntry(scx ? "Scenario.xml.cy8" : "scenario.tcl.cy8"));
                using (Crypt w = new Crypt(zip, Crypt.Direction.Encrypting))
                {
                    // Guid.ToByteArray always gives 16 bytes, written ahead of the script; they
                    // come from the header, so script and header carry the same GUID.
                    byte[] g = header.guid.ToByteArray();
                    w.Write(g, 0, g.Length);
                    // A null script stores only the GUID.
                    byte[] bytes = encoding.GetBytes(script ?? "");
                    w.Write(bytes, 0, bytes.Length);
                    w.FlushFinal();
                }
                zip.CloseEntry();
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                zip.Close();
                // The cause is only logged; callers see AccessDenied whatever failed.
                throw new Return.AccessDenied();
            }
            return zip;
        }
    }
}
