// Stand-in for the native patient monitor component (an MFC window that draws the monitor inside the host's
// control), which is a renderer not in this repository. It draws nothing and keeps what the host hands it;
// its lab window is the host's frame.
using System;
using System.Windows.Forms;
using NetClientLib;

namespace Zalrevel.MfcPatientMonitor
{
  public interface IWndManager
  {
    IntPtr GetExternFrame();
  }

  public interface IMfcComponentAdapter
  {
    void resizeWindow(int x, int y, int width, int height);
  }

  public class MfcComponentAdapter : IMfcComponentAdapter
  {
    IWndManager WndManager;

    public static IMfcComponentAdapter CreateInstance(IWndManager wndManager, INetClient connection, string arguments)
    {
      return new MfcComponentAdapter { WndManager = wndManager };
    }

    public void resizeWindow(int x, int y, int width, int height) { }
    public void synchronizeCurves() { }
    public void prepareToClose() { }
    public IntPtr getLabWindow() { return WndManager.GetExternFrame(); }

    /// <summary>Right edge of the lab window on the screen.</summary>
    public int getLabWindowRightPos()
    {
      Control frame = Control.FromHandle(getLabWindow());
      return frame.RectangleToScreen(frame.ClientRectangle).Right;
    }
    public void setConnectionString(string connectionString) { }
    public void setupParameters() { }
    public void CyanosisControlVisibleState(int state) { }
  }
}
