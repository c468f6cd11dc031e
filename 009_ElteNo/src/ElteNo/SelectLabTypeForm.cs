using System;
using System.Drawing;
using System.Windows.Forms;
using NetCommonLib;

namespace ElteNo
{
    /// <summary>
    /// Lab type chooser shown beside the patient monitor's lab window: the venous panels to show.
    /// Closing hides the form, so the owner can show it again.
    /// </summary>
    public class SelectLabTypeForm : Form
    {
        private CheckedListBox panelList;
        private Button okButton;

        public SelectLabTypeForm()
        {
            panelList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
            okButton.Click += (s, e) => Hide();
            Controls.Add(panelList);
            Controls.Add(okButton);
            Text = "Labs";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 220);
            FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        /// <summary>Fills the list with the single panels; runs again on each new connection.</summary>
        public void SetupParameters()
        {
            panelList.Items.Clear();
            foreach (VenousPanels panel in Enum.GetValues(typeof(VenousPanels)))
            {
                int value = (int)panel;
                if (value != 0 && (value & (value - 1)) == 0)
                    panelList.Items.Add(panel);
            }
        }
    }
}
