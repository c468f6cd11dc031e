/*
 * Holds the editable state of one patient simulator at a network address: its name and its network
 * speed setting, each as a current and a pending value. Each edit to NewName is validated at once
 * and raises notifications for the validity and change flags. RetrieveNetworkSpeed reads the speed
 * and resets the pending value to it. IsOptimizedForStability then edits the pending value and
 * ApplyNetworkSpeed sends it. Sound, script and commit actions go through the SimMan created for
 * the address in the constructor.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace JaltaVik
{
    class Manikin : NotifyPropertyChangedBase
    {
        public IPAddress Address { get { return address; } }
        public Manikin(string currentName, IPAddress address)
        {
            this.currentName = currentName;
            this.newName = currentName;
            this.address = address;
            this.simMan = new SimMan(address);
            // Validate also sets ValidationText. With equal names and a valid name the text is
            // empty.
            this.isNameValid = Validate();
        }
        public bool IsNameChanged { get { return currentName != newName; } }
        public bool IsNameValid { get { return isNameValid; } }
        public string CurrentName
        {
            get { return currentName; }
            set
            {
                if (currentName == value) return;
                currentName = value;
                NotifyPropertyChanged(() => CurrentName);
            }
        }
        public string OptimizeForStabilityText { get { return Localization.Translate("Optimize for stability"); } }
        public string OptimizeForStabilityOnlyText { get { return Localization.Translate("Patient simulator is optimized for stability"); } }
        public string OptimizeForStabilityBothText { get { return Localization.Translate("Patient simulator is optimized for both stability and performance"); } }
        public string PlaySoundText { get { return Localization.Translate("Play sound"); } }
        public string NewName
        {
            get { return newName; }
            set
            {
                if (newName == value) return;
                newName = value;
                // Validation runs before the notifications so that IsNameValid and ValidationText
                // are already updated when bindings read them.
                isNameValid = Validate();
                NotifyPropertyChanged(() => IsNameValid);
                NotifyPropertyChanged(() => IsNameChanged);
                NotifyPropertyChanged(() => NewName);
            }
        }
        private void PlayIdentificationSound()
        {
            // The request is dropped, not queued, while the background thread is busy with another
            // item. No done callback is given.
            if (!BackgroundThread.Instance.IsRunning)
                BackgroundThread.Instance.Enqueue(ct => { simMan.PlayIdentificationSound(); }, null);
        }
        public System.Windows.Input.ICommand PlayIdentificationSoundCommand
        {
            get { return new DelegateCommand(o => PlayIdentificationSound()); }
        }
        public string ValidationText
        {
            get { return validationText; }
            set
            {
                if (validationText == value) return;
                validationText = value;
                NotifyPropertyChanged(() => ValidationText);
            }
        }
        private bool Validate()
        {
            // Checks run in order: blank, then format, then the change note. For example, "  "
            // fails the first check and never reaches IsWellFormedName.
            if (string.IsNullOrWhiteSpace(newName))
            {
                ValidationText = Localization.Translate("Patient simulator name can't be empty");
                return false;
            }

            if (!NetworkTools.IsWellFormedName(newName))
            {
                ValidationText = Localization.Translate("Patient simulator name should only include characters a-z, A-Z, 0-9, and -, and be between 1 and 32 characters long");
                return false;
            }

            if (currentName != newName)
                ValidationText = Localization.Translate("Patient simulator name will be changed");
            else
                ValidationText = "";

            return true;
        }
        public bool SetManikinName()
        {
            if (!Validate())
                return false;
            // A valid but unchanged name also returns false, so false means either nothing was
            // sent or sending failed.
            if (newName == currentName)
                return false;
            try
            {
                Log.Info("Changing name of patient simulator '{0}' at {1} to '{2}'", currentName, address, newName);
                // Exceptions from SimMan are logged and reported as false, so callers only see the
                // boolean.
                return simMan.SetManikinName(newName);
            }
            catch (Exception ex)
            {
                Log.Info(ex, string.Format("Unable to change name of patient simulator '{0}' at {1} to '{2}'", currentName, address, newName));
                return false;
            }
        }
        public void CommitAndRestart()
        {
            Log.Info("Commit and restart patient simulator {0}", currentName);
            simMan.CommitAndRestart();
        }
        public void BrowseAndApplyScript()
        {
            simMan.BrowseAndApplyScript();
        }
        public System.Windows.Input.ICommand BrowseAndApplyScriptCommand
        {
            get { return new DelegateCommand(o => BrowseAndApplyScript()); }
        }
        public SimMan.NetworkSpeed CurrentNetworkSpeed { get { return currentNetworkSpeed; } }
        /// <summary>
        /// NotRetrieved means the speed has not been read yet. Every other value counts as
        /// retrieved.
        /// </summary>
        public bool IsOptimizedRetrieved { get { return currentNetworkSpeed != SimMan.NetworkSpeed.NotRetrieved; } }
        /// <summary>
        /// True only after a read that returned neither NotRetrieved nor NotApplicable.
        /// </summary>
        public bool CanOptimize { get { return currentNetworkSpeed != SimMan.NetworkSpeed.NotRetrieved && currentNetworkSpeed != SimMan.NetworkSpeed.NotApplicable; } }
        /// <summary>
        /// True exactly when the read speed is NotApplicable, a case that also makes CanOptimize
        /// false.
        /// </summary>
        public bool IsOptimized { get { return currentNetworkSpeed == SimMan.NetworkSpeed.NotApplicable; } }
        public bool IsOptimizedForStability
        {
            get { return changedNetworkSpeed == SimMan.NetworkSpeed.OptimizedForStability; }
            set
            {
                // Compares against the getter, not the stored enum. While the pending value is
                // NotRetrieved, setting false returns early; setting true writes
                // OptimizedForStability.
                if (IsOptimizedForStability == value)
                    return;
                if (value)
                    changedNetworkSpeed = SimMan.NetworkSpeed.OptimizedForStability;
                else
                    changedNetworkSpeed = SimMan.NetworkSpeed.OptimizedForSpeed;
                NotifyPropertyChanged(() => IsOptimizedForStability);
            }
        }
        public bool IsNetworkSpeedChanged
        {
            get
            {
                // A pending NotRetrieved or NotApplicable never counts as a change. For example,
                // current OptimizedForSpeed with pending OptimizedForStability gives true.
                if (changedNetworkSpeed == SimMan.NetworkSpeed.NotRetrieved || changedNetworkSpeed == SimMan.NetworkSpeed.NotApplicable)
                    return false;
                return currentNetworkSpeed != changedNetworkSpeed;
            }
        }
        public SimMan.NetworkSpeed ChangedNetworkSpeed { get { return changedNetworkSpeed; } }
        public void RetrieveNetworkSpeed()
        {
            // The read runs synchronously on the caller's thread. Resetting the pending value
            // makes IsNetworkSpeedChanged false until the user edits it.
            currentNetworkSpeed = simMan.GetNetworkSpeed();
            changedNetworkSpeed = currentNetworkSpeed;
            NotifyPropertyChanged(() => CurrentNetworkSpeed);
            NotifyPropertyChanged(() => CanOptimize);
            NotifyPropertyChanged(() => IsOptimized);
            NotifyPropertyChanged(() => IsOptimizedRetrieved);
            NotifyPropertyChanged(() => IsOptimizedForStability);
            Log.Info("Network speed for simulator '{0}' at {1} was '{2}'", currentName, address, currentNetworkSpeed);
        }
        public bool ApplyNetworkSpeed()
        {
            // Sends the pending value whether or not it differs from the current one, and returns
            // SimMan's result.
            return simMan.SetNetworkSpeed(changedNetworkSpeed);
        }
        private SimMan simMan;
        private IPAddress address;
        private bool isNameValid;
        private string currentName;
        private string newName;
        private string validationText;
        private SimMan.NetworkSpeed currentNetworkSpeed;
        private SimMan.NetworkSpeed changedNetworkSpeed;
    }
}
