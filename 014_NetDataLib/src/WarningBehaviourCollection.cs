/*
 * Keeps per-name warning flags (log, send, show) in a dictionary keyed by name, with
 * WarningBehaviourData as both the stored record and the XML form. Names must first be registered
 * with AddBehaviour, because both ChangeBehaviour overloads only update entries that already
 * exist. The XML string overload parses its input through FromString, which yields an empty list
 * on empty or unreadable input, so nothing changes then. The Show/Send/LogWarning queries answer
 * true for any name never registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace NetDataLib
{
    public class WarningBehaviourCollection
    {
        /// <summary>
        /// Keys are WarningBehaviourData.Name; Dictionary.Add throws on a duplicate or null name.
        /// </summary>
        private Dictionary<string, WarningBehaviourData> theBehaviours;

        public WarningBehaviourCollection()
        {
            theBehaviours = new Dictionary<string, WarningBehaviourData>();
        }

        /// <summary>
        /// The list is new, but its items are the stored objects, so editing them changes the
        /// collection.
        /// </summary>
        public List<WarningBehaviourData> GetBehaviourList()
        {
            List<WarningBehaviourData> list = new List<WarningBehaviourData>();
            foreach (KeyValuePair<string, WarningBehaviourData> pair in theBehaviours)
            {
                list.Add(pair.Value);
            }
            return list;
        }

        /// <summary>
        /// Names in the XML that are not registered are skipped, because the per-name overload
        /// returns false for them.
        /// </summary>
        public void ChangeBehaviour(string settings)
        {
            if (!string.IsNullOrEmpty(settings))
            {
                foreach (WarningBehaviourData b in WarningBehaviourData.FromString(settings))
                {
                    ChangeBehaviour(b.Name, b.Log, b.Send, b.Show);
                }
            }
        }

        /// <summary>
        /// Count.
        /// </summary>
        public int Count
        {
            get { return theBehaviours.Count; }
        }

        /// <summary>
        /// Empty the collection.
        /// </summary>
        public void Clear()
        {
            theBehaviours.Clear();
        }

        public bool ChangeBehaviour(string aName, bool aLog, bool aSend, bool aShow)
        {
            WarningBehaviourData data;
            if (!theBehaviours.TryGetValue(aName, out data))
            {
                return false;
            }
            // WarningBehaviourData is a class, so changing this reference updates the stored entry
            // in place.
            data.Log = aLog;
            data.Send = aSend;
            data.Show = aShow;
            return true;
        }
        /// <summary>
        /// The parameter order (show, log, send) differs from the constructor's (log, send, show);
        /// arguments are passed by meaning, not by position.
        /// </summary>
        public void AddBehaviour(String aName, Boolean aShow, Boolean aLog, Boolean aSend)
        {
            AddBehaviour(new WarningBehaviourData(aName, aLog, aSend, aShow));
        }
        private void AddBehaviour(WarningBehaviourData aBehaviour)
        {
            theBehaviours.Add(aBehaviour.Name, aBehaviour);
        }
        /// <summary>
        /// Unknown names fall back to true, so a warning is only suppressed when it is registered
        /// with the flag off.
        /// </summary>
        public Boolean ShowWarning(string name)
        {
            return (theBehaviours.ContainsKey(name)) ? theBehaviours[name].Show : true;
        }

        public Boolean SendWarning(string name)
        {
            return (theBehaviours.ContainsKey(name)) ? theBehaviours[name].Send : true;
        }

        public Boolean LogWarning(string name)
        {
            return (theBehaviours.ContainsKey(name)) ? theBehaviours[name].Log : true;
        }
    }

    /// <summary>
    /// Warning behaviour data for xml settings processing.
    /// </summary>
    [Serializable]
    public class WarningBehaviourData
    {
        public WarningBehaviourData() { }

        public WarningBehaviourData(string aName, bool aLog, bool aSend, bool aShow)
        {
            Name = aName;
            Log = aLog;
            Send = aSend;
            Show = aShow;
        }

        public string Name;
        public bool Log;
        public bool Send;
        public bool Show;

        public static string ToString(List<WarningBehaviourData> list)
        {
            // The root type is WarningBehaviourData[], the same type FromString expects, so the
            // output of this method can be read back by FromString.
            XmlSerializer serializer = new XmlSerializer(typeof(WarningBehaviourData[]));
            using (StringWriter sw = new StringWriter())
            {
                serializer.Serialize(sw, list.ToArray());
                return sw.ToString();
            }
        }

        public static List<WarningBehaviourData> FromString(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    return new List<WarningBehaviourData>();
                }

                XmlSerializer serializer = new XmlSerializer(typeof(WarningBehaviourData[]));
                XmlReaderSettings settings = new XmlReaderSettings();
                // The reader rejects DTDs and has no resolver, so it resolves no external
                // references while parsing.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (StringReader sr = new StringReader(str))
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    WarningBehaviourData[] list = serializer.Deserialize(reader) as WarningBehaviourData[];
                    if (list != null)
                    {
                        return new List<WarningBehaviourData>(list);
                    }
                }
            }
            catch
            {
            }

            // Reached when parsing throws or the result is not a WarningBehaviourData[].
            return new List<WarningBehaviourData>();
        }
    }
}
