// Stand-in for the session client framework (Zalrevel.Startup: StartupLib, LicenseLib) that the patient monitor
// application is written against; that framework and the simulation server it connects to are not in this
// repository. It keeps the start-up callbacks the application registers and runs them on a connection; the
// session licence comes from the server, and this stand-in's server always refuses it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using NetClientLib;
using NetDataLib;
using ZalrevelUtil;

namespace Zalrevel.Startup
{
  public enum FeatureEnum { PATIENT_MONITOR_SOFTWARE }

  public enum ConnectionRestoredResult { Success, Error, Abort }

  public static class StartupLib
  {
    static readonly List<Action<INetClient>> connectionEstablished = new List<Action<INetClient>>();
    static readonly List<Action> parameterInitialisers = new List<Action>();
    static Func<bool> afterStartup;
    static Action connectionLost;
    static Func<ConnectionRestoredResult> connectionRestored;
    static string autoConnectHost = "";

    public static string ApplicationName { get; private set; }
    public static bool IsConnectedDirectlyToSimPadLinkBox { get { return false; } }

    public static void Initialize(string applicationName)
    {
      ApplicationName = applicationName;
    }

    /// <summary>A corrupt user settings file is removed, so the defaults load on the next read.</summary>
    public static void HandleConfigurationErrorsException(ConfigurationErrorsException e)
    {
      string file = e.Filename ?? (e.InnerException as ConfigurationErrorsException)?.Filename;
      if (file != null && File.Exists(file))
        File.Delete(file);
    }

    public static void ChangeAutoConnectArgs(string host) { autoConnectHost = host ?? ""; }
    public static void ClearAutoConnect() { autoConnectHost = ""; }
    public static string GetConnectionHostName() { return autoConnectHost; }

    public static void AddConnectionEstablished(Action<INetClient> callback) { connectionEstablished.Add(callback); }
    public static void AddParameterInitialiser(Action initialiser) { parameterInitialisers.Add(initialiser); }
    public static void SetAfterStartupDelegate(Func<bool> callback) { afterStartup = callback; }

    public static void SetReconnectDelegates(Action lost, Func<ConnectionRestoredResult> restored)
    {
      connectionLost = lost;
      connectionRestored = restored;
    }

    /// <summary>
    /// Connects to the auto-connect host (this machine when none is set) and runs the after-startup
    /// delegate; false when it fails.
    /// </summary>
    public static bool Startup()
    {
      NetClientManager.sGet().connect(autoConnectHost.Length > 0 ? autoConnectHost : "127.0.0.1");
      return afterStartup == null || afterStartup();
    }

    public static void ConnectionEstablishedInvoke()
    {
      foreach (var callback in connectionEstablished)
        callback(NetClientManager.sGet().Client);
    }

    public static void ParameterInitialiseInvoke()
    {
      foreach (var initialiser in parameterInitialisers)
        initialiser();
    }

    public static void StartParameterUpdate() { }
    public static void StartConnectionCheck() { }
    public static void UpdateExecutionMode() { }

    /// <summary>Ends the application; the manufacturing flag only goes to the log here.</summary>
    public static void ShutDown(bool restart, bool manufacturingMode)
    {
      Log.Info("ShutDown restart=" + restart + " manufacturingMode=" + manufacturingMode);
      NetClientManager.sGet().terminateClient();
      Application.Exit();
    }
  }

  public static class LicenseLib
  {
    /// <summary>
    /// Asks the server for the session licence and stores it in the session; this stand-in's server refuses.
    /// </summary>
    public static bool CheckAndSetSessionLicense()
    {
      SessionManager.get().SessionLicense = LicenseType.NONE;
      string text = "Not allowed to connect: the simulation server gave no session licence to " + StartupLib.ApplicationName + ".";
      Console.WriteLine(text);
      Log.Error(text);
      return false;
    }

    public static class LicenseManager
    {
      public static bool HasFeature(FeatureEnum feature)
      {
        return false;
      }

      /// <summary>Starts the licence manager program that is installed beside the application.</summary>
      public static void OpenLicenseManagerApplication(bool wait, bool hidden)
      {
        string exe = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "LicenseManager.exe");
        if (!File.Exists(exe))
          return;
        Process process = Process.Start(new ProcessStartInfo(exe) { WindowStyle = hidden ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal });
        if (wait)
          process.WaitForExit();
      }
    }
  }
}
