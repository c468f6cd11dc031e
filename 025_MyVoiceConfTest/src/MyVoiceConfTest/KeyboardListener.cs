using System;
using System.Windows.Forms;

namespace MyVoiceConfTest
{
    /// <summary>
    /// Passes every key press and release of the application's windows to s_KeyEventHandler, whatever
    /// window has the focus. Handlers get a UniversalKeyEventArgs with the message and the key code.
    /// The listener is a message filter of the GUI thread, so handlers run on that thread.
    /// </summary>
    public class KeyboardListener : IMessageFilter
    {
        public enum WindowsMessages
        {
            WM_KEYDOWN = 0x0100,
            WM_KEYUP = 0x0101,
            WM_SYSKEYDOWN = 0x0104,
            WM_SYSKEYUP = 0x0105
        }

        public class UniversalKeyEventArgs : KeyEventArgs
        {
            public readonly int m_Msg;
            public readonly UInt16 m_Key;

            public UniversalKeyEventArgs(int msg, UInt16 key)
                : base((Keys)key | System.Windows.Forms.Control.ModifierKeys)
            {
                m_Msg = msg;
                m_Key = key;
            }
        }

        private static KeyboardListener instance;

        public static KeyboardListener Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyboardListener();
                    Application.AddMessageFilter(instance);
                }
                return instance;
            }
        }

        public event EventHandler s_KeyEventHandler;

        private KeyboardListener()
        {
        }

        public bool PreFilterMessage(ref Message m)
        {
            // WM_SYSKEYDOWN and WM_SYSKEYUP (keys with Alt, and F10) are passed on as plain key
            // down and key up, as the handlers only look at WM_KEYDOWN and WM_KEYUP.
            int msg;
            switch (m.Msg)
            {
                case (int)WindowsMessages.WM_KEYDOWN:
                case (int)WindowsMessages.WM_SYSKEYDOWN:
                    msg = (int)WindowsMessages.WM_KEYDOWN;
                    break;
                case (int)WindowsMessages.WM_KEYUP:
                case (int)WindowsMessages.WM_SYSKEYUP:
                    msg = (int)WindowsMessages.WM_KEYUP;
                    break;
                default:
                    return false;
            }

            OnKey(msg, (UInt16)((long)m.WParam & 0xFFFF));
            // The key still goes on to the focused control.
            return false;
        }

        /// <summary>
        /// Raises s_KeyEventHandler for one key message.
        /// </summary>
        public void OnKey(int msg, UInt16 key)
        {
            EventHandler handler = s_KeyEventHandler;
            if (handler != null)
            {
                handler(this, new UniversalKeyEventArgs(msg, key));
            }
        }
    }
}
