#region

using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LicenseManager.Properties;

#endregion

namespace LicenseManager
{
    /// <summary>
    /// Opens the program's help: "&lt;name&gt;.chm" beside the program, else the html page of the same
    /// name ("&lt;name&gt;.html", with "#topic" when a topic is given).
    /// </summary>
    public static class Help
    {
        /// <summary>
        /// F1 on the form opens the help at the topic.
        /// </summary>
        public static void EnableHelp(Form form, string helpName, string topic)
        {
            form.KeyPreview = true;
            form.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.F1)
                {
                    e.Handled = true;
                    ShowHelp(helpName, topic);
                }
            };
        }

        /// <summary>
        /// The file that ShowHelp opens, or null when neither help file is there.
        /// </summary>
        public static string FindHelpFile(string helpName)
        {
            string folder = Path.GetDirectoryName(typeof(Help).Assembly.Location);
            foreach (string extension in new[] { ".chm", ".html" })
            {
                string file = Path.Combine(folder, helpName + extension);
                if (File.Exists(file))
                    return file;
            }
            return null;
        }

        public static void ShowHelp(string helpName, string topic)
        {
            string file = FindHelpFile(helpName);
            if (file == null)
            {
                MessageBoxes.ShowError(string.Format(Resources.HelpNotFound, helpName));
                return;
            }
            if (file.EndsWith(".chm"))
            {
                System.Windows.Forms.Help.ShowHelp(null, file, HelpNavigator.Topic, topic);
                return;
            }
            try
            {
                Process.Start(new Uri(file).AbsoluteUri + (string.IsNullOrEmpty(topic) ? "" : "#" + topic));
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowException(ex, file);
            }
        }
    }
}
