/*
 * Dialog that starts a GetManikinIPs listener once it is shown and rebuilds its sorted list of
 * names whenever the listener reports ManikinListUpdated. On OK it records the chosen name and its
 * address for getName and GetIP. List updates are marshalled to the UI thread with BeginInvoke,
 * and the listener is stopped when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using ManikinUpdateClient.Properties;

namespace ManikinUpdateClient
{
    /// <summary>
    /// Lists the manikins that answer the discovery broadcast (GetManikinIPs) and lets the user choose the one
    /// to update. getName stays null when the window is closed without a choice.
    /// </summary>
    public class SelectManikin : Form
    {
        private GetManikinIPs manikinIPs;
        /// <summary>
        /// Keyed by display name, so the list box shows names in sorted order and OK looks up the
        /// address by the selected name.
        /// </summary>
        private SortedList<string, IPAddress> manikins = new SortedList<string, IPAddress>();
        private string name;
        private IPAddress ip;

        private ListBox manikinList;
        private Button okButton;
        private Button cancelButton;
        private Label titleLabel;

        public SelectManikin()
        {
            InitializeComponent();
        }

        public string getName
        {
            get { return name; }
        }

        public IPAddress GetIP
        {
            get { return ip; }
        }

        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.manikinList = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.titleLabel.Location = new Point(12, 12);
            this.titleLabel.Size = new Size(360, 20);
            this.titleLabel.Text = Resources.PleaseWait;
            this.manikinList.Location = new Point(12, 36);
            this.manikinList.Size = new Size(360, 160);
            this.manikinList.DoubleClick += new EventHandler(this.okButton_Click);
            this.manikinList.SelectedIndexChanged += new EventHandler(this.manikinList_SelectedIndexChanged);
            this.okButton.Location = new Point(192, 206);
            this.okButton.Size = new Size(85, 26);
            this.okButton.Text = Resources.OK;
            this.okButton.Enabled = false;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Location = new Point(287, 206);
            this.cancelButton.Size = new Size(85, 26);
            this.cancelButton.Text = Resources.Cancel;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(384, 244);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.manikinList);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Icon = Resources.Program;
            this.Text = Resources.ProgramName;
            this.Name = "SelectManikin";
            this.Shown += new EventHandler(this.SelectManikin_Shown);
            this.FormClosed += new FormClosedEventHandler(this.SelectManikin_FormClosed);
            this.ResumeLayout(false);
        }

        private void SelectManikin_Shown(object sender, EventArgs e)
        {
            // Created in Shown and not in the constructor, so updates arrive after the window
            // handle that BeginInvoke needs exists.
            manikinIPs = new GetManikinIPs();
            manikinIPs.PropertyChanged += new PropertyChangedEventHandler(manikinIPs_PropertyChanged);

            // the splash stays for its time, then this window takes over
            if (Program.splash != null)
            {
                Program.splash.WaitWhileShowingSplash();
            }
            Activate();
        }

        private void manikinIPs_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Updates that come before the handle exists are dropped, since BeginInvoke throws
            // without a handle.
            if (e.PropertyName == "ManikinListUpdated" && IsHandleCreated)
            {
                BeginInvoke(new Action(UpdateList));
            }
        }

        private void UpdateList()
        {
            // The selection is remembered by name so that a refresh keeps it.
            string selected = manikinList.SelectedItem as string;
            manikins = manikinIPs.GetList;
            manikinList.Items.Clear();
            foreach (string manikin in manikins.Keys)
            {
                manikinList.Items.Add(manikin);
            }
            if (selected != null && manikinList.Items.Contains(selected))
            {
                manikinList.SelectedItem = selected;
            }
            else if (manikinList.Items.Count == 1)
            {
                // With exactly one manikin and nothing kept, that one is selected, so OK is
                // enabled at once.
                manikinList.SelectedIndex = 0;
            }
            // Replaces the waiting text once the first update has arrived.
            titleLabel.Text = Resources.ProgramName;
        }

        private void manikinList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK stays disabled until something is selected, also after a refresh that loses the
            // selection.
            okButton.Enabled = manikinList.SelectedItem != null;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string selected = manikinList.SelectedItem as string;
            // Guards against a double-click on empty space and against a name that is no longer in
            // the list.
            if (selected == null || !manikins.ContainsKey(selected))
            {
                return;
            }
            name = selected;
            ip = manikins[selected];
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SelectManikin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // manikinIPs is null when the form closes before it was ever shown.
            if (manikinIPs != null)
            {
                manikinIPs.EndListener();
            }
        }
    }
}
