/*
 * Tests the patient monitor program in two ways. Its start path runs as a separate mono process,
 * and the jobs after the start run in-process on forms and a PMControl the tests create. The
 * in-process tests share singletons: SessionManager, Settings.Default, ParameterMaker,
 * NetClientManager and the registry. The assembly attribute therefore turns off parallel runs, and
 * values one test leaves on these singletons stay visible to the next. Private handlers are
 * reached through Call.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NetClientLib;
using NetParamLib;
using NetParamLibCS;
using PatientMonitorApplication;
using PatientMonitorApplication.Properties;
using Xunit;
using Zalrevel.Startup;
using Zalrevel.ScenarioFileLib.Enumerations;
using ZalrevelUtil;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PatientMonitorApplication.Tests
{
  /// <summary>
  /// The start stops at the licence gate; the jobs behind it are run on a form and control the test
  /// creates itself.
  /// </summary>
  public class PatientMonitorTests
  {
    /// <summary>
    /// Runs once before any test, so the assembly information the program reads is set up first.
    /// </summary>
    static PatientMonitorTests()
    {
      SapsCommonResources.AssemblyInfo.Initialize();
    }

    /// <summary>
    /// Runs a private instance method by reflection and returns its result for comparison; an
    /// unknown name fails with NullReferenceException.
    /// </summary>
    static object Call(object target, string method, params object[] args)
    {
      return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    [Fact]
    public void StartStopsAtTheRefusedSessionLicence()
    {
      // AllowMultiple and EFMMode:PM go to the program as arguments; the path is quoted so spaces
      // in it stay one argument.
      var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PatientMonitorApplication.exe") + "\" AllowMultiple EFMMode:PM")
      {
        UseShellExecute = false,
        RedirectStandardOutput = true,
      };
      // Waits up to 60 seconds and kills a start that has not ended, which then fails the exit
      // code check.
      using (Process process = Process.Start(psi))
      {
        // Past a refusal the start would go on to connect to the simulation server.
        if (!process.WaitForExit(60000))
          process.Kill();
        Assert.True(process.HasExited && process.ExitCode == 0);
        // Read after exit: the refusal message must appear and no connection attempt may follow
        // it.
        string output = process.StandardOutput.ReadToEnd();
        Assert.Contains("Not allowed to connect", output);
        Assert.DoesNotContain("Connecting to", output);
      }
    }

    [Fact]
    public void AnEfmStartKeepsTheSavedMode()
    {
      // The program's user settings go to a folder of this test's own.
      string data = Path.Combine(Path.GetTempPath(), "pm-mode-test");
      // Deleted first so the single user.config found later comes from this run.
      if (Directory.Exists(data))
        Directory.Delete(data, true);
      // A PM start saves PM, then an EFM start runs against the same settings.
      foreach (string mode in new[] { "PM", "EFM" })
      {
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PatientMonitorApplication.exe") + "\" AllowMultiple EFMMode:" + mode)
        {
          UseShellExecute = false,
        };
        // Mono keeps user settings under XDG_DATA_HOME, so both runs read and write inside this
        // folder.
        psi.EnvironmentVariables["XDG_DATA_HOME"] = data;
        using (Process process = Process.Start(psi))
        {
          if (!process.WaitForExit(60000))
            process.Kill();
        }
      }
      // Single also checks that both runs used the same user.config.
      string config = File.ReadAllText(Directory.GetFiles(data, "user.config", SearchOption.AllDirectories).Single());
      // The value is still PM after the EFM start.
      Assert.Matches(@"name=""PatientMonitorEFMMode"" serializeAs=""String"">\s*<value>PM</value>", config);
    }

    [Fact]
    public void WindowLayoutIsKeptPerModeAndFullScreenToggles()
    {
      using (var form = new PatientMonitorApplicationForm())
      {
        // With PM set first, the size write lands in MySize, the PM setting; the form then works
        // in EFM.
        SessionManager.get().PatientMonitorEFMMode = "PM";
        Settings.Default.MySize = new Size(900, 700);
        SessionManager.get().PatientMonitorEFMMode = "EFM";
        form.Location = new Point(10, 20);
        form.Size = new Size(640, 480);

        // The first call enters full screen: no border, screen size, and the windowed size saved
        // for EFM only.
        Call(form, "fullScreenToolStripMenuItem_Click", null, null);
        Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
        Assert.Equal(Screen.FromControl(form).Bounds.Size, form.Size);
        Assert.Equal(new Size(640, 480), Settings.Default.MySizeEFM);
        // The PM size stays as set, proving sizes are kept per mode.
        Assert.Equal(new Size(900, 700), Settings.Default.MySize);

        // The second call restores the border and the saved EFM size.
        Call(form, "fullScreenToolStripMenuItem_Click", null, null);
        Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
        Assert.Equal(new Size(640, 480), form.Size);

        // One screen: moving wraps to screen 0, saved for the mode in use.
        Settings.Default.MyScreenIndexEFM = 3;
        // Index 3 does not exist with one screen, so moveScreen wraps to 0 and moves the form to
        // that screen's top left corner.
        Call(form, "moveScreen");
        Assert.Equal(0, Settings.Default.MyScreenIndexEFM);
        Assert.Equal(Screen.AllScreens[0].Bounds.Location, form.Location);
      }
    }

    [Fact]
    public void HelpStartsTheDocumentationViewerFromTheRegistry()
    {
      string dir = Path.Combine(Path.GetTempPath(), "pm-help-test");
      Directory.CreateDirectory(dir);
      string viewer = Path.Combine(dir, "viewer.sh"), args = Path.Combine(dir, "args.txt");
      // Removes output left by an earlier run, so the poll below waits for this one.
      File.Delete(args);
      // The script writes all its arguments to args.txt, so the test sees what ShowHelp passed.
      File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > '" + args + "'\n");
      // Waits for chmod so the script is executable before ShowHelp starts it.
      Process.Start("chmod", "+x " + viewer).WaitForExit();
      // LaunchPath under LocalMachine names the viewer ShowHelp starts.
      using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer"))
        key.SetValue("LaunchPath", viewer);

      using (var form = new PatientMonitorApplicationForm())
        Call(form, "ShowHelp");
      // The viewer runs on its own; polls up to 50 times at 100 ms, five seconds in all, for its
      // output.
      for (int i = 0; i < 50 && !File.Exists(args); i++)
        Thread.Sleep(100);
      Assert.Equal("doc=patientMonitorHelp", File.ReadAllText(args).Trim());
    }

    [Fact]
    public void HelpWithoutTheDocumentationViewerStartsNothing()
    {
      // false keeps DeleteSubKeyTree from throwing when the key is already gone; the test passes
      // if ShowHelp then throws nothing.
      Registry.LocalMachine.DeleteSubKeyTree(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer", false);
      using (var form = new PatientMonitorApplicationForm())
        Call(form, "ShowHelp");
    }

    [Fact]
    public void LabsDialogIsShownWithTheLabPanels()
    {
      using (var parent = new Form())
      {
        parent.Show();
        var control = new PMControl(parent);
        parent.Controls.Add(control);
        control.SetEFMMode();
        control.SetupParameters();
        control.PMShowLabsDialog();
        // selectLabDialog is a private field, read by reflection.
        var dialog = (Form)typeof(PMControl).GetField("selectLabDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        Assert.True(dialog.Visible);
        // Its right edge is lined up with the lab window's right edge.
        Assert.Equal(control.RectangleToScreen(control.ClientRectangle).Right, dialog.Right);
        var panels = (CheckedListBox)dialog.Controls[0];
        Assert.Equal(7, panels.Items.Count);

        // The chosen panels go to the session as one mask; a server value checks the boxes.
        var mask = (ParameterDocValue<int>)ParameterMaker.sGet().createServerMirrorParameter("PM#", "SAPS_venousPanels", ParameterType.CONTINUOUS, SendBehavior.IMMEDIATE);
        panels.SetItemChecked(1, true);
        panels.SetItemChecked(5, true);
        ((Button)dialog.Controls[1]).PerformClick();
        // Clicking the dialog's button, Controls[1], combined items 1 and 5 into these two flags
        // by bitwise OR.
        Assert.Equal((int)(NetCommonLib.VenousPanels.BASIC_METABOLIC_PANEL | NetCommonLib.VenousPanels.COMPLETE_BLOOD_COUNT), mask.paramValue);
        mask.paramValue = (int)NetCommonLib.VenousPanels.LIVER_PANEL;
        // A new server value replaces the checks: only the liver panel stays checked.
        Assert.Equal(new object[] { NetCommonLib.VenousPanels.LIVER_PANEL }, panels.CheckedItems.Cast<object>());
      }
    }

    [Fact]
    public void ServerParametersDriveLayoutCopyAndExecutionMode()
    {
      // Initializes FolderManager for Client_PM before its directories are asked for.
      FolderManager.Init("Client_PM");
      string local = FolderManager.get().getLocalMonitorFileDirectory();
      Directory.CreateDirectory(local);
      File.WriteAllText(Path.Combine(local, "layout1.xml"), "<layout/>");
      string onServer = Path.Combine(FolderManager.get().getServerMonitorFileDirectory(), "layout1.xml");
      // The server copy is removed, so its existence later proves the copy happened.
      File.Delete(onServer);

      using (var parent = new Form())
      {
        var control = new PMControl(parent);
        control.SetupParameters();
        ParameterMaker maker = ParameterMaker.sGet();
        // Set by the listener when the control signals the server.
        bool serverTold = false;
        ((ParameterDocEvent)maker.createServerMirrorParameter("PM#", "SAPS_layoutListChangedOnServer", ParameterType.CONTINUOUS, SendBehavior.IMMEDIATE))
          .AddEventListener((s, e) => serverTold = true);
        ((ParameterDocEvent)maker.createServerMirrorParameter("PM#", "SAPS_layoutListChanged", ParameterType.CONTINUOUS, SendBehavior.IMMEDIATE))
          .TriggerEvent(null, null);
        // Triggering SAPS_layoutListChanged copied the local layout to the server folder and
        // raised SAPS_layoutListChangedOnServer.
        Assert.True(File.Exists(onServer));
        Assert.True(serverTold);

        // Only modes between Invalid and PatientMonitorExecution shut down; the mode is written back first.
        var mode = (ParameterDocValue<int>)maker.createServerMirrorParameter("PM#", "LinkboxExecutionMode", ParameterType.CONTINUOUS, SendBehavior.IMMEDIATE);
        // Invalid stays as written.
        mode.paramValue = (int)LinkboxExecutionMode.Invalid;
        Assert.Equal((int)LinkboxExecutionMode.Invalid, mode.paramValue);
        // NormalModeExecution is replaced by PatientMonitorExecution on the parameter.
        mode.paramValue = (int)LinkboxExecutionMode.NormalModeExecution;
        Assert.Equal((int)LinkboxExecutionMode.PatientMonitorExecution, mode.paramValue);
      }
    }

    [Fact]
    public void ReconnectResumesOnlyTheSameSession()
    {
      using (var form = new PatientMonitorApplicationForm())
      {
        // Records session 5 as the one last started before the connection drops.
        SessionManager.get().LastStartedSimulationID = 5;
        Call(form, "ConnectionLost");
        SessionManager.get().CurrentSimulationID = 5;
        // The same ID after reconnecting resumes with Success.
        Assert.Equal(ConnectionRestoredResult.Success, Call(form, "ConnectionRestored"));
        SessionManager.get().CurrentSimulationID = 0;
        // A different ID, here 0, is refused with Error.
        Assert.Equal(ConnectionRestoredResult.Error, Call(form, "ConnectionRestored"));
      }
    }

    [Fact]
    public void ExitSavesTheLayoutAndEndsTheClient()
    {
      using (var form = new PatientMonitorApplicationForm())
      {
        SessionManager.get().PatientMonitorEFMMode = "PM";
        form.Location = new Point(30, 40);
        // A live connection to loopback, so Exit has a client to end.
        NetClientManager.sGet().connect("127.0.0.1");
        Call(form, "Exit", false);
        // Exit clears the client.
        Assert.Null(NetClientManager.sGet().Client);
        // The location is saved to MyLoc, the setting of the PM mode in use.
        Assert.Equal(new Point(30, 40), Settings.Default.MyLoc);
      }
    }
  }
}
