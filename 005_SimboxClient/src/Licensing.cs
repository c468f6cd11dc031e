/*
 * Works out a machine's licensing hardware id and keeps it in two encrypted XML license files: a
 * primary file and a backup stored under a reversed product name. Each public call reads both
 * files, builds a fresh hardware profile of the current machine, and scores it against the backup
 * with a weighted distance. Depending on that score and on whether the two files agree, the code
 * accepts the stored id, reports an error, or (in repair mode) rewrites one or both files. Outcome
 * text builds up in the shared error and info fields, which callers read after each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Management;

namespace Simbox.Client
{
    /// <summary>
    /// The entry points for the hardware id; every public method below funnels through
    /// readLicenseFiles, and all but createExternalHardwareId also go through retriveId.
    /// </summary>
    sealed class Licensing
    {
        /// <summary>
        /// Collects the failures of the latest call; a non-empty value makes retriveId return a
        /// null id. Only retriveId clears it, so other methods append to what is already there.
        /// </summary>
        public Error error;
        /// <summary>
        /// Collects non-fatal notes such as minor hardware changes, repair actions and XML read
        /// warnings passed in by readLicenseFiles.
        /// </summary>
        public Error info;

        string product;
        public bool debugBuildsAlwaysRepairs = true;

        /// <summary>
        /// The product string names both license file paths and is stored as the product that dist
        /// compares case-insensitively.
        /// </summary>
        public Licensing(string product)
        {
            this.product = product;
        }

        /// <summary>
        /// Does a check-only run, so any mismatch or major change yields null instead of rewriting
        /// the files.
        /// </summary>
        public Guid? getHardwareId()
        {
            Guid? hardwareGuid;
            List<string> externalIds;
            retriveId(out hardwareGuid, out externalIds, false);

            return hardwareGuid;
        }

        public string getLastError()
        {
            return Error.message(error);
        }

        
        /// <summary>
        /// Same check-only path as getHardwareId, but also returns the external ids taken from the
        /// backup file, or null on failure.
        /// </summary>
        public void getHardwareIds(out Guid? hardwareGuid, out List<string> externalIds)
        {
            retriveId(out hardwareGuid, out externalIds, false);
        }

        /// <summary>
        /// Folds the 16 GUID bytes into 16 bits: even-indexed bytes feed the high part and
        /// odd-indexed bytes feed the low part.
        /// </summary>
        public static short convertHardwareId2Short(Guid hardwareId)
        {
            var b = hardwareId.ToByteArray();
            // The sum b[6]+b[8] can reach 510, so part1 (and part2) can be nine bits wide rather
            // than eight.
            var part1 = b[0] ^ b[2] ^ b[4] ^ (b[6] + b[8]) ^ b[10] ^ b[12] ^ b[14];
            var part2 = b[1] ^ b[3] ^ b[5] ^ (b[7] + b[9]) ^ b[11] ^ b[13] ^ b[15];
            // The cast keeps only the low 16 bits, so a ninth bit in part1 shifts out and a ninth
            // bit in part2 overlaps the lowest bit of part1.
            var simboxId = (short)((part1 << 8) | part2);
            return simboxId;
        }

        /// <summary>
        /// Runs the repair path, which can rewrite the primary file or create new files, and
        /// returns true when an id could be produced afterwards.
        /// </summary>
        public bool repairHardwareId()
        {
            Guid? hardwareGuid;
            List<string> externalIds;
            retriveId(out hardwareGuid, out externalIds, true);
            return hardwareGuid != null;
        }

        /// <summary>
        /// Seeds external ids in both files only when both read without error and the backup holds
        /// none yet; otherwise it does nothing and returns false.
        /// </summary>
        public bool createExternalHardwareId(List<string> legacyHardwareIdsInUse)
        {
            string[] licenseFileName;
            Error[] e;
            Hardware[] h;
            readLicenseFiles(out h, out e, out licenseFileName);
            if (Error.ok(e[0]) && Error.ok(e[1]))
            {
                if (h[1].externalHardwareIds == null || h[1].externalHardwareIds.Count == 0)        //nothing is set. Add new now...
                {
                    Error.append(ref info, "Adding external hardware ids");
                    
                    h[1].externalHardwareIds = new List<string>();
                    // The first entry is always the four-hex-digit value derived from the backup's
                    // hardware GUID; legacy ids follow in input order, with duplicates skipped.
                    h[1].externalHardwareIds.Add(convertHardwareId2ExternalId(h[1].id));

                    foreach (var id in legacyHardwareIdsInUse)
                    {
                        if ( ! h[1].externalHardwareIds.Contains(id))
                        {
                            h[1].externalHardwareIds.Add(id);
                        }
                    }
                    // Both Hardware objects now share one list instance, so the two files get
                    // identical external id lists.
                    h[0].externalHardwareIds = h[1].externalHardwareIds;
                    Error.append(ref error, h[0].writeToXml(licenseFileName[0]));
                    Error.append(ref error, h[1].writeToXml(licenseFileName[1]));
                    // Returns true once both writes have been attempted; a write failure shows up
                    // only in the error field.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the backup file (index 1) is compared with live hardware; the primary file (index
        /// 0) is just checked against the backup. The current profile reuses the backup's id and
        /// external ids, so a successful run returns the backup's id unless a major change forces a
        /// new GUID during repair.
        /// </summary>
        void retriveId(out Guid? simStoreId, out List<string> externalIds, bool repair)
        {
            // Clearing here matters because the success test at the end looks only at error, and
            // readLicenseFiles appends its warnings to info.
            error = null; info = null;//reset error values

            string[] licenfeFileName;
            Error[] e;
            Hardware[] h;
            readLicenseFiles(out h, out e, out licenfeFileName);

            var currHardware = new Hardware();
            // If collecting the live profile fails, neither file is touched, even in repair mode.
            var hardwareWarning = currHardware.initFromHardware(product, h[1].id, h[1].externalHardwareIds);
            if (Error.ok(hardwareWarning))
            {
                //compare hardware and license values
                var mismatchedHardware = false;
                var majorChange = false;
                Error errorInfo = null;

                if (Error.ok(e[1]))        //we have valid backup license file
                {
                    Error dWarning = null;
                    // dist returns the weighted sum of changed hardware categories, or 1000 when
                    // the product or id differs.
                    var dist = h[1].dist(currHardware, ref dWarning);
                    // Threshold for the distance: a score at or above it counts as a major change.
                    // It stays at 7 unless the machine reports a usable UUID.
                    var disableMajorChangeCheck = 7;

                    string theUUID = null;
                    try
                    {
                        theUUID = HardwareValues.getUuid();
                    }
                    catch (Exception) //use default
                    {
                    }

                    // A UUID that is present, non-empty and not equal to either of the two fixed
                    // strings raises the threshold to 100. Then only a changed UUID (weight 100)
                    // or a product/id mismatch (1000) counts as major.
                    if ((theUUID!=null) && (theUUID!="")&&(theUUID!= "00000000-00000-00000-00000000") && (!theUUID.Equals("ffffffff-fffff-fffff-ffffffff", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        disableMajorChangeCheck = 100;
                    }

                    // Example with threshold 7: a fully changed MAC address (5) plus a partly
                    // changed video card (1) gives 6, which is minor. A fully changed system drive
                    // alone gives 7, which is major.
                    if (dist < disableMajorChangeCheck)  //not too bad
                    {
                        if (dist > 0)
                        {
                            Error.append(ref info, "Minor Hardware change. Hardware distance=" + dist);
                            Error.append(ref info, dWarning);
                        }

                        //check if license files are same... if not Repair
                        if (Error.ok(e[0]))         //file1 is ok. Let's check if they match
                        {
                            Error dWarning2 = null;
                            // The distance itself is ignored; any difference message at all,
                            // including a product or id mismatch, marks the two files as out of
                            // sync.
                            h[0].dist(h[1], ref dWarning2);
                            if (dWarning2 != null)
                            {
                                Error.append(ref errorInfo, "Files does not contain the same hardware");
                                mismatchedHardware = true;
                            }
                        }
                        else
                        {
                            Error.append(ref errorInfo, "Failed reading " + licenfeFileName[0]);
                            Error.append(ref errorInfo, e[0]);
                            mismatchedHardware = true;
                        }
                    }
                    else
                    {
                        Error.append(ref errorInfo, "Major Hardware change. Hardware distance=" + dist);
                        Error.append(ref errorInfo, dWarning);
                        majorChange = true;
                    }

                }
                else
                {
                    Error.append(ref errorInfo, "Failed reading backup");
                    Error.append(ref errorInfo, e[1]);
                    majorChange = true;
                }

                // In repair mode the diagnosis goes to info, so success depends only on whether
                // the rewrites succeed. In check mode the diagnosis becomes an error, and the
                // result is null.
                if (repair)
                {
                    Error.append(ref info, errorInfo);
                    if (majorChange)
                    {
                        // A major change, or an unreadable backup, starts over with a fresh GUID
                        // and no external ids. Both files are written from the live profile.
                        currHardware.id = Guid.NewGuid();
                        currHardware.externalHardwareIds = new List<string>();
                        Error.append(ref info, "Trying to recreate both files, with new id: " + currHardware.id.ToString());
                        Error.append(ref error, currHardware.writeToXml(licenfeFileName[0]));
                        Error.append(ref error, currHardware.writeToXml(licenfeFileName[1]));
                    }
                    else if (mismatchedHardware)
                    {
                        Error.append(ref info, "Repairing: \"" + licenfeFileName[0] + "\" with backup");
                        // The primary file is overwritten with the backup's stored content, not
                        // with the live profile, so minor hardware drift stays recorded as it was.
                        Error.append(ref error, h[1].writeToXml(licenfeFileName[0])); ;
                    }
                }
                else
                {
                    Error.append(ref error, errorInfo);
                }
            }
            else
            {
                Error.append(ref error, "Failed retrieving hardware info");
                Error.append(ref error, hardwareWarning);
            }
            // A minor change with matching files leaves error empty, so a check-only run still
            // succeeds and returns the backup's id.
            if (Error.ok(error))
            {
                simStoreId = currHardware.id;               
                externalIds = currHardware.externalHardwareIds;
            }
            else
            {
                simStoreId = null;
                externalIds = null;
            }
        }

        /// <summary>
        /// Always fills both slots of each output array, even when reading fails. Each Hardware
        /// then holds whatever initFromXml managed to load, and its error sits in e.
        /// </summary>
        void readLicenseFiles(out Hardware[] h, out Error[] e, out string[] licenseFileName)
        {
            //read license files
            string licPath =
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            licenseFileName = new string[2];
            e = new Error[2];
            h = new Hardware[2];


            for (var i = 0; i != 2; ++i)
            {
                // Example: for product "Abc", the backup lives under a different top folder at Abc
                // reversed, "cbA\cbA.dis", while the primary is "Abc\Abc.sid".
                var p = i == 0 ? product : reverseString(product);
                licenseFileName[i] = 
                    Path.Combine(licPath, 
                    Path.Combine( Path.Combine(i == 0 ? "Zalrevel Medical" : "Install Tech", p ),p)) +
                    (i==0?".sid":".dis");
                h[i] = new Hardware();
                // Warnings such as unknown profile types go into the shared info field, while
                // fatal read problems come back in e.
                e[i] = h[i].initFromXml(licenseFileName[i], ref info);
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty input; otherwise the characters come back in
        /// reverse order, e.g. "Abc" becomes "cbA".
        /// </summary>
        static string reverseString(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            char[] arr = s.ToCharArray();
            Array.Reverse(arr);
            return new string(arr);
        }
        
        /// <summary>
        /// Hashes the ASCII text of the GUID's default string form with MD5 and keeps the first two
        /// hash bytes as four uppercase hex digits.
        /// </summary>
        static string convertHardwareId2ExternalId(Guid hardwareId)
        {
            //input: 1459FF49-290F-4F90-9773-4D0C0B33834E
            //output (sample): ABCD
            var bytes = Encoding.ASCII.GetBytes(hardwareId.ToString());
            var md5 = MD5.Create();
            var hashBytes = md5.ComputeHash(bytes);  //produces 16 bytes
            if (hashBytes.Length == 0)
            {
                return "0000";
            }
            if (hashBytes.Length == 1)
            {
                return "00" + hashBytes[0].ToString("X2");
            }
           
            return hashBytes[0].ToString("X2") + hashBytes[1].ToString("X2");
            
        }

        /// <summary>
        /// A hardware profile: product, id, external ids and one sorted string list per hardware
        /// category. It loads from the live machine or from an encrypted license file, saves back
        /// to a file, and compares itself with another profile.
        /// </summary>
        sealed class Hardware
        {
            enum ProtocolVersion
            {
                ProtocolVersionUndefined = 0,
                ProtocolVersion1 = 1
            }

            enum HardwareType
            {
                Cpu = 0,
                Memory,
                MacAddress,
                SystemDrive,
                CdRom,
                VideoCard,
                Scsi,
                Ide,
                Motherboard,
                Uuid,
                Count
            }

            delegate string[] MakeProfileDelegate();

            /// <summary>
            /// Written to and read from the license file's id attribute; dist treats any difference
            /// as distance 1000.
            /// </summary>
            public Guid id;
            string product;

            const ProtocolVersion protocolVersion = ProtocolVersion.ProtocolVersion1;
            ProtocolVersion currentProtocolVersion;

            /// <summary>
            /// Null means the file had no external id element. writeToXml then omits that element
            /// entirely.
            /// </summary>
            public List<string> externalHardwareIds;

            /// <summary>
            /// One array per HardwareType index; after either init method runs, every slot is
            /// non-null and sorted with hardwareCompare.
            /// </summary>
            string[][] profiles = new string[(int)HardwareType.Count][];

            /// <summary>
            /// Static, so it is shared by every Hardware instance; a change to an entry's active
            /// flag affects all later comparisons in the process.
            /// </summary>
            static Dictionary<HardwareType, Weight> weights;

            /// <summary>
            /// One comparer is used for sorting the profiles and for the merge walk in compare;
            /// both must agree on order for compare to work.
            /// </summary>
            static StringComparer hardwareCompare = StringComparer.CurrentCultureIgnoreCase;

            /// <summary>
            /// Each Weight holds the full-change cost first and the partial-change cost second.
            /// Together the active full-change costs add up to 122.
            /// </summary>
            static Hardware()
            {
                weights = new Dictionary<HardwareType, Weight>();

                weights[HardwareType.Cpu] = new Weight(1, 0);
                weights[HardwareType.Memory] = new Weight(1, 0);
                weights[HardwareType.MacAddress] = new Weight(5, 2);
                weights[HardwareType.SystemDrive] = new Weight(7, 1);
                weights[HardwareType.CdRom] = new Weight(1, 0);
                weights[HardwareType.VideoCard] = new Weight(2, 1);
                weights[HardwareType.Scsi] = new Weight(1, 1);
                weights[HardwareType.Ide] = new Weight(1, 0);
                weights[HardwareType.Motherboard] = new Weight(3, 2);
                weights[HardwareType.Uuid] = new Weight(100, 0);
            }

            enum CompareType
            {
                Same = 0,
                Partial,
                Different
            }

            /// <summary>
            /// Sums weights over the categories that changed, skipping inactive ones, and appends
            /// one message per changed category to diff. Callers use that message list, as well as
            /// the number, to detect differences.
            /// </summary>
            public int dist(Hardware h2, ref Error diff)
            {
                if (hardwareCompare.Compare(product, h2.product) == 0)
                {
                    if (id ==  h2.id)
                    {
                        int dist = 0;
                        for (int t = 0; t != (int)HardwareType.Count; ++t)
                        {
                            CompareType cmp = compare(h2.profiles[t], profiles[t]);
                            HardwareType hardwareType = (HardwareType)t;

                            Weight weight = weights[hardwareType];

                            if (weight != null && weight.active)
                            {                                
                                if (cmp == CompareType.Partial)
                                {
                                    Error.append(ref diff, "The hardware for " + ((HardwareType)t).ToString() + " have changed partialy");
                                    dist += weight.partial;
                                }
                                else if (cmp == CompareType.Different)
                                {
                                    Error.append(ref diff, "The hardware for " + ((HardwareType)t).ToString() + " have changed");
                                    dist += weight.diff;
                                }
                            }
                        }
                        return dist;
                    }
                    else
                    {
                        Error.append(ref diff, "id is different");
                        // 1000 is above either threshold used by retriveId, so a different id or
                        // product always counts as a major change.
                        return 1000;
                    }
                }
                else
                {
                    Error.append(ref diff, "product is different");
                    return 1000;
                }
            }

            /// <summary>
            /// Costs for one hardware category; active starts true and is only switched off for
            /// SystemDrive when an old protocol version is read.
            /// </summary>
            private class Weight
            {
                public int diff;
                public int partial;
                public bool active;

                public Weight(int diff, int partial)
                {
                    this.diff = diff;
                    this.partial = partial;
                    active = true;
                }
            }

            
            /// <summary>
            /// Merge-walks two arrays that are both sorted with hardwareCompare. Same means equal
            /// length with every element matching; Partial means at least one match plus some
            /// difference; Different means no element matched, or exactly one array is null.
            /// </summary>
            static CompareType compare(string[] v1, string[] v2)
            {
                if (v1 == null || v2 == null)
                {
                    if (v1 == null && v2 == null)
                    {
                        return CompareType.Same;
                    }
                    else
                    {
                        return CompareType.Different;
                    }
                }

                // A length difference already counts as a difference, so equal contents of unequal
                // length can only come out as Partial or Different.
                bool firstDiff = v1.Length != v2.Length;
                bool changed = false;
                int i1 = 0, i2 = 0;
                

                // The walk stops early once both a match and a difference are known, since the
                // result can then only be Partial.
                while (i1 != v1.Length && i2 != v2.Length && !(firstDiff && changed))
                {
                    var cmp = hardwareCompare.Compare(v1[i1], v2[i2]);
                    if (cmp == 0)
                    {
                        ++i1;
                        ++i2;
                        changed = true;       //found some similar
                    }
                    else
                    {
                        firstDiff = true;
                        if (cmp < 0)
                        {
                            ++i1;
                        }
                        else
                        {
                            ++i2;
                        }
                    }
                }

                // Example: {"a","b"} vs {"a","c"} matches "a" and then differs, giving Partial.
                // {"x"} vs {"y"} gives Different. Two empty arrays give Same, while an empty array
                // against {"a"} gives Different.
                if (!firstDiff)
                {
                    return CompareType.Same;
                }
                else if (changed)
                {
                    return CompareType.Partial;
                }
                else
                {
                    return CompareType.Different;
                }
            }

            /// <summary>
            /// Returns the same array when it has no nulls, a compacted copy when it has some, and
            /// an empty array for null input.
            /// </summary>
            static string[] removeNulls(string[] list)
            {
                if (list == null)
                {
                    return new string[0];
                }

                //count nulls
                int nbrNulls = 0;
                foreach (var v in list)
                {
                    if (v == null)
                    {
                        ++nbrNulls;
                    }
                }

                if (nbrNulls == 0)  //do nothing
                {
                    return list;
                }

                int nl = 0;
                var l = new string[list.Length - nbrNulls];
                foreach (var v in list)
                {
                    if (v != null)
                    {
                        l[nl++] = v;
                    }
                }
                
                return l;
            }

            /// <summary>
            /// A probe that throws leaves the slot unchanged and records the failure. The caller
            /// later turns a null slot into an empty array.
            /// </summary>
            void initProfile(ref Error error, HardwareType type, MakeProfileDelegate makeProfile)
            {
                var int_type = (int)type;
                try
                {
                    profiles[int_type] = removeNulls(makeProfile());
                }
                catch (Exception e)
                {
                    Error.append(ref error, "Failed reading default hardware profile for: " + type);
                    Error.append(ref error, e);
                }
            }

            /// <summary>
            /// Takes the product, id and external ids from the caller and collects live values for
            /// every category. It returns the accumulated probe failures; an empty result means all
            /// probes succeeded.
            /// </summary>
            public Error initFromHardware(string product, Guid id, List<string> externalHardwareIds)
            {
                Error error = null;
                this.product = product;
                this.id = id;
                this.externalHardwareIds = externalHardwareIds;

                initProfile(ref error, HardwareType.Cpu, delegate()
                {
                    return new string[] { HardwareValues.getCpuId() };
                });
                initProfile(ref error, HardwareType.Memory, delegate()
                {
                    return new string[] { HardwareValues.getMemory() };
                });
                initProfile(ref error, HardwareType.MacAddress, delegate()
                {
                    return HardwareValues.getMacAddress();
                });
                initProfile(ref error, HardwareType.SystemDrive, delegate()
                {
                    return new string[] { HardwareValues.getSystemDrive() };
                });
                initProfile(ref error, HardwareType.VideoCard, delegate()
                {
                    return HardwareValues.getHardwareId("{4D36E968-E325-11CE-BFC1-08002BE10318}", "03", new string[0]);
                });
                initProfile(ref error, HardwareType.CdRom, delegate()
                {
                    return HardwareValues.getHardwareId("{4D36E965-E325-11CE-BFC1-08002BE10318}", null, new string[0]);
                });
                initProfile(ref error, HardwareType.Scsi, delegate()
                {
                    return HardwareValues.getHardwareId("{4D36E97B-E325-11CE-BFC1-08002BE10318}", "01", new string[] { "00", "01", "04" });
                });
                initProfile(ref error, HardwareType.Ide, delegate()
                {
                    return HardwareValues.getHardwareId("{4D36E96A-E325-11CE-BFC1-08002BE10318}", "01", new string[] { "01" });
                });
                initProfile(ref error, HardwareType.Motherboard, delegate()
                {
                    return HardwareValues.getMotherboardIds();
                });
                initProfile(ref error, HardwareType.Uuid, delegate()
                {
                    return new string[] { HardwareValues.getUuid() };
                });

                //sort all lists
                for(int i=0;i!=(int)HardwareType.Count;++i)
                {
                    if(profiles[i]==null)
                    {
                        profiles[i] = new string[0];
                    }
                    else
                    {
                        // Sorting is required because compare assumes both sides are ordered by
                        // hardwareCompare.
                        Array.Sort(profiles[i], hardwareCompare);
                    }
                }
                return error;
            }

            /// <summary>
            /// Fatal problems come back as the return value: an unreadable file, a failed checksum,
            /// a bad id or a missing product. Unknown profile types and missing categories go into
            /// warning. externalHardwareIds is not reset here, so it keeps its previous value when
            /// the file has no external id element.
            /// </summary>
            public Error initFromXml(string fileName, ref Error warning)
            {
                Error error = null;
                product = null;
                id = new Guid();
                // Resetting the profiles means that categories absent from the file are detected
                // below.
                profiles = new string[(int)HardwareType.Count][];

                try
                {
                    using (var fs = File.OpenRead(fileName))
                    {
                        using (var cs = new Crypt(fs, Crypt.Direction.Decrypting))
                        {
                            using (var r = new XmlTextReader(cs))
                            {
                                // Turning off the resolver stops the reader from fetching external
                                // DTDs or entities.
                                r.XmlResolver = null;
                                while (r.Read())
                                {
                                    if (r.NodeType == XmlNodeType.Element)
                                    {
                                        if (r.Name == "license")
                                        {
                                            product = r.GetAttribute("product");
                                            // A missing or malformed id attribute throws here,
                                            // which the outer catch reports as a read failure.
                                            id = new Guid(r.GetAttribute("id"));

                                            initProtocolVersion(r);
                                        }
                                        else if (r.Name == "profile")
                                        {
                                            var name = r.GetAttribute("type");
                                            try
                                            {
                                                // A type name that is not a HardwareType member
                                                // makes Enum.Parse throw ArgumentException; that
                                                // profile is then skipped with a warning.
                                                var type = (HardwareType)Enum.Parse(typeof(HardwareType), name);

                                                List<string> list = new List<string>();

                                                var lr = r.ReadSubtree();
                                                while (lr.Read())
                                                {
                                                    if (r.NodeType == XmlNodeType.Element && r.Name == "value")
                                                    {
                                                        list.Add(r.ReadElementString());
                                                    }
                                                }
                                                profiles[(int)type] = list.ToArray();
                                                // Stored profiles are sorted again on load, so
                                                // compare works even if the file lists values in
                                                // another order.
                                                Array.Sort(profiles[(int)type], hardwareCompare);
                                            }
                                            catch (ArgumentException a)
                                            {
                                                Error.append(ref warning, "Unknown hardware type: \"" + name + "\"");
                                                Error.append(ref warning, a);
                                            }
                                        }
                                        else if (r.Name == "externalLicensingHardwareId")
                                        {
                                            externalHardwareIds = new List<string>();
                                            try
                                            {
                                                var lr = r.ReadSubtree();
                                                while (lr.Read())
                                                {
                                                    if (r.NodeType == XmlNodeType.Element && r.Name == "value")
                                                    {
                                                        externalHardwareIds.Add(r.ReadElementString());
                                                    }
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Error.append(ref warning, e);
                                            }
                                        }
                                    }
                                }
                            }
                            // Runs only after the reader is done with the decrypted stream; a
                            // false result marks the file as failing its checksum.
                            if (!cs.FlushFinal())
                            {
                                Error.append(ref error, "Checksum failed reading from: \"" + fileName + "\"");
                            }
                        }
                    }

                    if (product == null)
                    {
                        Error.append(ref error, "Can not find product attribute");
                    }

                    // Missing categories become empty arrays. compare then treats them as
                    // Different from any non-empty live value.
                    for (int i = 0; i != (int)HardwareType.Count; ++i)
                    {
                        if (profiles[i] == null)
                        {
                            profiles[i] = new string[0];
                            Error.append(ref warning, "Can not read values for Hardware type: \"" + ((HardwareType)i).ToString() + "\"");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including a missing file, becomes an error rather than
                    // propagating to retriveId.
                    Error.append(ref error, "Failed reading from: \"" + fileName + "\"");
                    Error.append(ref error, e);
                }

                return error;
            }

            /// <summary>
            /// Reads the protocolVersion attribute of the license element and applies its effect
            /// right away, while that element is being read.
            /// </summary>
            private void initProtocolVersion(XmlReader r)
            {
                var protocolVersion = r.GetAttribute("protocolVersion");
                int int_protocolVersion = 0;
                // Example: "1" maps to ProtocolVersion1. A missing attribute, non-numeric text or
                // "2" all map to ProtocolVersionUndefined.
                var isProtocolVersionSet = !string.IsNullOrEmpty(protocolVersion) && int.TryParse(protocolVersion, out int_protocolVersion);
                currentProtocolVersion = isProtocolVersionSet ? (ProtocolVersion)getProtocolVersionEnum(int_protocolVersion) : ProtocolVersion.ProtocolVersionUndefined;
                configureProtocolVersion();
            }

            private ProtocolVersion getProtocolVersionEnum(int i)
            {
                if (!Enum.IsDefined(typeof(ProtocolVersion), i))
                {
                    return ProtocolVersion.ProtocolVersionUndefined;
                }

                return (ProtocolVersion)i;
            }

            /// <summary>
            /// Only the undefined version changes anything: it stops SystemDrive from being scored.
            /// </summary>
            private void configureProtocolVersion()
            {
                var protocolVersionEnum = currentProtocolVersion;
                switch (protocolVersionEnum)
                {
                    case ProtocolVersion.ProtocolVersionUndefined:
                        {
                            configureProtocolVersionDisableSystemDrive();
                            break;
                        }                    
                }
            }

            private void configureProtocolVersionDisableSystemDrive()
            {
                Weight w = weights[HardwareType.SystemDrive];
                if (w == null)
                {
                    return;
                }
                // Because weights is static, SystemDrive stays inactive for every Hardware
                // instance for the rest of the process; nothing here turns it back on.
                weights[HardwareType.SystemDrive].active = false;
            }

            /// <summary>
            /// Creates the folder and overwrites the file with encrypted XML: a license element
            /// that holds a hardware element with optional external ids and one profile element per
            /// HardwareType. Returns any exception as an Error instead of throwing.
            /// </summary>
            public Error writeToXml(string fileName)
            {
                Error error = null;

                try
                {
                    //create directory if not exists
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));

                    using (var fs = File.Create(fileName))      //overwrite
                    {
                        using (var cs = new Crypt(fs, Crypt.Direction.Encrypting))
                        {
                            using (XmlWriter w = XmlWriter.Create(cs, Simbox.Util.DefaultXmlWriterSettings))
                            {
                                w.WriteStartElement("license");

                                // Always writes the current constant version, so a rewritten file
                                // no longer triggers the SystemDrive exemption when it is read
                                // back.
                                int int_protocolVersion = (int)protocolVersion;
                                w.WriteAttributeString("protocolVersion", int_protocolVersion.ToString());
                                w.WriteAttributeString("product", product);
                                w.WriteAttributeString("id", id.ToString());

                                w.WriteStartElement("hardware");

                                // A null list omits the element, while an empty list writes an
                                // empty element; on reading, both cases leave the ids empty or
                                // absent.
                                if (externalHardwareIds != null)
                                {
                                    w.WriteStartElement("externalLicensingHardwareId");
                                    foreach (var externalId in externalHardwareIds)
                                    {
                                        w.WriteStartElement("value");
                                        w.WriteString(externalId);
                                        w.WriteEndElement();
                                    }
                                    w.WriteEndElement();
                                }

                                // Every category gets a profile element, even an empty one, so
                                // reading the file back raises no missing-category warning.
                                for (int type = 0; type != (int)HardwareType.Count; ++type)
                                {
                                    w.WriteStartElement("profile");
                                    w.WriteAttributeString("type", ((HardwareType)type).ToString());
                                    if (profiles[type] != null)
                                    {
                                        foreach (var v in profiles[type])
                                        {
                                            w.WriteStartElement("value");
                                            if (v != null)
                                            {
                                                w.WriteValue(v);
                                            }
                                            w.WriteEndElement();
                                        }
                                    }
                                    w.WriteEndElement();
                                }

                                w.WriteEndElement();

                                w.WriteEndElement();
                            }
                            // Called after the XmlWriter is disposed, so all XML bytes have
                            // reached the crypt stream before it finishes; initFromXml checks the
                            // result through its own FlushFinal.
                            cs.FlushFinal();
                        }
                    }
                }
                catch (Exception e)
                {
                    Error.append(ref error, "createLicenseFile failed:");
                    Error.append(ref error, e);
                }
                return error;
            }
        }
    }
}
