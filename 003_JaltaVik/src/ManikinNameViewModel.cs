/*
 * Runs the wizard step that names the network and, when a patient simulator was found at the
 * address, the simulator as well. The starting name is the simulator's name when it was found,
 * otherwise the SSID. Each change to Name is validated, sets IsReadyForNext and updates Message.
 * The sound and script commands each create a SimMan for the address, use it and close it.
 */
using System.Threading;

namespace JaltaVik
{
    class ManikinNameViewModel : WizardStep
    {
        public override string Title { get { return title; } }
        public bool CanEdit
        {
            get { return canEdit; }
            set
            {
                // Raises the notification on every set, even when the value is unchanged.
                canEdit = value;
                NotifyPropertyChanged(() => CanEdit);
            }
        }
        public static void PlaySound(System.Net.IPAddress address)
        {
            // The method is static so it can be called with just an address. The request is
            // skipped while the background thread is running an item, and the SimMan is closed on
            // that thread after the sound.
            if (!BackgroundThread.Instance.IsRunning)
                BackgroundThread.Instance.Enqueue(ct => { var sm = new SimMan(address); sm.PlayIdentificationSound(); sm.Close(); }, null);
        }
        private void PlaySound() { PlaySound(ip); }
        public System.Windows.Input.ICommand PlaySoundCommand
        {
            get { return new DelegateCommand(o => this.PlaySound()); }
        }
        private void BrowseAndApplyScript()
        {
            // Runs synchronously on the caller's thread, not through BackgroundThread.
            SimMan simMan = new SimMan(ip);
            simMan.BrowseAndApplyScript();
            simMan.Close();
        }
        public System.Windows.Input.ICommand BrowseAndApplyScriptCommand
        {
            get { return new DelegateCommand(o => BrowseAndApplyScript()); }
        }

        public bool IsManikinFound { get { return isManikinFound; } }
        public ManikinNameViewModel(System.Net.IPAddress ip, string ssid, bool isManikinFound, string manikinName)
        {
            this.ip = ip;
            this.ssid = ssid;
            this.manikinName = manikinName;
            this.isManikinFound = isManikinFound;
            // When not found, the name starts as the SSID. The manikinName passed in is still used
            // by Validate for the change note.
            this.name = isManikinFound ? manikinName : ssid;
            if (isManikinFound)
            {
                title = Localization.Translate("Patient simulator and network name");
                SetNameMessage = Localization.Translate("Give name to patient simulator and network:");
            }
            else
            {
                title = Localization.Translate("Network name");
                SetNameMessage = Localization.Translate("Give name to network (patient simulator was not found):");
            }

        }
        public override void Start(CancellationToken token)
        {
            // Only validates the starting name. The token is not used.
            IsReadyForNext = Validate();
        }

        public string SetNameMessage
        {
            get { return setNameMessage; }
            set
            {
                if (setNameMessage == value) return;
                setNameMessage = value;
                NotifyPropertyChanged(() => SetNameMessage);
            }
        }
        public string Message
        {
            get { return message; }
            set
            {
                if (message == value) return;
                message = value;
                NotifyPropertyChanged(() => Message);
            }
        }
        private bool Validate()
        {
            // Emptiness is left to IsWellFormedName, so there is no separate blank-name message as
            // in Manikin.
            if (!NetworkTools.IsWellFormedName(name))
            {
                Message = Localization.Translate("Patient simulator name should only include characters a-z, A-Z, 0-9, and -, and be between 1 and 32 characters long");
                return false;
            }

            // For example, manikinName "Sim1" and name "Sim2" show the change note, name "Sim1"
            // clears the message, and a null manikinName always clears it.
            if (manikinName != null && manikinName != name)
                Message = Localization.Translate("Note that this will change the current patient simulator name from '{0}'", manikinName);
            else
                Message = "";

            return true;
        }
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;
                IsReadyForNext = Validate();
                NotifyPropertyChanged(() => Name);
            }
        }
        /// <summary>
        /// Compares with the SSID, not the simulator name. For example, a found simulator "A" on
        /// SSID "B" with name "A" reports true.
        /// </summary>
        public bool IsNameChanged { get { return name != ssid; } }
        System.Net.IPAddress ip;
        string ssid;
        string manikinName;
        string setNameMessage;
        string message;
        string name;
        bool isManikinFound;
        string title = "no title yet";
        bool canEdit = true;
    }
}
