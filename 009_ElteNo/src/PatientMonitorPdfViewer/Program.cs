/*
 * Starts the viewer from the command line and needs at least one argument. It applies size,
 * position and state switches to a new MainForm and takes any other argument as the file path.
 * Then it runs the form, whose Load handler reads the chosen FileLocation.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace PatientMonitorPdfViewer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Index 0 is the executable path, so fewer than two entries means the user gave no
            // arguments.
            if (Environment.GetCommandLineArgs().Count() < 2)
            {
                MessageBox.Show("Usage: PatientMonitorPdfViewer file [/w=width] [/h=height] [/x=left] [/y=top] [/state=minimized|maximized|normal]");
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var form = new MainForm();
            foreach (var p in Environment.GetCommandLineArgs().Skip(1))
            {
                // Each value is the text after its prefix, e.g. "/w=800" sets Width to 800; a
                // non-numeric value makes int.Parse throw.
                if (p.StartsWith("/w="))
                    form.Width = int.Parse(p.Substring("/w=".Length));
                else if(p.StartsWith("/h="))
                    form.Height = int.Parse(p.Substring("/h=".Length));
                else if(p.StartsWith("/x="))
                    form.Left = int.Parse(p.Substring("/x=".Length));
                else if (p.StartsWith("/y="))
                    form.Top = int.Parse(p.Substring("/y=".Length));
                else if (p.StartsWith("/state="))
                {
                    var state = p.Substring("/state=".Length);
                    // Values other than these three are ignored and leave the state unchanged.
                    switch (state)
                    {
                        case "minimized":
                            form.WindowState = FormWindowState.Minimized;
                            break;
                        case "maximized":
                            form.WindowState = FormWindowState.Maximized;
                            break;
                        case "normal":
                            form.WindowState = FormWindowState.Normal;
                            break;
                    }
                }
                else
                {
                    // A missing file ends the program before the form opens. If several paths are
                    // given, the last one wins.
                    if (System.IO.File.Exists(p) == false)
                    {
                        MessageBox.Show("Cannot find file " + p);
                        return;
                    }
                    
                    form.FileLocation = p;
                }
            }

            Application.Run(form);
        }
    }
}
