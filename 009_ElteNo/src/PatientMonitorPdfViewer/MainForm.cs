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
        /// Navigate's result is ignored, so a missing or unreadable file leaves a hidden panel
        /// while the title still reads "Loaded".
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // FileLocation stays null unless Program set it before Application.Run.
                string location = FileLocation;
                pdfPanel1.ShowPanel();
                pdfPanel1.Navigate(location);
                pdfPanel1.BringToFront();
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
