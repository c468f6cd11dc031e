/*
 * Shows a topmost warning dialog with up to two buttons and a checkbox, and remembers the user's
 * choice in the current user's registry under a value named by the caller's unique name. Callers
 * construct it, optionally call set, then call showMeModal, which checks the stored choice first
 * and shows the dialog only when none is stored. A button click stores its choice only if the
 * checkbox is ticked, records the result and hides the form. Resizing the message label sets the
 * form width and the button positions.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SapsCommonResources {
    internal partial class MessageBoxWithCheckbox : Form {

        private RegistryKey myRegKey;
        private static string regKeyName = @"Software\Zalrevel\userdata\customMessageBox";
        private string uniqueName;
        /// <summary>
        /// Stays DialogResult.None if the form is dismissed without either button being clicked.
        /// </summary>
        private DialogResult returnValue;
        private int offset = 25;

        public MessageBoxWithCheckbox(Form parent, string _uniqueName) {
            uniqueName = _uniqueName;
            InitializeComponent();
            this.Owner = parent;
            setGUIVariables();
        }

        private void setGUIVariables() {
            iconBox.Image = SystemIcons.Exclamation.ToBitmap();
            myCheckBox.Text = SapsCommonResources.Translator.gettextTranslate("Don't show this warning again", false);
        }

        public void set(string _caption, string _message, string _button1Text, string _button2Text, string checkboxText, Icon _icon) {
            this.Text = _caption;
            this.message.Text = _message;

            if (_button1Text == null) {
                this.customButton1.Visible = false;
            } else {
                this.customButton1.Visible = true;
                this.customButton1.Text = _button1Text;
            }
            this.customButton2.Text = _button2Text;

            // _icon must not be null, because ToBitmap is called on it directly.
            iconBox.Image = _icon.ToBitmap();

            this.myCheckBox.Text = checkboxText;
        }

        /// <summary>
        /// A stored true returns OK and a stored false returns Cancel, both without showing the
        /// form.
        /// </summary>
        public DialogResult showMeModal() {
            bool? ok = showThisDialog();
            if (ok == null) {
                this.ShowDialog();
                return this.returnValue;
            } else if (ok == false) {
                return DialogResult.Cancel;
            } else {
                return DialogResult.OK;
            }
        }

        public bool? showThisDialog() {
            object regKeyValue = null;
            try {
                myRegKey = Registry.CurrentUser.CreateSubKey(regKeyName);
                // A missing value yields "notSetYet", which matches neither branch below, so the
                // caller shows the dialog.
                regKeyValue = myRegKey.GetValue(uniqueName, "notSetYet");
                myRegKey.Close();
            } catch (Exception) { }

            // A registry error leaves this null, so the dialog is shown rather than skipped.
            if (regKeyValue == null) {
                return null;
            }

            // Lowercased because setRegKey writes bool.ToString(), which gives "True" or "False".
            if (regKeyValue.ToString().ToLower() == "true") {
                return true;
            } else if (regKeyValue.ToString().ToLower() == "false") {
                return false;
            } else {
                return null;
            }
        }

        private void setRegKey(bool newValue) {
            try {
                myRegKey = Registry.CurrentUser.CreateSubKey(regKeyName);
                myRegKey.SetValue(uniqueName, newValue.ToString());
                myRegKey.Close();
            } catch (Exception) { }
        }

        public static void clearAllRegKeys() {
            try {
                // Removes every remembered choice at once, so every dialog prompts again.
                Registry.CurrentUser.DeleteSubKeyTree(regKeyName);
            } catch (Exception) { }
        }

        private void customButton1_Click(object sender, EventArgs e) {
            if (myCheckBox.Checked) {
                setRegKey(true);
            }
            returnValue = DialogResult.OK;
            this.Hide();
        }

        private void customButton2_Click(object sender, EventArgs e) {
            if (myCheckBox.Checked) {
                setRegKey(false);
            }
            returnValue = DialogResult.Cancel;
            this.Hide();
        }

        private void message_SizeChanged(object sender, EventArgs e) {
            // For example, a label at X 60 that is 400 wide gives a width of 485; narrower results
            // are raised to 344.
            this.Width = message.Location.X + message.Width + offset;
            if (this.Width < 344) {
                this.Width = 344;
            }
            // Puts the two buttons either side of the form's centre with a 4 pixel gap between
            // them.
            customButton1.Left = (this.Width / 2) - customButton1.Width - 2;
            customButton2.Left = customButton1.Right + 2;
        }

    }
}
