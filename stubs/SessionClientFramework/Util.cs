// Stand-in for the utility part of the session client framework (ZalrevelUtil: session, user and folder
// managers, translator) that the patient monitor application is written against; not in this repository.
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using NetClientLib;
using Zalrevel.ScenarioFileLib.Enumerations;

namespace ZalrevelUtil
{
  public enum LicenseType { NONE, SESSION }

  public static class Util
  {
    public static Form MainForm { get; set; }
  }

  public class SessionManager
  {
    static readonly SessionManager instance = new SessionManager();
    public static SessionManager get() { return instance; }

    public string PatientMonitorEFMMode { get; set; }
    public ManikinType ManikinType { get; set; }
    public int CurrentSimulationID { get; set; }
    public int LastStartedSimulationID { get; set; }

    public event Action<LicenseType> SessionLicenseChanged;

    LicenseType sessionLicense = LicenseType.NONE;
    public LicenseType SessionLicense
    {
      get { return sessionLicense; }
      // Only the licence check of this framework sets it (its server always refuses).
      internal set
      {
        if (sessionLicense == value)
          return;
        sessionLicense = value;
        SessionLicenseChanged?.Invoke(value);
      }
    }

    public int getCurrentSimulationID() { return CurrentSimulationID; }
    public int getLastStartedSimulationID() { return LastStartedSimulationID; }
    public void ConnectionObtained(INetClient connection) { }

    /// <summary>Copies the layout files of the folder to the session's folder on the server.</summary>
    public void copyLayoutsToServer(string localDirPath)
    {
      string target = FolderManager.get().getServerMonitorFileDirectory();
      Directory.CreateDirectory(target);
      foreach (string file in Directory.GetFiles(localDirPath))
        File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
    }
  }

  public class UserManager
  {
    static readonly UserManager instance = new UserManager();
    public static UserManager get() { return instance; }

    public void ConnectionObtained(INetClient connection) { }
  }

  /// <summary>Per-client folders under %TEMP%\SimSW.</summary>
  public class FolderManager
  {
    static FolderManager instance = new FolderManager("Client");
    public static FolderManager get() { return instance; }
    public static void Init(string clientName) { instance = new FolderManager(clientName); }

    readonly string root;
    FolderManager(string clientName) { root = Path.Combine(Path.GetTempPath(), "SimSW", clientName); }

    public string getLocalMonitorFileDirectory() { return Path.Combine(root, "Monitor"); }
    public string getServerMonitorFileDirectory() { return Path.Combine(Path.GetTempPath(), "SimSW", "Server", "Monitor"); }
  }

  /// <summary>Keeps the resource managers the application adds for its texts.</summary>
  public class ZalrevelTranslator
  {
    readonly List<ResourceManager> managers = new List<ResourceManager>();

    public void addResourceManager(ResourceManager manager) { managers.Add(manager); }
  }
}

namespace Zalrevel.ScenarioFileLib.Enumerations
{
  public enum ManikinType { UNKNOWN, VIRTUALNEWBORN }
  public enum LinkboxExecutionMode { Invalid, NormalModeExecution, ManufacturingModeExecution, PatientMonitorExecution }
}

namespace Zalrevel.ManikinCapabilitiesHelper
{
  using Zalrevel.ScenarioFileLib.Enumerations;

  public enum AllResponsesEnum { LAB2_CYANOSIS }

  /// <summary>Which responses each manikin type supports.</summary>
  public class ManikinCapabilitiesModel
  {
    static readonly ManikinCapabilitiesModel instance = new ManikinCapabilitiesModel();
    public static ManikinCapabilitiesModel get() { return instance; }

    static readonly Dictionary<ManikinType, AllResponsesEnum[]> features = new Dictionary<ManikinType, AllResponsesEnum[]>
    {
      { ManikinType.VIRTUALNEWBORN, new[] { AllResponsesEnum.LAB2_CYANOSIS } },
    };

    public bool HasFeature(AllResponsesEnum response, ManikinType manikinType)
    {
      AllResponsesEnum[] list;
      return features.TryGetValue(manikinType, out list) && Array.IndexOf(list, response) >= 0;
    }
  }
}
