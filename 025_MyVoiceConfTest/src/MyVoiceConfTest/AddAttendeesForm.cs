using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VoiceConf;

namespace MyVoiceConfTest {
    public partial class AddAttendeesForm : Form {

        VoiceConferenceForm m_MainForm;
        System.Windows.Forms.Timer mRequestAvailableClientsTimer;
        public ChannelForm m_Callee = null;

        private ConfigManager CM;

        public AddAttendeesForm(VoiceConferenceForm form) {
            m_MainForm = form;
            InitializeComponent();
            CM = ConfigManager.sGet();
        }


        /// <summary>
        /// Does nothing until m_Callee is set.
        /// </summary>
        public void updateAttendees() {
            if (m_Callee != null)
            {
                m_Callee.updateAttendeesList();
            }
        }

        public void updateManikinAttendees() {
            if (m_Callee != null)
            {
                m_Callee.updateManikinAttendeesList();
            }
        }


        /// <summary>
        /// Display attendees in attendees relations list view
        /// </summary>
        /// <param name="aliveClients">The alive clients to display</param>
        public void displayAttendees(Dictionary<string, ClientInfo> aliveClients) {
            //Clear the list of all available instructors
            addAttendeesFormAvailableInstructorsListView.Items.Clear();

            //Display the list of all available instructors           
            ClientInfo client;
            foreach (KeyValuePair<string, ClientInfo> entry in aliveClients) {
                client = entry.Value;
                string[] items = new string[3];
                items[0] = entry.Key;
                if (client != null)
                {
                    items[1] = client.clientSoundInfo.mSenderIsManikin ? MyVoiceConfTest.Properties.Resources.Manikin : MyVoiceConfTest.Properties.Resources.Instructor;
                    string ipAddress = client.ipAddress;
                    items[2] = ipAddress;
                }
                else // the user added himself
                {
                    items[1] = m_MainForm.vM.myType;
                    items[2] = CM.getLocalIpAddress();
                }
                addAttendeesFormAvailableInstructorsListView.Items.Add(new ListViewItem(items));
            }

        }


        #region Events

        /// <summary>
        /// Add the selected instructors to the list and close the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addButtonClick(object sender, EventArgs e)
        {
            // Assumes m_Callee has been set. Hiding instead of closing keeps the form reusable.
            m_Callee.addAttendeeListView(addAttendeesFormAvailableInstructorsListView.SelectedItems);
            Hide();
        }


        /// <summary>
        /// Close the window without adding attendees
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButtonClick(object sender, EventArgs e)
        {
            Hide();
        }


        // Adds attendee on double-click
        private void addAttendeesListViewDoubleClick(object sender, EventArgs e)
        {
            addButtonClick(sender, e);
        }

        #endregion

        /// <summary>
        /// Matches the lowercased first column, which holds the dictionary key, against the
        /// excluded values, so those values must be lowercase to match.
        /// </summary>
        public void excludeFromList(Dictionary<string, string> excluded)
        { 
            List<ListViewItem> deleteItemList = new List<ListViewItem>();
            foreach (ListViewItem lvi in addAttendeesFormAvailableInstructorsListView.Items)
            {
                string ipAddress = lvi.Text.ToLower();

                // Check if the unit should be exluded from the attendee list
                if (excluded.ContainsValue(ipAddress))
                {
                    deleteItemList.Add(lvi);
                }
            }
            // Remove all found selected items
            foreach (ListViewItem lvi in deleteItemList)
            {
                addAttendeesFormAvailableInstructorsListView.Items.Remove(lvi);
            }
        }

        private string ExtractIPFromRPC(string rpcAddr)
        {
            string IP = "";
            int i = rpcAddr.IndexOf("://");
            if (i >= 0) IP = rpcAddr.Substring(i + 3);
            i = IP.IndexOf(":");
            if (i >= 0) IP = IP.Substring(0, i);
            i = IP.IndexOf("/");
            if (i >= 0) IP = IP.Substring(0, i);
            return IP;
        }

        bool didAcceptRandomClients;

        private void AddAttendeesForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Saved on show because requestAvailableClients may set it to true; restored on
                // hide.
                didAcceptRandomClients = VoiceManager.sGet().AcceptRandomClients;
                requestAvailableClients(null, null);
            }
            else
            {
                VoiceManager.sGet().AcceptRandomClients = didAcceptRandomClients;
            }

        }
        string searchAddress = "";

        /// <summary>
        /// Ask the searched address, or else all clients, to respond
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void requestAvailableClients(Object sender, EventArgs eventArgs)
        {
            // Once a search has set this, later showings query only that address instead of all
            // clients.
            if (searchAddress != null && searchAddress != "")
            {
                VoiceManager.sGet().ConnectManually(searchAddress, true);
            }
            else
            {
                VoiceManager.sGet().AcceptRandomClients = true;
                VoiceManager.sGet().ConnectManually("AllClientsRespond", true);
            }

        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            ManualConnectDialog aDialog = new ManualConnectDialog();
            // Show testDialog as a modal dialog and determine if DialogResult = OK.
            if (aDialog.ShowDialog(this) != DialogResult.OK) return;
            // The address is read only when the dialog closed with OK.
            searchAddress = aDialog.getCurrentIPAddress();
            requestAvailableClients(null, null);
        }
    }
}
