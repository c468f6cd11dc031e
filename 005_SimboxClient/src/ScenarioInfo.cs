using System.Collections.Generic;

namespace Simbox.Client
{
    /// <summary>
    /// A scenario as listed to the host program.
    /// </summary>
    public class ScenarioInfo
    {
        public string guid = "";
        public string name = "";
        public bool practice;
        public bool expired;
        public string expireInfo = "";
        public string scenarioFilenameOnDisk = "";
        public string materialFilenameOnDisk = "";
    }

    /// <summary>
    /// A patient case as listed to the host program. id comes from the case's own file.
    /// </summary>
    public class PatientCaseInfo
    {
        public string id = "";
        public string guid = "";
        public string name = "";
        public bool practice;
        public bool expired;
        public string expireInfo = "";
        public string scenarioFilenameOnDisk = "";
    }

    /// <summary>
    /// One whitelist entry as reported by OnWhitelistUpdated.
    /// </summary>
    public class BasicScenarioInfo
    {
        public bool isPatientCase;
        public string guid;
        public string group;
        public string licenseId;
        public int revision;
        public string sku;
        public string patientcaseId;
        public string scenarioName;
        public string scenarioZipName;
        public string scenarioFilenameOnDisk;
        public string materialName;
        public string materialZipName;
        public string materialFilenameOnDisk;
        public bool hasMaterial;
        public bool practice;
        public bool expired;
        public string expireInfo;
    }

    /// <summary>
    /// The lists of OnWhitelistUpdated; a list is null when it would be empty.
    /// </summary>
    public class WhitelistSyncArgs : System.EventArgs
    {
        public List<BasicScenarioInfo> DownloadedScenarios;
        public List<BasicScenarioInfo> NewScenarios;

        public WhitelistSyncArgs(List<BasicScenarioInfo> downloadedScenarios, List<BasicScenarioInfo> newScenarios)
        {
            DownloadedScenarios = downloadedScenarios;
            NewScenarios = newScenarios;
        }
    }
}
