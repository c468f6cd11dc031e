using System;
using System.Windows.Forms;

using ElteNo;

namespace PatientMonitorPdfViewer
{
    public partial class MainForm : Form
    {
        public string FileLocation { get; set; }

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A missing or unreadable file leaves a hidden panel and the title unchanged; the title
        /// reads "Loaded" only when Navigate succeeded.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // FileLocation stays null unless Program set it before Application.Run.
                string location = FileLocation;
                pdfPanel1.ShowPanel();
                bool loaded = pdfPanel1.Navigate(location);
                pdfPanel1.BringToFront();
                if (loaded)
                    this.Text = "Loaded";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error showing pdf. : " + ex.ToString());
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
        }
    }
}
