/*
 * A modal name prompt: OK and Cancel set DialogResult, and Enter and Escape press them. The caller
 * reads the typed name from the public text box afterwards, and nothing is checked here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyVoiceConfTest
{
    /// <summary>
    /// Asks for the name an attendee is shown with in a channel window.
    /// </summary>
    public class ChangeAttendeeName : Form
    {
        public TextBox changeAttendeeNameFormNewAttendeeNameTextBox;
        private Label changeAttendeeNameFormLabel;
        private Button changeAttendeeNameFormOkButton;
        private Button changeAttendeeNameFormCancelButton;

        public ChangeAttendeeName()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.changeAttendeeNameFormLabel = new Label();
            this.changeAttendeeNameFormNewAttendeeNameTextBox = new TextBox();
            this.changeAttendeeNameFormOkButton = new Button();
            this.changeAttendeeNameFormCancelButton = new Button();
            this.SuspendLayout();
            // 
            // changeAttendeeNameFormLabel
            // 
            this.changeAttendeeNameFormLabel.AutoSize = true;
            this.changeAttendeeNameFormLabel.Location = new Point(12, 12);
            this.changeAttendeeNameFormLabel.Name = "changeAttendeeNameFormLabel";
            this.changeAttendeeNameFormLabel.Text = Translator.resTranslate("NewAttendeeName");
            // 
            // changeAttendeeNameFormNewAttendeeNameTextBox
            // 
            this.changeAttendeeNameFormNewAttendeeNameTextBox.Location = new Point(12, 34);
            this.changeAttendeeNameFormNewAttendeeNameTextBox.Name = "changeAttendeeNameFormNewAttendeeNameTextBox";
            this.changeAttendeeNameFormNewAttendeeNameTextBox.Size = new Size(260, 20);
            // 
            // changeAttendeeNameFormOkButton
            // 
            this.changeAttendeeNameFormOkButton.DialogResult = DialogResult.OK;
            this.changeAttendeeNameFormOkButton.Location = new Point(116, 66);
            this.changeAttendeeNameFormOkButton.Name = "changeAttendeeNameFormOkButton";
            this.changeAttendeeNameFormOkButton.Size = new Size(75, 24);
            this.changeAttendeeNameFormOkButton.Text = "OK";
            // 
            // changeAttendeeNameFormCancelButton
            // 
            this.changeAttendeeNameFormCancelButton.DialogResult = DialogResult.Cancel;
            this.changeAttendeeNameFormCancelButton.Location = new Point(197, 66);
            this.changeAttendeeNameFormCancelButton.Name = "changeAttendeeNameFormCancelButton";
            this.changeAttendeeNameFormCancelButton.Size = new Size(75, 24);
            this.changeAttendeeNameFormCancelButton.Text = Translator.resTranslate("Cancel");
            // 
            // ChangeAttendeeName
            // 
            this.AcceptButton = this.changeAttendeeNameFormOkButton;
            this.CancelButton = this.changeAttendeeNameFormCancelButton;
            this.ClientSize = new Size(284, 100);
            this.Controls.Add(this.changeAttendeeNameFormLabel);
            this.Controls.Add(this.changeAttendeeNameFormNewAttendeeNameTextBox);
            this.Controls.Add(this.changeAttendeeNameFormOkButton);
            this.Controls.Add(this.changeAttendeeNameFormCancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeAttendeeName";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Translator.resTranslate("ChangeAttendeeName");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
