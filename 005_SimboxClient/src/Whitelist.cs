/*
 * Holds one whitelist: the device id, a server timestamp and the scenarios and patient cases the
 * device may use. It reads and writes that data as XML passed through Crypt, from a server
 * download or the local whitelist file, and builds the encrypted acknowledgement sent back. A
 * separate hidden file keeps only the last committed timestamp, and the two Validate methods
 * compare against it and the clock. The remaining methods sort scenarios by whether their files
 * are on disk and whether their revision is newer than the one in the file header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Simbox.Client
{
    internal sealed class Whitelist
    {
        /// <summary>
        /// Passed to Config.Get and to each Scenario created on load; Sync uses the default null.
        /// </summary>
        private string productName;
        public Whitelist(string _productName = null)
        {
            scenarios = new List<Scenario>();
            productName = _productName;
        }

        private Config GetConfig()
        {
            return Config.Get(productName);
        }

        /// <summary>
        /// Fills an existing task as an encrypted XML PUT to the acknowledgement URL, listing the
        /// device id and one license_id per scenario. The writer is closed before FlushFinal, so
        /// all XML text has reached Crypt first.
        /// </summary>
        public void MakeAcknowledgement(ref FileDownloaderQueue.DownloadTaskQueue t)
        {
            t.task.url = Config.AckUrl;
            t.taskName = "Acknowledgement";
            t.task.httpMethod = "PUT";
            t.task.sendContentType = "text/xml";
            t.task.sendStream = new MemoryStream();
            
            using (Crypt w = new Crypt(t.task.sendStream, Crypt.Direction.Encrypting))
            {
                using (XmlWriter writer = XmlWriter.Create(w, Simbox.Util.DefaultXmlWriterSettings))
                {
                    writer.WriteStartElement("acknowledgement");
                    writer.WriteAttributeString("version", "1");
                    writer.WriteStartElement("device");
                    writer.WriteAttributeString("id", this.deviceId);
                    writer.WriteEndElement();
                    foreach (Scenario s in scenarios)
                    {
                        writer.WriteStartElement("scenario");
                        writer.WriteAttributeString("license_id", s.licenseId);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                w.FlushFinal();
            }
        }
            
        public void Save()
        {
            Save(GetConfig().WhitelistFilename());
        }

        /// <summary>
        /// File.Create replaces any existing file. The timestamp is stored as Unix time and each
        /// scenario writes its own element. Any failure, not only a permission error, is reported
        /// as AccessDenied.
        /// </summary>
        public void Save(string file)
        {
            try
            {
                using (Stream stream = File.Create(file))
                {
                    using (Crypt w = new Crypt(stream, Crypt.Direction.Encrypting))
                    {
                        using (XmlWriter writer = XmlWriter.Create(w, Simbox.Util.DefaultXmlWriterSettings))
                        {
                            writer.WriteStartElement("whitelist");
                            writer.WriteAttributeString("timestamp", Simbox.Util.DateTimeToUnixTime(this.timestamp).ToString());
                            writer.WriteStartElement("device");
                            writer.WriteAttributeString("id", this.deviceId);
                            writer.WriteEndElement();
                            writer.WriteStartElement("scenarios");
                            foreach (Scenario s in scenarios)
                            {
                                s.SaveDataToWhitelist(writer);
                            }
                            writer.WriteEndElement();
                            writer.WriteEndElement();
                        }
                        w.FlushFinal();
                    }
                }
            }
            catch
            {
                throw new Return.AccessDenied();
            }
        }

        public void Load()
        {
            Load(GetConfig().WhitelistFilename());
        }

        /// <summary>
        /// Tests only that the configured file exists, not that it can be read or decrypted.
        /// </summary>
        public bool FileExists
        {
            get
            {
                return File.Exists(GetConfig().WhitelistFilename());
            }
        }

        /// <summary>
        /// A missing file throws WhitelistNotFound. CorruptedData and WhitelistNotFound pass
        /// through, and every other exception is turned into FileNotFound.
        /// </summary>
        public void Load(string filename)
        {
            try
            {
                if (!File.Exists(filename))
                {
                    Log.WriteLine("Whitelist file not found: " + filename);
                    throw new Return.WhitelistNotFound();
                }
                 
                using (FileStream fs = File.OpenRead(filename))
                {
                    LoadFromStream(fs);
                }
            }
            catch(Exception e)
            {
                Log.WriteLine("Could not open whitelist file: " + e.Message);
                if (e is Return.CorruptedData || e is Return.WhitelistNotFound)
                {
                    throw;
                }
                else
                {
                    throw new Return.FileNotFound();
                }
            }
            
        }

        /// <summary>
        /// Scans the decrypted XML for whitelist, device and scenario elements at any depth; each
        /// scenario element becomes a new Scenario that reads its own data. Repeated whitelist or
        /// device elements overwrite earlier values.
        /// </summary>
        public void LoadFromStream(Stream stream)
        {
            try
            {
                using (Crypt r = new Crypt(stream, Crypt.Direction.Decrypting))
                {
                    using (XmlTextReader reader = new XmlTextReader(r))
                    {
                        // A null resolver stops the reader from fetching external resources
                        // referenced by the document.
                        reader.XmlResolver = null;
                        // Clearing first means a second load replaces the list instead of
                        // appending to it.
                        scenarios.Clear();
                        bool foundWhitelist = false;
                        bool foundDevice = false;
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if (reader.Name == "whitelist")
                                {
                                    string s = reader.GetAttribute("timestamp");
                                    if (s == null || s == "")
                                    {
                                        throw new Return.CorruptedData();
                                    }
                                    // A non-numeric timestamp throws from Convert.ToInt64 and is
                                    // rethrown unchanged by the catch below.
                                    timestamp = Simbox.Util.UnixTimeToDateTime(Convert.ToInt64(s));
                                    foundWhitelist = true;
                                }
                                else if (reader.Name == "device")
                                {
                                    string id = reader.GetAttribute("id");
                                    if (id == null || id == "")
                                    {
                                        throw new Return.CorruptedData();
                                    }
                                    deviceId = id;
                                    foundDevice = true;
                                }
                                else if (reader.Name == "scenario")
                                {
                                    Scenario scenario = new Scenario(productName);
                                    scenario.LoadDataFromWhitelist(reader);
                                    scenarios.Add(scenario);
                                }
                            }
                        }
                        // A stream without a whitelist element counts as not found, while empty
                        // attributes or a missing device element count as corrupted.
                        if (!foundWhitelist)
                        {
                            throw new Return.WhitelistNotFound();
                        }
                        if (!foundDevice)
                        {
                            throw new Return.CorruptedData();
                        }
                    }
                    // Checked after the XML reader is closed; a false result rejects the data as
                    // corrupted even when the XML parsed.
                    if (!r.FlushFinal())
                    {
                        throw new Return.CorruptedData();
                    }
                }
            }
            catch (Exception e)
            {
                // The not-found case is logged and thrown again; every other exception keeps its
                // type.
                if (e is Return.WhitelistNotFound)
                {
                    Log.WriteLine("Could not find whitelist");
                    throw new Return.WhitelistNotFound();
                }
                else
                {
                    Log.WriteLine("Error processing whitelist");
                    throw;
                }
                
            }
        }
        /// <summary>
        /// Sync.ProcessWhitelist calls this before LoadScenarioHeaderInfo and before any of the
        /// list methods below.
        /// </summary>
        public void FindFilesOnDisk()
        {
            string senarioFolder = GetConfig().SimboxScenarioFolder();
            string materialFolder = GetConfig().SimboxMaterialFolder();
            foreach (Scenario scenario in scenarios)
            {
                scenario.FindFilesOnDisk(senarioFolder, materialFolder);
            }
        }
        public void LoadScenarioHeaderInfo()
        {
            foreach (Scenario scenario in scenarios)
            {
                scenario.LoadRevisionFromHeader();
            }
        }

        /// <summary>
        /// A scenario counts as on disk only when its file was found and, if it names a material
        /// file, that file was found too. Patient cases are left out.
        /// </summary>
        public List<ScenarioInfo> GetListOfScenariosFoundOnDisk()
        {
            List<ScenarioInfo> list = new List<ScenarioInfo>();
            foreach (Scenario scenario in scenarios)
            {
                if (scenario.isPatientCase) continue;
                if (!String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    if ( !String.IsNullOrEmpty(scenario.materialFilename) &&
                         String.IsNullOrEmpty(scenario.materialFilenameOnDisk) )
                    {
                        continue;
                    }
                    list.Add(scenario.GetScenarioInfo());
                }
            }
            return list;
        }

        /// <summary>
        /// Same filter as GetListOfScenariosFoundOnDisk, returning the Scenario objects themselves.
        /// </summary>
        public List<Scenario> GetListOfScenariosFoundOnDiskAsScenarioList()
        {
            List<Scenario> list = new List<Scenario>();
            foreach (Scenario scenario in scenarios)
            {
                if (scenario.isPatientCase) continue;
                if (!String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    if (!String.IsNullOrEmpty(scenario.materialFilename) &&
                         String.IsNullOrEmpty(scenario.materialFilenameOnDisk))
                    {
                        continue;
                    }
                    list.Add(scenario);
                }
            }
            return list;
        }

        /// <summary>
        /// Patient cases need only their scenario file here; material is not checked.
        /// </summary>
        public List<PatientCaseInfo> GetListOfPatientCasesFoundOnDisk()
        {
            List<PatientCaseInfo> list = new List<PatientCaseInfo>();
            foreach (Scenario scenario in scenarios)
            {
                if (!scenario.isPatientCase) continue;
                if (!String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    list.Add(scenario.GetPatientCaseInfo());
                }
            }
            return list;
        }

        public List<Scenario> GetListOfPatientCasesFoundOnDiskAsScenarioList()
        {
            List<Scenario> list = new List<Scenario>();
            foreach (Scenario scenario in scenarios)
            {
                if (!scenario.isPatientCase) continue;
                if (!String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    list.Add(scenario);
                }
            }
            return list;
        }

        /// <summary>
        /// Covers patient cases as well as scenarios: anything whose scenario file is absent, or
        /// whose named material file is absent. Sync downloads this list plus any accepted updates.
        /// </summary>
        public List<Scenario> GetListOfScenariosMissingOnDisk()
        {
            List<Scenario> list = new List<Scenario>();
            foreach (Scenario scenario in scenarios)
            {
                if (String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    list.Add(scenario);
                    continue;
                }
                if ( !String.IsNullOrEmpty(scenario.materialFilename) && 
                     String.IsNullOrEmpty(scenario.materialFilenameOnDisk) ) 
                {
                    list.Add(scenario);
                    continue;
                }
            }
            return list;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the second test reads (material named and
        /// missing) or (revision newer than header). For example, revision 4 with header revision 3
        /// gives true even when all files are present.
        /// </summary>
        public bool AreThereMissingOrOldScenarios()
        {
            bool yes = false;
            foreach (Scenario scenario in scenarios)
            {
                if (String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    yes = true;
                }
                if( !String.IsNullOrEmpty(scenario.materialFilename) && 
                    String.IsNullOrEmpty(scenario.materialFilenameOnDisk) || scenario.revision > scenario.revisionInHeader )
                {
                    yes = true;
                }
            }
            return yes;
        }

        /// <summary>
        /// Only scenarios with every file present are candidates, so missing ones are not offered
        /// twice. For example, revision 5 over header revision 3 is included, while equal revisions
        /// are not.
        /// </summary>
        public List<Scenario> FindScenariosToUpdate()
        {
            List<Scenario> list = new List<Scenario>();
            foreach (Scenario scenario in scenarios)
            {
                if (String.IsNullOrEmpty(scenario.scenarioFilenameOnDisk))
                {
                    continue;
                }
                if (!String.IsNullOrEmpty(scenario.materialFilename) &&
                     String.IsNullOrEmpty(scenario.materialFilenameOnDisk))
                {
                    continue;
                }
                if (scenario.revision > scenario.revisionInHeader)
                {
                    list.Add(scenario);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns the first scenario whose guid matches exactly; no match throws NoLicense.
        /// </summary>
        public Scenario GetScenario(string guid)
        {
            foreach (Scenario scenario in scenarios)
            {
                if (scenario.guid == guid)
                {
                    return scenario;
                }
            }
            throw new Return.NoLicense();
        }

        /// <summary>
        /// Allows at most one hour of difference either way: timestamp 10:00 with now at 11:30
        /// gives 1.5 hours and ClockError.
        /// </summary>
        public void CheckThatLocalClockFitsTimeStamp()
        {
            if (Math.Abs((Util.GetTimestamp() - timestamp).TotalHours) > 1)
            {
                throw new Return.ClockError();
            }
        }

        /// <summary>
        /// Server time of the whitelist, read and written as a Unix time attribute.
        /// </summary>
        public DateTime timestamp;

        /// <summary>
        /// Checked against the configured id by Config.CompareDeviceId in both Validate methods.
        /// </summary>
        public string deviceId;

        /// <summary>
        /// Filled by LoadFromStream in the order the elements appear in the XML.
        /// </summary>
        public List<Scenario> scenarios;

        /// <summary>
        /// Writes only the whitelist timestamp to the hidden file, encrypted like the whitelist;
        /// any failure becomes AccessDenied.
        /// </summary>
        public void SaveHiddenData()
        {
            try
            {
                using (Stream stream = File.Create(GetConfig().SimboxHiddenFile()))
                {
                    using (Crypt w = new Crypt(stream, Crypt.Direction.Encrypting))
                    {
                        using (XmlWriter writer = XmlWriter.Create(w, Simbox.Util.DefaultXmlWriterSettings))
                        {
                            writer.WriteStartElement("simbox_client_hidden_data");
                            writer.WriteAttributeString("timestamp", Simbox.Util.DateTimeToUnixTime(this.timestamp).ToString());
                            writer.WriteEndElement();
                        }
                        w.FlushFinal();
                    }
                }
            }
            catch
            {
                throw new Return.AccessDenied();
            }
        }
        /// <summary>
        /// A missing file, bad XML, an absent element or empty attribute, or a false FlushFinal all
        /// end as ValidationError after logging, because the final catch replaces every exception.
        /// </summary>
        private void LoadHiddenData(out DateTime ts)
        {
            ts = new DateTime(0);
            try
            {
                using (Stream stream = File.OpenRead(GetConfig().SimboxHiddenFile()))
                {
                    using (Crypt r = new Crypt(stream, Crypt.Direction.Decrypting))
                    {
                        XmlTextReader reader = new XmlTextReader(r);
                        reader.XmlResolver = null;
                        bool found = false;
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if (reader.Name == "simbox_client_hidden_data")
                                {
                                    string s = reader.GetAttribute("timestamp");
                                    if (s == null || s == "")
                                    {
                                        throw new Return.ValidationError();
                                    }
                                    ts = Simbox.Util.UnixTimeToDateTime(Convert.ToInt64(s));
                                    found = true;
                                }
                            }
                        }
                        if (!found)
                        {
                            throw new Return.ValidationError();
                        }
                        if (!r.FlushFinal())
                        {
                            throw new Return.ValidationError();
                        }
                    }
                }
            }
            catch
            {
                Log.WriteLine("Could not validate whitelist.");
                throw new Return.ValidationError();
            }
        }
        /// <summary>
        /// Checks a freshly downloaded whitelist. An unreadable hidden file only disables the
        /// rollback test, so a device without one can still accept a whitelist. The checks run in
        /// order: device id, not older than the saved timestamp, not older than 24 hours, and at
        /// most one hour ahead. With now at 12:00, a timestamp of 11:00 the day before gives 25
        /// hours and ExpiredError; 13:30 today gives -1.5 and ClockError.
        /// </summary>
        public void ValidateNewWhitelist()
        {
            DateTime oldTs = new DateTime(0);
            DateTime newTs = Util.GetTimestamp();
            bool ts_ok = true;
            try
            {
                LoadHiddenData(out oldTs);
            }
            catch
            {
                ts_ok = false;
            }
            if (!GetConfig().CompareDeviceId(this.deviceId))
            {
                throw new Return.DeviceIDError();
            }
            if (ts_ok)
            {
                if (this.timestamp < oldTs)
                {
                    throw new Return.ValidationError();
                }
            }
            if ((newTs - this.timestamp).TotalHours > 24)
            {
                throw new Return.ExpiredError();
            }
            if ((newTs - this.timestamp).TotalHours < -1)
            {
                throw new Return.ClockError();
            }
        }
        /// <summary>
        /// Checks the whitelist loaded from disk. The hidden file must be readable, and the
        /// timestamp must equal the saved one exactly, which holds when both were written from this
        /// field in Sync.CommitWhitelist. Only a clock behind the timestamp by more than one hour
        /// fails; there is no 24-hour expiry check here.
        /// </summary>
        public void ValidateExistingWhitelist()
        {
            DateTime newTs = Util.GetTimestamp();
            DateTime oldTs;
            LoadHiddenData(out oldTs);
            if (!GetConfig().CompareDeviceId(this.deviceId))
            {
                throw new Return.DeviceIDError();
            }
            if (this.timestamp != oldTs)
            {
                throw new Return.ValidationError();
            }
            if ((newTs - this.timestamp).TotalHours < -1)
            {
                throw new Return.ClockError();
            }
        }

    }
}
