/*
 * Static helpers that show modal error dialogs titled with the product name. ShowException shows
 * the caller's message, the exception message and, if present, only the direct inner exception's
 * message, separated by blank lines.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace LicenseManager
{
    public class MessageBoxes
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowException(Exception ex, string message)
        {
            MessageBox.Show("Exception: " + message + "\n\n" + ex.Message +
                            (ex.InnerException != null ? "\n\n" + ex.InnerException.Message : ""), Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
