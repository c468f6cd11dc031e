/*
 * Opens external documentation for a WPF window. Clicking a given image or pressing F1 starts a
 * viewer process. A new request while that viewer still runs only brings its window to the front.
 * ShowHelp and CloseHelp share one static process reference, so only the last viewer started here
 * is tracked. The viewer's folder comes from a registry value under HKLM. Any failure to find or
 * start the viewer is shown in a message box, not thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Runtime.InteropServices;
using UpdateService;
using Microsoft.Win32;
using System.IO;

namespace ManikinUpdateClient
{
    public static class Help
    {
        public const String ManikinUpdateHelpFile = @"manikinUpdateHelp";

        // Registry
        private const String SimMan3GRegistryRoot = @"SOFTWARE\Zalrevel Medical\SimMan 3G";
        private const String SimMan3GRegistryRoot64bits = @"SOFTWARE\Wow6432Node\Zalrevel Medical\SimMan 3G";

        #region DllImports
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd); 
        #endregion


        /// <summary>
        /// Stays null until ShowHelp first starts a viewer. After that it keeps the last process,
        /// even once that process has exited.
        /// </summary>
        private static Process HelpProcess = null;

        /// <summary>
        /// Enable online help on a window: clicking the image or pressing F1 shows the help
        /// <param name="helpFile">the documentation topic</param>
        /// <param name="context">the context in the documentation topic</param>
        /// </summary>
        public static void EnableHelp(Window w, Image image, String helpFile, String context)
        {
            // A null image fails this type test, which leaves only the F1 key binding.
            if (image is Image)
            {
                image.MouseLeftButtonDown += (s, e) =>
                    {
                        ShowHelp(helpFile, context);
                        e.Handled = true;
                    };
            }
            w.KeyDown += (s, e) =>
                {
                    if (e.Key == Key.F1)
                    {
                        // F1 passes no context. ShowHelp never uses context either way, so both
                        // triggers open the same topic.
                        ShowHelp(helpFile, null);
                        e.Handled = true;
                    }
                };
        }

        /// <summary>
        /// Shows help, checking if help is already active
        /// url : the documentation topic
        /// context: the context in the documentation topic (not used right now)
        /// </summary>
        public static void ShowHelp(String helpFile, String context)
        {
            // A missing registry key makes OpenSubKey return null, and the dereference then
            // throws. That exception lands in the catch below, as does any Process.Start failure.
            try
            {
                // Check process & make sure it isnt terminated...
                if (null != HelpProcess && !HelpProcess.HasExited)
                {
                    //If it is running, just make it get focus, no need to start it again..
                    SetForegroundWindow(HelpProcess.MainWindowHandle);
                }
                else
                {
                    //Start the DocumentationViewer.exe with the right parameter
                    var dv = Path.Combine(Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel DOcumentation Viewer", false).GetValue("Path").ToString(), "DocumentationViewer.exe");
                    // Only helpFile reaches the viewer. For ManikinUpdateHelpFile the argument is
                    // doc=manikinUpdateHelp.
                    string args = @"doc=" + helpFile;

                    // Start the child process.
                    HelpProcess = Process.Start(new ProcessStartInfo { FileName = dv, Arguments = args });
                }
            }
            catch (Exception err)
            {
                // Errors are shown to the user with the exception message appended to a localized
                // prefix, and are not logged.
                MessageBox.Show(ManikinUpdateClient.Properties.Resources.UnableToOpenHelp + " " + err.Message, ManikinUpdateClient.Properties.Resources.ProgramName);
            }
        }

        /// <summary>
        /// Close the help process, no matter what
        /// </summary>
        public static void CloseHelp()
        {
            // Kill is sent only to a viewer that is still running. The reference is kept, so a
            // later ShowHelp sees an exited process and starts a new viewer.
            if (null != HelpProcess)
            {
                if (!HelpProcess.HasExited)
                {
                    HelpProcess.Kill();
                }
            }
        }
    }
}
