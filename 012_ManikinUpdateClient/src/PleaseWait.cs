/*
 * A topmost waiting dialog whose label text can be replaced at construction; a null text keeps the
 * designer's default.
 */
using System;
using System.Windows.Forms;


namespace ManikinUpdateClient
{
    public partial class PleaseWait : Form
    {
        
        public PleaseWait()
        {
            InitializeComponent();
        }

        public PleaseWait(string Text)
        {
            InitializeComponent();
            if (Text != null)
                label1.Text = Text;
        }

        /// <summary>
        /// Runs Close on the form's own thread, so a worker thread can dismiss the dialog.
        /// </summary>
        public void InvokeClose()
        {
            this.Invoke(new Action(this.Close));
        }

        public void ShowWindow()
        {
            base.Show();
            this.SetTopLevel(true);

            TopMost = true;
            this.BringToFront();
            // Pumps pending messages ten times with 3 ms pauses, so the window paints before the
            // caller goes back to blocking work on this thread.
            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(3);
                Application.DoEvents();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
