using System;
using System.Runtime.InteropServices;
using System.Text;

namespace UpdateService
{
    /// <summary>
    /// Finds a child window (by class and caption) of a top-level window (by caption) and sends it messages
    /// </summary>
    class WindowsMessages
    {
        public enum Msgs
        {
            PBM_GETRANGE = 0x0407,
            PBM_GETPOS = 0x0408
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public string searchForMainCaption;
        public string SearchForChildCaption;
        public string setChildWindowClass;

        /// <summary>
        /// Searches the window captioned searchForMainCaption for a child of class setChildWindowClass
        /// (and caption SearchForChildCaption, when set), also among the children's children
        /// </summary>
        /// <returns>the child's handle, 0 when not found</returns>
        public int SearchForChildHandle()
        {
            IntPtr main = FindWindow(null, searchForMainCaption);
            if (main == IntPtr.Zero)
            {
                return 0;
            }
            return (int)SearchChild(main);
        }

        private IntPtr SearchChild(IntPtr parent)
        {
            IntPtr child = FindWindowEx(parent, IntPtr.Zero, setChildWindowClass, SearchForChildCaption);
            if (child != IntPtr.Zero)
            {
                return child;
            }
            IntPtr sub = IntPtr.Zero;
            while ((sub = FindWindowEx(parent, sub, null, null)) != IntPtr.Zero)
            {
                child = SearchChild(sub);
                if (child != IntPtr.Zero)
                {
                    return child;
                }
            }
            return IntPtr.Zero;
        }

        public int sendMessage(int handle, int msg, int wParam, int lParam)
        {
            return (int)SendMessage(new IntPtr(handle), msg, new IntPtr(wParam), new IntPtr(lParam));
        }
    }
}
