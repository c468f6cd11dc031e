namespace MyVoiceConfTest
{
    partial class AddAttendeesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddAttendeesForm));
            this.addAttendeesFormAddInstructorButton = new System.Windows.Forms.Button();
            this.addAttendeesFormCancelButton = new System.Windows.Forms.Button();
            this.addAttendeesFormAvailableInstructorsListView = new System.Windows.Forms.ListView();
            this.columnAttendeeName = new System.Windows.Forms.ColumnHeader();
            this.columnChannelType = new System.Windows.Forms.ColumnHeader();
            this.columnAttendeeAddress = new System.Windows.Forms.ColumnHeader();
            this.SearchButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // addAttendeesFormAddInstructorButton
            // 
            resources.ApplyResources(this.addAttendeesFormAddInstructorButton, "addAttendeesFormAddInstructorButton");
            this.addAttendeesFormAddInstructorButton.Name = "addAttendeesFormAddInstructorButton";
            this.addAttendeesFormAddInstructorButton.UseVisualStyleBackColor = true;
            this.addAttendeesFormAddInstructorButton.Click += new System.EventHandler(this.addButtonClick);
            // 
            // addAttendeesFormCancelButton
            // 
            resources.ApplyResources(this.addAttendeesFormCancelButton, "addAttendeesFormCancelButton");
            this.addAttendeesFormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.addAttendeesFormCancelButton.Name = "addAttendeesFormCancelButton";
            this.addAttendeesFormCancelButton.UseVisualStyleBackColor = true;
            this.addAttendeesFormCancelButton.Click += new System.EventHandler(this.cancelButtonClick);
            // 
            // addAttendeesFormAvailableInstructorsListView
            // 
            resources.ApplyResources(this.addAttendeesFormAvailableInstructorsListView, "addAttendeesFormAvailableInstructorsListView");
            this.addAttendeesFormAvailableInstructorsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnAttendeeName,
            this.columnChannelType,
            this.columnAttendeeAddress});
            this.addAttendeesFormAvailableInstructorsListView.FullRowSelect = true;
            this.addAttendeesFormAvailableInstructorsListView.Name = "addAttendeesFormAvailableInstructorsListView";
            this.addAttendeesFormAvailableInstructorsListView.UseCompatibleStateImageBehavior = false;
            this.addAttendeesFormAvailableInstructorsListView.View = System.Windows.Forms.View.Details;
            this.addAttendeesFormAvailableInstructorsListView.DoubleClick += new System.EventHandler(this.addAttendeesListViewDoubleClick);
            // 
            // columnAttendeeName
            // 
            resources.ApplyResources(this.columnAttendeeName, "columnAttendeeName");
            // 
            // columnChannelType
            // 
            resources.ApplyResources(this.columnChannelType, "columnChannelType");
            // 
            // columnAttendeeAddress
            // 
            resources.ApplyResources(this.columnAttendeeAddress, "columnAttendeeAddress");
            // 
            // SearchButton
            // 
            resources.ApplyResources(this.SearchButton, "SearchButton");
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.UseVisualStyleBackColor = true;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // AddAttendeesForm
            // 
            this.AcceptButton = this.addAttendeesFormAddInstructorButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.addAttendeesFormCancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.addAttendeesFormAvailableInstructorsListView);
            this.Controls.Add(this.addAttendeesFormCancelButton);
            this.Controls.Add(this.addAttendeesFormAddInstructorButton);
            this.Name = "AddAttendeesForm";
            this.VisibleChanged += new System.EventHandler(this.AddAttendeesForm_VisibleChanged);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button addAttendeesFormAddInstructorButton;
        private System.Windows.Forms.Button addAttendeesFormCancelButton;
        private System.Windows.Forms.ListView addAttendeesFormAvailableInstructorsListView;
        private System.Windows.Forms.ColumnHeader columnAttendeeName;
        private System.Windows.Forms.ColumnHeader columnChannelType;
        private System.Windows.Forms.ColumnHeader columnAttendeeAddress;
        private System.Windows.Forms.Button SearchButton;
    }
}
