/*
 * Exposes a WPF CTG monitor view to a native COM host. The host hosts the view inside one of its
 * own windows and drives it through a view model. The host calls GetHWnd to create a child window
 * whose root visual is the view. Mouse messages reaching that window are filtered and turned into
 * touch calls on the view. Setters and Tick forward to the shared view model, and parameters cross
 * the boundary as CtgParameter values that two dictionaries translate to and from string ids. When
 * the view model reports a changed string id, it is mapped back and raised as the COM
 * ParameterChanged event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ElteNoWPF.Ctg;
using Point = System.Windows.Point;

namespace CtgDisplayLib
{
    /// <summary>
    /// The single COM-creatable class; its event ParameterChanged is matched by name to the
    /// ICtgEvents method of the same name, so the two names must stay equal.
    /// </summary>
    [ComVisible(true)] // (COM Interop Requirement) - Typically this is enabled via the project properties (Build/Register for COM).
    [Guid("D48D59AC-1F6A-482C-84DC-4D2E0CA2B7C3")] // (COM Interop Requirement) - This GUID can be anything as long as it is not the same as the one for the GUI.                        
    [ClassInterface(ClassInterfaceType.None)] // (COM Interop Requirement) - Disable automatic interface generation and uses specific interfaces
    [ProgId("progid_UnifiedCtgMonitorWrapper")] // Allows the COM class to be referenced by string, which can be easier for some environments.
    [ComSourceInterfaces(typeof(ICtgEvents))] // (COM Interop Requirement) - Exposes the event interface
    public class UnifiedCtgMonitorWrapper : ICtgDisplayLib
    {
        /// <summary>
        /// Stays null until GetHWnd succeeds; it owns the native child window that hosts _ctrl.
        /// </summary>
        HwndSource _hwndSource = null;
        /// <summary>
        /// One view and one view model live for the life of the wrapper; Reset clears them rather
        /// than replacing them.
        /// </summary>
        CtgPatientMonitor_View _ctrl = new CtgPatientMonitor_View();
        CtgPatientMonitor_VM vm = new CtgPatientMonitor_VM();
        /// <summary>
        /// The two dictionaries are kept as exact inverses by AddParamToUnifiedMapping;
        /// CtgParameter.Unknown is never added, so lookups with it throw.
        /// </summary>
        Dictionary<CtgParameter, string> paramToUnified = new Dictionary<CtgParameter, string>();
        Dictionary<string, CtgParameter> unifiedToParam = new Dictionary<string, CtgParameter>();

        public UnifiedCtgMonitorWrapper()
        {
            AddParamToUnifiedMapping(CtgParameter.DrawDelay, "Zalrevel.Control.CTG.DrawDelay");
            AddParamToUnifiedMapping(CtgParameter.StreamPort, "Zalrevel.Control.CTG.StreamPort");
            AddParamToUnifiedMapping(CtgParameter.StreamIP, "Zalrevel.Control.CTG.StreamIP");
            AddParamToUnifiedMapping(CtgParameter.ProbeConnected, "Zalrevel.Control.CTG.ProbeConnected");
            AddParamToUnifiedMapping(CtgParameter.Region, "Zalrevel.Control.CTG.Region");
            AddParamToUnifiedMapping(CtgParameter.FHR, "Zalrevel.Control.CTG.FHR.Rate");
            AddParamToUnifiedMapping(CtgParameter.FHRBaseline, "Zalrevel.Control.CTG.FHR.Baseline");

            // The view binds to vm; the subscription lets changes raised inside the view model
            // reach the COM host.
            _ctrl.DataContext = vm;
            vm.UnifiedChanged += UnifiedChanged;
         }


        void AddParamToUnifiedMapping(CtgParameter param, string unifiedId)
        {
            // The indexer overwrites rather than throwing, so registering a duplicate pair
            // replaces the earlier entry in each direction.
            paramToUnified[param] = unifiedId;
            unifiedToParam[unifiedId] = param;
        }

        public delegate void ParamaterChangedEventHandler(CtgParameter changedParameter);

        public event ParamaterChangedEventHandler ParameterChanged;

        private void NotifyParameterChanged(CtgParameter parameterId)
        {
            ParameterChanged?.Invoke(parameterId);
        }

        private void UnifiedChanged(string unifiedId)
        {
            // A string id not registered in the constructor throws KeyNotFoundException here, with
            // no catch, back into the view model's event raise.
            NotifyParameterChanged(unifiedToParam[unifiedId]);
        }

       
        public void Reset()
        {
            // Like most public methods, this shows any exception in a message box instead of
            // letting it reach the COM caller.
            try
            {
                vm.Reset();
                _ctrl.Reset();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }


        public unsafe void* GetHWnd(void* parent, int x, int y, int width, int height)
        {
            try
            {
                // Before the view is placed in a window there is no presentation source, so the
                // default of 96 (scale 1.0) is used.
                PresentationSource presentationSource = PresentationSource.FromVisual(_ctrl);
                double dpiScaleX = 96.0;
                double dpiScaleY = 96.0;
                if (presentationSource != null)
                {
                    dpiScaleX = 96.0 * presentationSource.CompositionTarget.TransformToDevice.M11;
                    dpiScaleY = 96.0 * presentationSource.CompositionTarget.TransformToDevice.M22;
                }

                HwndSourceParameters sourceParams = new HwndSourceParameters("CtgMonitor");
                // Converts device pixels to WPF units: at scale 1.5 (144 DPI) x = 300 gives 300 *
                // 96 / 144 = 200.
                sourceParams.PositionX = (int)(x * 96.0 / dpiScaleX);
                sourceParams.PositionY = (int)(y * 96.0 / dpiScaleY);
                // Height and width are doubled, while position is scaled.
                sourceParams.Height = 2 * height;
                sourceParams.Width = 2 * width;
                // The host's window becomes the parent, so the new window is a child clipped to
                // and moved with it.
                sourceParams.ParentWindow = new IntPtr(parent);
                sourceParams.WindowStyle = 0x50000000; // WS_VISIBLE | WS_CHILD
                _hwndSource = new HwndSource(sourceParams);
                // The hook sees messages before WPF handles them, which is how the view receives
                // the touch calls below.
                _hwndSource.AddHook(ApplicationMessageFilter);
                _hwndSource.RootVisual = _ctrl;

                return _hwndSource.Handle.ToPointer();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                // A null handle tells the host that creation failed; the exception text has
                // already been shown.
                return null;
            }
        }

        internal IntPtr ApplicationMessageFilter(IntPtr hwnd, int message,
            IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                handled = false;
                // These values come from the message parameters; on a 64-bit host only the low
                // 32 bits are kept.
                int wParamInt = unchecked((int)wParam.ToInt64());
                int lParamInt = unchecked((int)lParam.ToInt64());

                Point pt = new Point();
                // Client coordinates are packed into lParam, low word X and high word Y; lParam
                // 0x00C80064 gives X = 100, Y = 200. Both are read as unsigned 16-bit values.
                pt.X = (uint)(lParamInt) & 0xFFFF;
                pt.Y = (uint)(lParamInt) >> 16;


                // Only button down and up set handled, which stops further processing of those
                // messages; move, leave and close still pass on to WPF.
                switch ((WindowsMessages)message)
                {
                    case WindowsMessages.WM_LBUTTONDOWN: {
                        _ctrl.CtgTouchDown(pt);
                        handled = true;
                        break;
                    }
                    case WindowsMessages.WM_MOUSEFIRST: {
                        _ctrl.CtgTouchMove(pt);
                        break;
                    }
                    case WindowsMessages.WM_LBUTTONUP: {
                        _ctrl.CtgTouchUp(pt);
                        handled = true;
                        break;
                    }
                    case WindowsMessages.WM_MOUSELEAVE: {
                            _ctrl.MouseLeftWindow();
                            break;
                    }

                    case WindowsMessages.WM_CLOSE: {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            // Returns zero for every message; the value only counts when handled is true.
            return new IntPtr();
        }

        public void PrepareToClose()
        {
            // Unlike most other members, this and Tick have no try block, so their exceptions
            // propagate to the caller.
            _ctrl.PrepareToClose();
        }

        public void SetPaused(bool paused)
        {
            try
            {
                vm.Paused = paused;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void SetDebrief(bool debrief)
        {
            try
            {
                vm.Debrief = debrief;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void WpfResize(int width, int height)
        {
            try
            {
                PresentationSource presentationSource = PresentationSource.FromVisual(_ctrl);
                double dpiScaleX = 96.0;
                double dpiScaleY = 96.0;
                if (presentationSource != null)
                {
                    // As in GetHWnd, the scale falls back to 1.0 when the view has no presentation
                    // source yet.
                    dpiScaleX = 96.0 * presentationSource.CompositionTarget.TransformToDevice.M11;
                    dpiScaleY = 96.0 * presentationSource.CompositionTarget.TransformToDevice.M22;
                }

                _ctrl.VerticalAlignment = VerticalAlignment.Top;
                _ctrl.HorizontalAlignment = HorizontalAlignment.Left;
                // Min, max and actual size are all set to the same value so layout cannot stretch
                // or shrink the view; at scale 1.25 a width of 1000 gives 800.
                _ctrl.MinWidth = (int)(width * 96.0 / dpiScaleX);
                _ctrl.MinHeight = (int)(height * 96.0 / dpiScaleY);
                _ctrl.Width = (int)(width * 96.0 / dpiScaleX);
                _ctrl.Height = (int)(height * 96.0 / dpiScaleY);
                _ctrl.MaxWidth = (int)(width * 96.0 / dpiScaleX);
                _ctrl.MaxHeight = (int)(height * 96.0 / dpiScaleY);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void ShowFhrNumeric(bool value)
        {
            try
            {
                vm.ShowFhrNumeric = value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void FhrHeartSoundEnable(bool enableSound)
        {
            try
            {
                // The host passes an enable flag but the view model stores a mute flag, so the
                // value is inverted.
                vm.Mute = !enableSound;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void MonitorSoundVolume(int value)
        {
            try
            {
                vm.Volume = value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public string GetUnified(CtgParameter unifiedId)
        {
            try
            {
                // An unmapped parameter such as Unknown throws KeyNotFoundException, which is
                // caught and turned into an empty string.
                return vm.GetUnified(paramToUnified[unifiedId]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "";
            }
        }

        public void SetUnified(CtgParameter unifiedId, string value)
        {
            try
            {
                vm.SetUnified(paramToUnified[unifiedId], value);
            }
            catch (Exception ex)
            {
                // A failed set shows two boxes, one naming the parameter and value, then the stack
                // trace.
                MessageBox.Show($"Error: Invalid set command. Param={unifiedId} set to \"{value}\"");
                MessageBox.Show(ex.StackTrace);
            }
        }

        public void CheckForCtgServer()
        {
        }

        public void Tick(int timestamp)
        {
            // The timestamp is passed through unchanged; its unit is defined by the view model.
            vm.Tick(timestamp);
        }
    }
    /// <summary>
    /// Values are explicit because the host sees them as integers across the COM boundary;
    /// renumbering would break existing callers.
    /// </summary>
    public enum CtgParameter
    {
        Unknown = 0, ProbeConnected = 1, Region = 2, DrawDelay = 3, StreamIP = 4, StreamPort = 5, FHR = 6, FHRBaseline = 7
    }


    // COM Interop Events n Stuff
    [Guid("7D7E612D-484D-40B9-9C6F-DF60705928EC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)] // Allow access through late (dynamic) or early (static) binding
    [ComVisible(true)] // (COM Interop Requirement) - Typically this is enabled via the project properties (Build/Register for COM).
    public interface ICtgDisplayLib
    {
        void WpfResize(int width, int height);
        void SetPaused(bool paused);
        void SetDebrief(bool debrief);
        /// <summary>
        /// The pointer parameters carry native window handles; parent must be a valid window for
        /// creation to succeed.
        /// </summary>
        unsafe void* GetHWnd(void* parent, int x, int y, int width, int height);
        void Reset();
        void Tick(int timestamp);

        void SetUnified(CtgParameter unifiedId, string value);
        string GetUnified(CtgParameter unifiedId);

        void CheckForCtgServer();
        void PrepareToClose();
        void ShowFhrNumeric(bool value);
        void MonitorSoundVolume(int value);
        void FhrHeartSoundEnable(bool enableSound);
    }

    /// <summary>
    /// The outgoing event interface; as IDispatch-only, the host receives events through Invoke
    /// calls by dispatch id.
    /// </summary>
    [Guid("55A45D06-CF58-4C96-A9DD-F09EC83EB090")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICtgEvents
    {
        /// <summary>
        /// The dispatch id is what the host binds to, so it must stay 1 even if the method is
        /// renamed.
        /// </summary>
        [DispId(1)]
        void ParameterChanged(CtgParameter changedParameter); // Tell CTG to resend unified parameters

    }
}
