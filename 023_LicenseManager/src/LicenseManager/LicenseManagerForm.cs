/*
 * Shows the licenses held in a Licenses store in a grid, and lets the user enter or remove keys.
 * On load the store is read and merged. UpdateAll then gathers every purchasable package for each
 * licensed installation and may offer to run a hardware-id repair tool. It then calls UpdateTable
 * and UpdateLabels to rebuild the grid and the summary labels. UpdateTable reads the package list
 * that UpdateAll fills, so it must run after that list is rebuilt. The "show only activated"
 * checkbox and the activate dialog both start this full refresh again.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LicenseManager.Properties;
using NetLicenses;
using Simbox.Client;
using SapsCommonResources;

#endregion

namespace LicenseManager
{
    public class LicenseManagerForm : Form
    {
        /// <summary>
        /// Passed on to EnterLicenseKey, so keys entered there land in the same store this form
        /// reads on every refresh.
        /// </summary>
        private Licenses licenses;
        /// <summary>
        /// Rebuilt at the start of each UpdateAll and read by UpdateTable, which adds placeholder
        /// rows from it for packages that have no key.
        /// </summary>
        private List<NetLicensesPackageItem> allNetLicensesPackages;

        private IContainer components;
        private Button activateButton;
        private Button exitButton;
        private DataGridView licenseDataGridView;
        private Label label2;
        private Label machineIdLabel;
        private Label licenseLabel;
        private CheckBox showOnlyActivatedLicenses;
        private PictureBox helpPictureBox;
        private DataGridViewTextBoxColumn Product;
        private DataGridViewTextBoxColumn Available_licenses;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn Days_remaining;
        private DataGridViewTextBoxColumn Key;

        /// <summary>
        /// The resize setting and the background colour below run after InitializeComponent, so
        /// they override the designer's values for both.
        /// </summary>
        public LicenseManagerForm(Licenses _licenses)
        {
            licenses = _licenses;
            InitializeComponent();
            Text = Resources.ProgramName;
            licenseDataGridView.AllowUserToResizeColumns = true;
            BackColor = CommonStyles.SAPSBlack;

            licenseLabel.Text = Resources.NotLicensedToRunAManikin;

            Help.EnableHelp(this, "licenseManagerHelp", null); // will use html with same name as chm file minus extension
        }


        /// <summary>
        /// Lists every (product, payload, package) combination that can be bought for one product,
        /// with the Verbose and Custom payloads left out. Example: a product whose remaining two
        /// payloads hold three and one packages yields four items.
        /// </summary>
        private static IEnumerable<NetLicensesPackageItem> GetAllNetLicensesPackages(Licenses licenses, String product)
        {
            licenses.packageToString((Package) (-1));

            List<PayloadMacro> payloads = licenses.getPayloadsInProduct(product);

            // Removing Verbose and Custom payloads because they shouldn't be shown since we can't buy a custom or verbose license
            if (payloads.Contains(PayloadMacro.Verbose)) payloads.Remove(PayloadMacro.Verbose);
            if (payloads.Contains(PayloadMacro.Custom)) payloads.Remove(PayloadMacro.Custom);

            var result = new List<NetLicensesPackageItem>();

            foreach (PayloadMacro payload in payloads)
            {
                foreach (Package package in licenses.getPackagesInPayload(product, payload))
                {
                    result.Add(new NetLicensesPackageItem(product, payload, package));
                }
            }
            return result;
        }

        /// <summary>
        /// The class each license gets in UpdateTable. Only TimeLimited and Unlimited pass the
        /// activated-only filter. Invalid replaces any other state when an activated license fails
        /// a machine check.
        /// </summary>
        enum LicenseState { NoLicense, Invalid, Expired, TimeLimited, Unlimited };
        
        private void LicensesOverviewForm_Load(object sender, EventArgs e)
        {
            // Selection colours are set equal to the normal colours, so a selected row is not
            // highlighted.
            licenseDataGridView.DefaultCellStyle.SelectionBackColor = licenseDataGridView.DefaultCellStyle.BackColor;
            licenseDataGridView.DefaultCellStyle.SelectionForeColor = licenseDataGridView.DefaultCellStyle.ForeColor;
            // The store is loaded before the merge check and before UpdateAll reads it.
            licenses.load();
            if (licenses.needNewPackagesMerge()) // need to merge new licenses in store?
                licenses.newPackagesMerge(); // that will trigger saving store, if needed (also hardware Id created if needed)

            // UpdateAll runs here and again through the handler, and setting Checked may also
            // raise CheckedChanged. The explicit handler call makes sure the grid is refreshed
            // with the filter on, even when the box was already checked and no event fires.
            UpdateAll();
            showOnlyActivatedLicenses.Checked = true;
            showOnlyActivatedLicenses_CheckedChanged(ShowOnlyActivatedLicenses, new EventArgs());
        }

        
        private string GetSelectedStatus()
        {
            // Index 2 is the Status cell, in the order Row.toArray writes cells. This assumes at
            // least one row is selected.
            return licenseDataGridView.SelectedRows[0].Cells[2].Value.ToString();
        }

        private string GetSelectedKey()
        {
            // Index 4 is the Key cell, in Row.toArray order. The caller must first check that a
            // row is selected.
            return licenseDataGridView.SelectedRows[0].Cells[4].Value.ToString();
        }

        /// <summary>
        /// The store is written whether the key dialog returned OK or not. A false return and any
        /// exception both show the admin-rights message, and the grid is refreshed in every case.
        /// </summary>
        private void activateButton_Click(object sender, EventArgs e)
        {
            var enterLicenseKeyForm = new EnterLicenseKey(licenses);
            if (enterLicenseKeyForm.ShowDialog() == DialogResult.OK)
            {
                var activatedLicenseForm = new LicenseActivatedForm();
                activatedLicenseForm.ShowDialog();
            }

            try
            {
                if (!licenses.store())
                {
                    MessageBox.Show(Resources.UnableToStoreLicenseDueToMissingAdminRights, Application.ProductName);
                }
            }
            catch
            {
                MessageBox.Show(Resources.UnableToStoreLicenseDueToMissingAdminRights, Application.ProductName);
            }

            UpdateAll();
        }

        /// <summary>
        /// One grid line before display. Only five fields reach the grid through toArray. productId
        /// and packageId are also used in UpdateTable to tell whether a purchasable package already
        /// has a row.
        /// </summary>
        public class Row
        {
            public string productName, productId, packageId, payloadId, name, key, status, machineId, daysRemaining;

            public Row(string _productName, string _ProductId, string _PackageId, string _PayloadId, string _name,
                       string _key, string _status, string _machineId, string _daysRemaining)
            {
                productName = _productName;
                productId = _ProductId;
                packageId = _PackageId;
                payloadId = _PayloadId;
                name = _name;
                key = _key;
                status = _status;
                machineId = _machineId;
                daysRemaining = _daysRemaining;
            }

            /// <summary>
            /// The order must match the grid columns Product, Available_licenses, Status,
            /// Days_remaining, Key, and the cell indexes used by GetSelectedStatus and
            /// GetSelectedKey.
            /// </summary>
            public string[] toArray()
            {
                return new[] {productName, name, status, daysRemaining, key};
            }
        }

        /// <summary>
        /// Rebuilds the purchasable-package list from each licensed installation, then checks
        /// hardware ids, then redraws the table and labels. Two installations of the same product
        /// add the same items twice. UpdateTable still shows one row per package, because its
        /// existence check also sees the rows it has just added.
        /// </summary>
        private void UpdateAll()
        {
            allNetLicensesPackages = new List<NetLicensesPackageItem>();
            foreach (LicensedInstallationInformation licensedInstallationInformation in licenses.LicensedInstallationInformationList)
            {
                foreach (NetLicensesPackageItem netLicensesPackageItem in GetAllNetLicensesPackages(licenses, licensedInstallationInformation.Product))
                {
                    allNetLicensesPackages.Add(netLicensesPackageItem);
                }
            }

            foreach (var licensedInstallationInformation in licenses.LicensedInstallationInformationList)
            {
                var licensedAppVersion = licenses.GetLicensedAppVersion(licensedInstallationInformation);
                // The && chain stops before MessageBox unless all of these hold: the licensed
                // version is known, it is at least the first version using store-based hardware
                // ids, an alternative device is named, and SimboxManager does not find that
                // device. Because UpdateAll runs on every refresh, the question can come back on a
                // later refresh while the device is still not found.
                if (licensedAppVersion != null &&
                    licensedAppVersion >= licensedInstallationInformation.FirstVersionWithSimStoreBasedHardwareId &&
                    licensedInstallationInformation.UseAlternativeSimboxDevice != "" &&
                    !SimboxManager.HasDeviceId(licensedInstallationInformation.UseAlternativeSimboxDevice) &&
                    MessageBox.Show(Resources.DoYouWantToRecreateHardwareId, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The repair tool is looked for in a tools folder beside the executable. If it
                    // is missing nothing happens. Otherwise the device id is passed as its
                    // argument, and the form waits for it to exit before redrawing.
                    var path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"tools\simbox_repair.exe"));
                    if (File.Exists(path))
                    {
                        var process = Process.Start(path, licensedInstallationInformation.UseAlternativeSimboxDevice);
                        process.WaitForExit();
                    }
                }
            }
            
            // UpdateTable must run after the package list above is rebuilt, because it reads that
            // list.
            UpdateTable();
            UpdateLabels();
        }

        /// <summary>
        /// Builds one row per non-deleted license in the store. When the filter is off it then adds
        /// one placeholder row per purchasable package that has no row yet. Finally it replaces the
        /// grid contents.
        /// </summary>
        private void UpdateTable()
        {
            var rows = new List<Row>();
            var acquiredPackages = new Dictionary<Package, LicenseState>();
            var acquiredPackagesActivationStatus = new Dictionary<Package, bool>();

            foreach (LicenseInfo licenseInfo in licenses.allPackages())
            {
                if (licenseInfo.deleted) continue;

                LicenseState licenseState = LicenseState.NoLicense;

                string daysRemaining;
                string status = Resources.NotActivated;
                // An int.MaxValue in daysRemaining marks a license with no end date; smaller
                // values are time-limited. Example: -3 gives Expired, with "Expired" plus the end
                // date in the days column. 0 or 12 give TimeLimited, with the number shown and the
                // status taken from the activated flag.
                if (licenseInfo.daysRemaining < int.MaxValue)
                {
                    var date = new DateTime(licenseInfo.year, licenseInfo.month, licenseInfo.day);
                    if (licenseInfo.daysRemaining < 0)
                    {
                        status = Resources.Expired;
                        daysRemaining = Resources.Expired + " " + date.ToShortDateString();
                        licenseState = LicenseState.Expired;
                    }
                    else
                    {
                        status = licenseInfo.activated ? Resources.Activated : Resources.NotActivated;
                        daysRemaining = licenseInfo.daysRemaining.ToString();
                        licenseState = LicenseState.TimeLimited;
                    }
                }
                else
                {
                    // An unlimited key shows the Unlimited text only when activated; otherwise the
                    // days column is empty. The state is Unlimited in both cases.
                    if (licenseInfo.activated)
                    {
                        status = Resources.Activated;
                        daysRemaining = Resources.Unlimited;
                    }
                    else
                    {
                        status = Resources.NotActivated;
                        daysRemaining = "";
                    }
                    licenseState = LicenseState.Unlimited;
                }
                
                // Machine checks change the status text only for activated licenses. A wrong
                // machine id is reported before a wrong legacy id, and either one sets the state
                // to Invalid.
                if (licenseInfo.activated)
                {
                    if (!licenseInfo.validMachine)
                    {
                        status = string.Format(Resources.ComputerIDError1, licenseInfo.machineId);
                        licenseState = LicenseState.Invalid;
                    }
                    else if (!licenseInfo.validLegacyMachine)
                    {
                        status = string.Format(Resources.ComputerLegacyIDError1, licenseInfo.machineId);
                        licenseState = LicenseState.Invalid;
                    }
                }
                
                // Machine ids of zero or less show as "-". The string is stored in the row but is
                // not one of the displayed cells.
                string machineIdString = "-";
                if (licenseInfo.machineId > 0)
                    machineIdString = licenseInfo.machineId + " (" +
                                      (licenseInfo.validMachine ? Resources.Valid : Resources.Invalid) + ")";

                //Only show activated licenses
                if (ShowOnlyActivatedLicenses && ((licenseState != LicenseState.TimeLimited &&
                                                   licenseState != LicenseState.Unlimited) || !licenseInfo.activated))
                    continue;

                // Rows reaching this point have passed the filter above: with it on, only
                // activated TimeLimited or Unlimited licenses remain, so expired and invalid ones
                // are hidden. For each package the dictionaries keep the entry of the first
                // activated license seen. Until one appears, each later license of that package
                // overwrites the entry.
                if (!acquiredPackagesActivationStatus.ContainsKey(licenseInfo.packageId) ||
                    !acquiredPackagesActivationStatus[licenseInfo.packageId])
                {
                    acquiredPackagesActivationStatus[licenseInfo.packageId] = licenseInfo.activated;
                    acquiredPackages[licenseInfo.packageId] = licenseState;
                }

                // Display names come from the store: the package name from payload and package,
                // and the product from program code and payload.
                var name = licenses.packageToString(licenseInfo.payloadMacro, licenseInfo.packageId);
                var currentProduct = licenses.getProductFromInfo(licenseInfo.programCode, licenseInfo.payloadMacro);
                var productName = licenses.productToString(currentProduct);
                rows.Add(new Row(productName, currentProduct, licenseInfo.packageId.ToString(), licenseInfo.payloadMacro.ToString(), name, licenseInfo.key, status, machineIdString, daysRemaining));
            }

            // Placeholder rows with an empty key and the NotActive status appear only when the
            // filter is off.
            if (!ShowOnlyActivatedLicenses)
            {
                foreach (NetLicensesPackageItem netLicensesPackageItem in allNetLicensesPackages)
                {
                    string name = licenses.packageToString(netLicensesPackageItem.Payload, netLicensesPackageItem.Package);

                    bool exists = false;
                    foreach (Row row in rows)
                    {                        
                        // A package counts as present when a row has the same package id text and
                        // the same product id. Placeholders added in this loop are checked too, so
                        // duplicate items in allNetLicensesPackages still give a single row.
                        if (row.packageId == netLicensesPackageItem.Package.ToString() && row.productId == netLicensesPackageItem.Product)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                    {
                        rows.Add(new Row(licenses.productToString(netLicensesPackageItem.Product),
                                         netLicensesPackageItem.Product, netLicensesPackageItem.Package.ToString(),
                                         netLicensesPackageItem.Payload.ToString(), name, "", Resources.NotActive, "",
                                         ""));
                    }
                }
            }

            // The grid is cleared and refilled from scratch on every refresh, so the current
            // selection is lost.
            licenseDataGridView.Rows.Clear();
            foreach (Row row in rows)
            {
                licenseDataGridView.Rows.Add(row.toArray());
            }
        }

        /// <summary>
        /// Shows the machine id. It then lists those acquirable packages that are ELS, FEMale,
        /// FEMaleSide, GUI or AutoDebriefingViewer, removing duplicates by display text and joining
        /// the names with ", ". An empty list restores the not-licensed text.
        /// </summary>
        private void UpdateLabels()
        {
            machineIdLabel.Text = licenses.getMachineId().ToString();

            Package[] acquiredPackages = licenses.acquirablePackages();


            var acquiredPackageNames = new List<string>();
            foreach (Package package in acquiredPackages)
            {
                if (package == Package.ELS || package == Package.FEMale || package == Package.FEMaleSide || package == Package.GUI || package == Package.AutoDebriefingViewer)
                {
                    var license =
                        licenses.packageToString(package);
                    if (!acquiredPackageNames.Contains(license))
                        acquiredPackageNames.Add(license);
                }
            }
            if (acquiredPackageNames.Count > 0)
                licenseLabel.Text = Resources.LicensedToRunTheFollowingManikins + " " +
                                    string.Join(", ", acquiredPackageNames.ToArray());
            else
                licenseLabel.Text = Resources.NotLicensedToRunAManikin;
        }

        /// <summary>
        /// Does nothing without a selected row. After confirmation, the key from column 4 is
        /// deleted, the store is written and the whole form is refreshed.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (licenseDataGridView.SelectedRows.Count > 0)
            {
                var key = GetSelectedKey();
                if (MessageBox.Show(string.Format(Resources.AreYouSureYouWantToDeactivateLicenseKey1, key),
                                    Resources.DeactivateLicenseKey, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    licenses.deleteKey(key);
                    licenses.store();
                    UpdateAll();
                }
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Read live from the checkbox, so UpdateTable always filters by the box's current state.
        /// </summary>
        private bool ShowOnlyActivatedLicenses
        {
            get { return showOnlyActivatedLicenses.Checked; }
        }

        /// <summary>
        /// Any change of the box rebuilds everything, including the hardware-id check in UpdateAll.
        /// </summary>
        private void showOnlyActivatedLicenses_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }

        public static void ShowHelp()
        {
        }

        private void HelpPictureBox_Click(object sender, EventArgs e)
        {
            // Opens the help with no topic, whereas the manual activation dialog passes one.
            Help.ShowHelp("licenseManagerHelp", null);
        }

       
        protected string GetProductName(string product)
        {
            return licenses.productToString(product);
        }

        /// <summary>
        /// components is disposed only when disposing is true, that is when called from Dispose and
        /// not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; texts and positions come from the form's resources. Enter triggers
        /// activate through AcceptButton, and Escape triggers the exit button through CancelButton,
        /// which also carries DialogResult.OK. The Load handler is attached here, so
        /// LicensesOverviewForm_Load runs when the form is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LicenseManagerForm));
            var rowHeadersCellStyle = new DataGridViewCellStyle();
            this.activateButton = new Button();
            this.exitButton = new Button();
            this.licenseDataGridView = new DataGridView();
            this.Product = new DataGridViewTextBoxColumn();
            this.Available_licenses = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.Days_remaining = new DataGridViewTextBoxColumn();
            this.Key = new DataGridViewTextBoxColumn();
            this.label2 = new Label();
            this.machineIdLabel = new Label();
            this.licenseLabel = new Label();
            this.showOnlyActivatedLicenses = new CheckBox();
            this.helpPictureBox = new PictureBox();
            ((ISupportInitialize) (this.licenseDataGridView)).BeginInit();
            ((ISupportInitialize) (this.helpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new EventHandler(this.activateButton_Click);
            // 
            // exitButton
            // 
            resources.ApplyResources(this.exitButton, "exitButton");
            this.exitButton.DialogResult = DialogResult.OK;
            this.exitButton.Name = "exitButton";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // licenseDataGridView
            // 
            this.licenseDataGridView.AllowUserToAddRows = false;
            this.licenseDataGridView.AllowUserToDeleteRows = false;
            this.licenseDataGridView.AllowUserToResizeColumns = false;
            this.licenseDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.licenseDataGridView, "licenseDataGridView");
            this.licenseDataGridView.BackgroundColor = Color.WhiteSmoke;
            this.licenseDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.licenseDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.licenseDataGridView.Columns.AddRange(new DataGridViewColumn[]
                {
                    this.Product,
                    this.Available_licenses,
                    this.Status,
                    this.Days_remaining,
                    this.Key
                });
            this.licenseDataGridView.MultiSelect = false;
            this.licenseDataGridView.Name = "licenseDataGridView";
            this.licenseDataGridView.ReadOnly = true;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = Color.WhiteSmoke;
            rowHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.licenseDataGridView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.licenseDataGridView.RowHeadersVisible = false;
            this.licenseDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // Product
            // 
            resources.ApplyResources(this.Product, "Product");
            this.Product.Name = "Product";
            this.Product.ReadOnly = true;
            // 
            // Available_licenses
            // 
            this.Available_licenses.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Available_licenses.FillWeight = 1F;
            resources.ApplyResources(this.Available_licenses, "Available_licenses");
            this.Available_licenses.Name = "Available_licenses";
            this.Available_licenses.ReadOnly = true;
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // Days_remaining
            // 
            resources.ApplyResources(this.Days_remaining, "Days_remaining");
            this.Days_remaining.Name = "Days_remaining";
            this.Days_remaining.ReadOnly = true;
            // 
            // Key
            // 
            resources.ApplyResources(this.Key, "Key");
            this.Key.Name = "Key";
            this.Key.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.WhiteSmoke;
            this.label2.Name = "label2";
            // 
            // machineIdLabel
            // 
            resources.ApplyResources(this.machineIdLabel, "machineIdLabel");
            this.machineIdLabel.ForeColor = Color.WhiteSmoke;
            this.machineIdLabel.Name = "machineIdLabel";
            // 
            // licenseLabel
            // 
            resources.ApplyResources(this.licenseLabel, "licenseLabel");
            this.licenseLabel.ForeColor = Color.WhiteSmoke;
            this.licenseLabel.Name = "licenseLabel";
            // 
            // showOnlyActivatedLicenses
            // 
            resources.ApplyResources(this.showOnlyActivatedLicenses, "showOnlyActivatedLicenses");
            this.showOnlyActivatedLicenses.ForeColor = Color.WhiteSmoke;
            this.showOnlyActivatedLicenses.Name = "showOnlyActivatedLicenses";
            this.showOnlyActivatedLicenses.UseVisualStyleBackColor = true;
            this.showOnlyActivatedLicenses.CheckedChanged += new EventHandler(this.showOnlyActivatedLicenses_CheckedChanged);
            // 
            // helpPictureBox
            // 
            resources.ApplyResources(this.helpPictureBox, "helpPictureBox");
            this.helpPictureBox.BackColor = Color.FromArgb(51, 51, 51);
            this.helpPictureBox.Image = Resources.Help;
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.TabStop = false;
            this.helpPictureBox.Click += new EventHandler(this.HelpPictureBox_Click);
            // 
            // LicenseManagerForm
            // 
            this.AcceptButton = this.activateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.CancelButton = this.exitButton;
            this.Controls.Add(this.helpPictureBox);
            this.Controls.Add(this.licenseLabel);
            this.Controls.Add(this.showOnlyActivatedLicenses);
            this.Controls.Add(this.machineIdLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.licenseDataGridView);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.activateButton);
            this.Name = "LicenseManagerForm";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Load += new EventHandler(this.LicensesOverviewForm_Load);
            ((ISupportInitialize) (this.licenseDataGridView)).EndInit();
            ((ISupportInitialize) (this.helpPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One purchasable (product, payload, package) triple produced by
        /// GetAllNetLicensesPackages. The parameterless constructor leaves Product null and both
        /// enums at their default values.
        /// </summary>
        private class NetLicensesPackageItem
        {
            public NetLicensesPackageItem(){}
            
            public NetLicensesPackageItem(string aProduct, PayloadMacro aPayload, Package aPackage)
            {
                Payload = aPayload;
                Package = aPackage;
                Product = aProduct;
            }
            
            public String Product { get; set; }
            public PayloadMacro Payload { get; set; }
            public Package Package { get; set; }
        }
    }
}
