// Stand-in for the CTG monitor view and view model of the ElteNoWPF renderer library, which is not in this
// repository. It only lets 002_CtgDisplayLib build and run its calls: the view draws nothing, the view model
// keeps the unified values it is given.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ElteNoWPF.Ctg
{
  public class CtgPatientMonitor_View : UserControl
  {
    public void Reset() { }
    public void CtgTouchDown(Point pt) { }
    public void CtgTouchMove(Point pt) { }
    public void CtgTouchUp(Point pt) { }
    public void MouseLeftWindow() { }
    public void PrepareToClose() { }
  }

  public class CtgPatientMonitor_VM
  {
    /// <summary>Raised with the unified id whose value changed.</summary>
    public event Action<string> UnifiedChanged;

    readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public bool Paused { get; set; }
    public bool Debrief { get; set; }
    public bool ShowFhrNumeric { get; set; }
    public bool Mute { get; set; }
    public int Volume { get; set; }

    public void Reset()
    {
      values.Clear();
    }

    public void Tick(int timestamp) { }

    public string GetUnified(string unifiedId)
    {
      string value;
      return values.TryGetValue(unifiedId, out value) ? value : "";
    }

    public void SetUnified(string unifiedId, string value)
    {
      string old;
      values.TryGetValue(unifiedId, out old);
      values[unifiedId] = value;
      if (old != value)
        UnifiedChanged?.Invoke(unifiedId);
    }
  }
}
