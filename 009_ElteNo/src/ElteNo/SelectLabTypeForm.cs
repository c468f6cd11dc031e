using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetClientLib;
using NetCommonLib;
using NetParamLib;
using NetParamLibCS;

namespace ElteNo
{
    /// <summary>
    /// Lab type chooser shown beside the patient monitor's lab window: the venous panels to show.
    /// Closing hides the form, so the owner can show it again. The chosen panels are the session's
    /// parameter SAPS_venousPanels (VenousPanels bits combined with |): OK sends them, a server value checks them.
    /// </summary>
    public class SelectLabTypeForm : Form
    {
        private CheckedListBox panelList;
        private Button okButton;
        private string parameterListName = "PM#";
        private ParameterDocValue<int> mVenousPanels = null;

        public SelectLabTypeForm()
        {
            panelList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
            okButton.Click += (s, e) =>
            {
                int panels = (int)VenousPanels.NO_PANEL;
                foreach (VenousPanels panel in panelList.CheckedItems)
                    panels |= (int)panel;
                mVenousPanels.paramValue = panels;
                Hide();
            };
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

            mVenousPanels = (ParameterDocValue<int>)ParameterMaker.sGet().createServerMirrorParameter(
                parameterListName,
                "SAPS_venousPanels",
                ParameterType.CONTINUOUS,
                SendBehavior.IMMEDIATE);
            mVenousPanels.AddValueListener(new PropertyChangedEventHandler(VenousPanelsChanged));
            VenousPanelsChanged(null, null);
        }

        private void VenousPanelsChanged(object sender, EventArgs args)
        {
            for (int i = 0; i < panelList.Items.Count; i++)
                panelList.SetItemChecked(i, (mVenousPanels.paramValue & (int)panelList.Items[i]) != 0);
        }
    }
}
