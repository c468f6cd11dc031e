/*
 * Holds one shared, lazily created record with three strings and an updated flag. Callers read and
 * write the public fields directly through get(), and the private constructor starts the strings
 * empty and the flag false.
 */
using System;

namespace NetCommonLib
{
    public class AliveDataStorage
    {
        public String mMasterClientId;
        public String mServerUserId;
        public String mLastPhysicalCheck;
        public bool mUpdated;

        private static AliveDataStorage instance = null;

        private AliveDataStorage()
        {
            String lEmptyString = "";

            this.mMasterClientId = lEmptyString;
            this.mServerUserId = lEmptyString;
            this.mLastPhysicalCheck = lEmptyString;
            this.mUpdated = false;
        }

        public static AliveDataStorage get()
        {
            if (instance == null)
            {
                instance = new AliveDataStorage();
            }

            return instance;
        }
    }
}
