// Stand-in for the public tools of the simulator client framework (ElteNoPublic: splash, firewall and WLAN set-up,
// simulator names) and its WPF input dialog and PC status parts, which are not in this repository.
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib.Enumerations;

namespace ElteNoPublic.Startup
{
  /// <summary>A borderless window that shows one image while the program starts.</summary>
  public class Splash : Form
  {
    static Splash instance;
    public static Splash get()
    {
      if (instance == null || instance.IsDisposed)
        instance = new Splash();
      return instance;
    }

    Splash()
    {
      FormBorderStyle = FormBorderStyle.None;
      StartPosition = FormStartPosition.CenterScreen;
      ShowInTaskbar = false;
      TopMost = true;
      BackgroundImageLayout = ImageLayout.Stretch;
    }

    public void SetImage(Image image)
    {
      BackgroundImage = image;
      if (image != null)
        ClientSize = image.Size;
    }

    public void ShowSplash()
    {
      Show();
      Application.DoEvents();
    }

    public void CloseSplash()
    {
      Close();
    }
  }
}

namespace ElteNoPublic.Tools
{
  /// <summary>Windows firewall rules for the patient monitor; there is no Windows firewall elsewhere.</summary>
  public static class FirewallManager
  {
    public static bool CheckPMFirewall() { return Environment.OSVersion.Platform != PlatformID.Win32NT; }
    public static void RepairPMFirewall() { }
  }

  /// <summary>Windows WLAN set-up; nothing to set elsewhere.</summary>
  public static class WLan
  {
    public static void configureWLAN() { }
  }
}

namespace ElteNoPublic.SimulatorDiscovery
{
  public static class Simulator
  {
    public static string GetManikinDisplayName(ManikinType manikinType)
    {
      return manikinType == ManikinType.VIRTUALNEWBORN ? "Virtual Newborn" : manikinType.ToString();
    }
  }
}

namespace ElteNoWPF.InputDialog
{
  /// <summary>Keeps the monitor window's position and size for the input dialog it places beside it.</summary>
  public class InputDialog_VM
  {
    public Point PM_Pos;
    public Size PM_Size;

    public void SetupParameters() { }
  }
}

namespace ElteNoWPF.Manikin_PC_Status
{
  public class Manikin_PC_StatusManager
  {
    public static Manikin_PC_StatusManager Instance { get; } = new Manikin_PC_StatusManager();
    public void SimEngineLostConnection() { }
  }
}

namespace UnifiedTools
{
  using System.Diagnostics;

  /// <summary>Brings windows to the front.</summary>
  public static class WindowHelper
  {
    public static void ForceAppForeground(Process process)
    {
      ForceAppForeground(process.MainWindowHandle);
    }

    public static void ForceAppForeground(IntPtr handle)
    {
      Control control = Control.FromHandle(handle);
      Form form = control as Form ?? control?.FindForm();
      if (form == null)
        return;
      if (form.WindowState == FormWindowState.Minimized)
        form.WindowState = FormWindowState.Normal;
      form.Activate();
    }

    /// <summary>Brings the main window of a running process with that name forward; false when none runs.</summary>
    public static bool BringToFrontIfExist(string processName)
    {
      foreach (Process process in Process.GetProcessesByName(processName))
      {
        if (process.MainWindowHandle != IntPtr.Zero)
        {
          ForceAppForeground(process.MainWindowHandle);
          return true;
        }
      }
      return false;
    }
  }
}
