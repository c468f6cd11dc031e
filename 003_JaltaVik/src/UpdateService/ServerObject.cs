/*
 * Exposes a remotable object whose members all do nothing: the void methods return at once, and
 * the others return null or false, with RunScript also setting both out strings to null. Deriving
 * from MarshalByRefObject lets remoting clients call it by reference across application domains.
 */
using System;

namespace UpdateService
{
    public class ServerObject : MarshalByRefObject
    {
        public void abortOperations() {}
        public void rebootBaseBoard() {}
        void killServerApp() {}
        public void rebootSOM() {}
        public void setRebootCommitFlag() {}
        public void Disconnect() {}
        public string getLastError { get { return null; } }
        public bool isEWFActive() { return false; }
        public void EWFCommit() {}
        public void SetNetworkConfiguration(string profile) {}
        public string GetNetworkConfiguration() { return null; }
        public void CommitAndReboot() {}
        public void PlayDings(int count) {}
        public bool PlaySound(string path) {return false;}
        public bool RunScript(string script, int timeout, out string result, out string error) {
            result = null;
            error = null;
            return false;
        }
    }
}
