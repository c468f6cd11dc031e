// Stand-in for the native licence engine (LicenseHandler) of 015_NetLicenses and the activation server it talks to.
// The real engine decodes licence keys, checks their signatures and machine binding, makes activation codes and
// checks activation replies; none of that is in the repository and none of it is rebuilt here. Written from the
// calls of NetLicenses.Licenses: it keeps the keys it has accepted, serializes them for the store and answers the
// key, activation-code and activation calls. It cannot verify any key, so it accepts none: every key is refused as
// a bad signature, no activation code is made and every activation reply is refused. It therefore holds no licence.
using System;
using System.Collections.Generic;

namespace NetLicenses
{
    public sealed class LicenseHandler : IDisposable
    {
        /// <summary>ReturnCode.SignatureBad of NetLicenses: the key's signature could not be validated.</summary>
        public const int SignatureBad = 15;

        /// <summary>One accepted licence key, decoded.</summary>
        public sealed class Entry
        {
            public string key;
            public string origin;
            public int packageId;
            public int payload;
            public string programCode;
            public bool activated;
            public int year, month, day;
            public int daysRemaining;
            public bool validMachine;
            public bool validLegacyMachine;
            public bool deleted;
            public ushort machineId;
        }

        private readonly List<Entry> entries = new List<Entry>();

        /// <summary>Decodes and adds a key bound to machineId; returns a ReturnCode value. No key can be verified here.</summary>
        public int addKey(string key, string origin, ushort machineId)
        {
            return SignatureBad;
        }

        /// <summary>The activation code of a held key for machineId, or "" when the key is not held.</summary>
        public string generateActivationCode(string key, ushort machineId)
        {
            return "";
        }

        /// <summary>Checks an activation reply for a held key; no reply can be verified here.</summary>
        public bool activate(string activationReply, string origin, ushort machineId)
        {
            return false;
        }

        public List<Entry> allEntries()
        {
            return new List<Entry>(entries);
        }

        public bool deleteKey(string key)
        {
            bool found = false;
            foreach (var e in entries)
            {
                if (e.key == key && !e.deleted)
                {
                    e.deleted = true;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Marks (or, when remove is true, drops) every key of the package.</summary>
        public void deleteKeysWithPackageId(uint packageId, bool remove)
        {
            if (remove)
                entries.RemoveAll(e => (uint)e.packageId == packageId);
            else
                foreach (var e in entries)
                    if ((uint)e.packageId == packageId)
                        e.deleted = true;
        }

        public void deleteAllKeys()
        {
            entries.Clear();
        }

        /// <summary>The held keys as stored: one "key,origin" line each (deleted keys left out).</summary>
        public string serialize()
        {
            var lines = new List<string>();
            foreach (var e in entries)
                if (!e.deleted)
                    lines.Add(e.key + "," + e.origin);
            return string.Join(Environment.NewLine, lines.ToArray());
        }

        public void Dispose()
        {
            entries.Clear();
        }
    }
}
