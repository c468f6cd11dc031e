namespace CtgDisplayLib
{
    /// <summary>
    /// The window messages ApplicationMessageFilter handles (values from winuser.h).
    /// </summary>
    public enum WindowsMessages
    {
        WM_CLOSE = 0x0010,
        WM_MOUSEFIRST = 0x0200,
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONUP = 0x0202,
        WM_MOUSELEAVE = 0x02A3,
    }
}
