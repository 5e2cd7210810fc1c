/*
 * Lists the modules found on one network adapter and runs each scan on a background thread. The
 * owning code does all device and storage work through the public events. On load the form
 * translates its texts, asks FindNIC for an adapter and, if one is found, starts a scan; Change,
 * Config one and Config all start another scan only when their handler returns true. ScanModules
 * switches the ScanMode property, whose setter moves to the UI thread through Invoke to drive the
 * flashing status label, the cursor and the button states, and DisplayModuleInfo draws the results
 * the same way. The additional-address list is refilled from ExtIPAddresses after every add or
 * remove, and the index the handler returns picks the row to select.
 */
#region Using directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using MELDEVO;

#endregion

namespace MELDEVO.Dialogs
{
    /// <summary>
    /// Dialog that lists the modules found through one network adapter. The owner does the
    /// scanning, configuring and address storage through the events below.
    /// </summary>
    public class DlgScanModules : Form
    {
        #region Fields

        /// <summary>
        /// True from the start of a scan until its results are shown. UpdateTextFlashing reads the
        /// field directly, while UpdateFormControls reads it through ScanMode.
        /// </summary>
        bool m_scanMode;

        /// <summary>
        /// Translated display strings, filled in the Load handler; they hold null before Load runs.
        /// </summary>
        private string NONE;
        private string PERFORMING_SCAN;
        private string MODULES_FOUND;

        /// <summary>
        /// Drives the red and yellow blinking of the status label. UpdateTextFlashing keeps Enabled
        /// equal to m_scanMode.
        /// </summary>
        private System.Timers.Timer m_flashingTimer;

        /// <summary>
        /// Signatures that let the display methods re-enter themselves through Invoke when they are
        /// called from the scan thread.
        /// </summary>
        private delegate void DisplayModuleInfoDelegate(ListModuleInfo listModuleInfo);
        private delegate void UpdateTextFlashingDelegate();
        private delegate void UpdateFormControlsEventHandler();

        #endregion

        #region Events

        /// <summary>
        /// Raised on the background scan thread, not on the UI thread.
        /// </summary>
        public delegate ListModuleInfo ScanAndAnalyseEventHandler();
        public event ScanAndAnalyseEventHandler ScanAndAnalyse;

        /// <summary>
        /// The handler writes the chosen adapter name into NICname. A true return lets Load show
        /// that name and start a scan; false makes Load close the form.
        /// </summary>
        public delegate bool FindNICEventHandler(ref string NICname);
        public event FindNICEventHandler FindNIC;

        /// <summary>
        /// Receives the name currently shown and may replace it; true makes the click handler show
        /// the new name and rescan.
        /// </summary>
        public delegate bool ChangeNICEventHandler(ref string NICname);
        public event ChangeNICEventHandler ChangeNIC;

        /// <summary>
        /// Raised by the Close button before the dialog result closes the form.
        /// </summary>
        public delegate void CloseScanDlgEventHandler();
        public event CloseScanDlgEventHandler CloseScanDlg;

        /// <summary>
        /// A true return starts a rescan, so the list shows the modules' new state.
        /// </summary>
        public delegate bool ConfigAllEventHandler();
        public event ConfigAllEventHandler ConfigAll;

        /// <summary>
        /// The index is the selected row's position. Rows are added in the order the last
        /// ListModuleInfo was enumerated, so it is also the module's position in that list.
        /// </summary>
        public delegate bool ConfigOneEventHandler(int index);
        public event ConfigOneEventHandler ConfigOne;

        /// <summary>
        /// DisplayExtIPAddresses shows the strings in the returned order, so row indices passed to
        /// RemoveExtIPAddress count in this order.
        /// </summary>
        public delegate List<string> ExtIPAddressesEventHandler();
        public event ExtIPAddressesEventHandler ExtIPAddresses;

        /// <summary>
        /// Returns the row index to select after the list is refilled, or -1 for none.
        /// </summary>
        public delegate int AddExtIPAddressEventHandler(string newIPAddress);
        public event AddExtIPAddressEventHandler AddExtIPAddress;

        /// <summary>
        /// Gets the selected row's index and returns the index to select afterwards, or -1.
        /// </summary>
        public delegate int RemoveExtIPAddressEventHandler(int index);
        public event RemoveExtIPAddressEventHandler RemoveExtIPAddress;

        #endregion

        #region Private properties

        /// <summary>
        /// Setting it updates the status text and timer first, then the buttons. Each update method
        /// marshals itself to the UI thread, so the setter works from the scan thread.
        /// </summary>
        bool ScanMode
        {
            set
            {
                m_scanMode = value;
                UpdateTextFlashing();
                UpdateFormControls();
            }

            get { return m_scanMode; }
        }

        #endregion

        #region Constructor

        public DlgScanModules()
        {
            // Must run before the timer setup, because the timer and the update methods use the
            // controls it creates.
            InitializeComponent();

            // Fires every 200 ms, on this form's thread. It stays disabled until UpdateTextFlashing
            // enables it for a scan.
            m_flashingTimer = new System.Timers.Timer(200);
            m_flashingTimer.SynchronizingObject = this;
            m_flashingTimer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);

            // Sets the field directly instead of the property, so no Invoke or control update
            // happens before the form's handle exists.
            m_scanMode = false;
        }

        #endregion

        #region Methods

        private void StartScanThread()
        {
            // Each call starts a new thread running ScanModules.
            System.Threading.Thread thread = new System.Threading.Thread(ScanModules);
            // A background thread does not keep the process alive when the application exits.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the background scan thread. Each ScanMode assignment goes through Invoke, which
        /// blocks until the UI thread has applied it, so the buttons are disabled before
        /// ScanAndAnalyse starts and re-enabled only after the results are shown.
        /// </summary>
        private void ScanModules()
        {
            // Buttons are disabled and the status starts flashing before the owner's scan is
            // called.
            ScanMode = true;

            // Do the actual scan
            ListModuleInfo listModuleInfos = ScanAndAnalyse();

            // Display the list of module info just found
            DisplayModuleInfo(listModuleInfos);

            // ScanMode is cleared before the report opens, so the buttons and cursor are restored
            // while the report is on screen.
            ScanMode = false;

            // Is at least one module has an invalid IP address display report
            if (listModuleInfos.ModulesWithInvalidIPAddress.Count > 0)
            {
                // The report is created and shown on the scan thread. ShowDialog blocks that
                // thread until the report closes, and the thread then ends.
                DlgScanReport dlgScanReport = new DlgScanReport(listModuleInfos.ModulesWithInvalidIPAddress);
                dlgScanReport.ShowDialog();
                dlgScanReport.Dispose();
            }
        }

        private void UpdateFormControls()
        {
            // Called from UI event handlers and from the scan thread through the ScanMode setter.
            // Invoke runs this same method on the UI thread and waits for it to finish.
            if (this.InvokeRequired == true)
            {
                UpdateFormControlsEventHandler method = new UpdateFormControlsEventHandler(UpdateFormControls);
                Invoke(method, new object[] { });
            }
            else
            {
                // Change, Scan and Close are enabled exactly when no scan is running.
                _buttonChangeNIC.Enabled = ScanMode == false;
                _buttonScan.Enabled = ScanMode == false;
                _buttonClose.Enabled = ScanMode == false;

                _buttonAddIP.Enabled = ScanMode == false;
                // Remove needs focus in the additional-address list and exactly one selected row.
                // The Enter handlers re-run this method when focus moves between the lists.
                _buttonRemoveIP.Enabled = ScanMode == false && _listViewAdditionalIPAddresses.Focused == true && _listViewAdditionalIPAddresses.SelectedItems.Count == 1;

                // Config one needs focus in the module list and exactly one selected row. Config
                // all needs at least one listed module.
                _buttonConfigOne.Enabled = ScanMode == false && _listViewModules.Focused == true && _listViewModules.SelectedItems.Count == 1;
                _buttonConfigAll.Enabled = ScanMode == false && _listViewModules.Items.Count > 0;
            }
        }

        /// <summary>
        /// Called only from the ScanMode setter, so it always reflects the value just stored.
        /// </summary>
        private void UpdateTextFlashing()
        {
            if (this.InvokeRequired == true)
            {
                UpdateTextFlashingDelegate method = new UpdateTextFlashingDelegate(UpdateTextFlashing);
                Invoke(method, new object[] { });
            }
            else
            {
                m_flashingTimer.Enabled = m_scanMode;

                // At scan start the label shows the translated "performing" text. At the end the
                // text is left alone, because DisplayModuleInfo has already written the module
                // count.
                if (m_scanMode == true)
                {
                    this._labelScanStatus.Text = PERFORMING_SCAN;
                    Cursor = Cursors.WaitCursor;
                }
                else
                {
                    // Resetting to Black stops the label keeping whatever colour the last tick
                    // left. It also makes the next scan's first tick turn it Red.
                    this._labelScanStatus.ForeColor = Color.Black;
                    Cursor = Cursors.Default;
                }
            }
        }

        void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Starting from Black, the first tick turns the label Red, and later ticks alternate
            // Red and Yellow every 200 ms. UpdateTextFlashing sets Black again when the scan ends.
            if (this._labelScanStatus.ForeColor == Color.Black || this._labelScanStatus.ForeColor == Color.Yellow)
            {
                this._labelScanStatus.ForeColor = Color.Red;
            }
            else
            {
                this._labelScanStatus.ForeColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Rebuilds the module list from scratch, one row per ModuleInfo in enumeration order, and
        /// writes the count into the status label. For example, a module with IPAddressIsValid
        /// false and current firmware gets a row whose MAC, name and firmware cells are gray and
        /// whose IP cell is red.
        /// </summary>
        void DisplayModuleInfo(ListModuleInfo listModuleInfos)
        {
            if (this.InvokeRequired == true)
            {
                DisplayModuleInfoDelegate method = new DisplayModuleInfoDelegate(DisplayModuleInfo);
                Invoke(method, new object[] { listModuleInfos });
            }
            else
            {
                // For example, a list of 3 entries shows "3 " followed by the translated
                // MODULES_FOUND text.
                this._labelScanStatus.Text = listModuleInfos.Count.ToString() + " " + MODULES_FOUND;

                this._listViewModules.Items.Clear();
                foreach (ModuleInfo listModuleInfo in listModuleInfos)
                {
                    this._listViewModules.Items.Add(listModuleInfo.MacAddress);
                    // The row just added is always the last one, so its index is Count - 1.
                    int lastItemIndex = this._listViewModules.Items.Count - 1;
                    string ip = listModuleInfo.IpAddress == "0.0.0.0" ? Language.LangMan.TranslateText("Not assigned", "Text") : listModuleInfo.IpAddress;
                    this._listViewModules.Items[lastItemIndex].SubItems.Add(ip);
                    this._listViewModules.Items[lastItemIndex].SubItems.Add(listModuleInfo.ModuleName);
                    this._listViewModules.Items[lastItemIndex].SubItems.Add(listModuleInfo.FirmwareVersion);

                    // Rows with neither problem keep the default item style and colours.
                    if (!listModuleInfo.FirmwareIsUptodate || !listModuleInfo.IPAddressIsValid)
                    {
                        // Must be false for the per-cell BackColor values below to show. Otherwise
                        // the row's own style paints every cell.
                        this._listViewModules.Items[lastItemIndex].UseItemStyleForSubItems = false;
                        foreach (ListViewItem.ListViewSubItem lvsi in this._listViewModules.Items[lastItemIndex].SubItems)
                        {
                            // The whole row is grayed first, then each offending cell is
                            // overwritten in red.
                            lvsi.BackColor = Color.Gray;
                        }

                        if (!listModuleInfo.IPAddressIsValid)
                        {
                            // Subitem indices follow the column order: 0 MAC, 1 IP, 2 name, 3
                            // firmware.
                            this._listViewModules.Items[lastItemIndex].SubItems[1].BackColor = Color.Red;
                        }
                        if (!listModuleInfo.FirmwareIsUptodate)
                        {
                            this._listViewModules.Items[lastItemIndex].SubItems[3].BackColor = Color.Red;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread only. Clearing the items drops the selection, so callers that want
        /// a row selected set it again by index after this returns.
        /// </summary>
        void DisplayExtIPAddresses()
        {
            this._listViewAdditionalIPAddresses.Items.Clear();

            foreach (string str in ExtIPAddresses())
            {
                this._listViewAdditionalIPAddresses.Items.Add(str);
            }
        }

        #endregion

        #region Events handlers

        #region Form events

        void DlgScanModules_Load(object sender, System.EventArgs e)
        {
            Language.LangMan.Attach(this);
            Language.LangMan.TranslateForm(this);

            // These strings must be set before StartScanThread, because the scan shows
            // PERFORMING_SCAN and MODULES_FOUND.
            NONE = Language.LangMan.TranslateText("<NONE>", "Text");
            PERFORMING_SCAN = Language.LangMan.TranslateText("Performing scan...", "Text");
            MODULES_FOUND = Language.LangMan.TranslateText("Module(s) found.", "Text");

            // Fills the address list before the adapter check, so the list needs no scan or
            // adapter.
            DisplayExtIPAddresses();

            this._labelNIC.Text = NONE;

            Properties.Settings s = new Properties.Settings();
            // The caution text ends with MainVersionNumber from the application settings.
            this._labelCautionTextWithRespectToFirmwareVersion.Text = Language.LangMan.TranslateText("CautionTextWithRespectToFirmwareVersion", "Text") + s.MainVersionNumber;

            // Starts empty; FindNIC writes the adapter name into it by reference.
            string nicName = string.Empty;
            // On success FindNIC fills nicName with the adapter's name. Failure closes the dialog
            // and no scan starts.
            if (FindNIC(ref nicName) == true)
            {
                this._labelNIC.Text = nicName;

                StartScanThread();
            }
            else
            {
                // A valid network interface connector couldn't be open so we close the dialog
                this.Close();
            }
        }

        private void DlgScanModules_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pairs with Attach in Load, so the language manager stops tracking this form.
            Language.LangMan.Detach(this);
        }

        // If F1 key is pressed display the topic appropriate for this form
        private void DlgScanModules_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so F1 arrives here whichever control has focus.
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }

        }
        #endregion

        #region Controls events

        private void _buttonScan_Click(object sender, System.EventArgs e)
        {
            // Starts a fresh scan. ScanModules clears the module list and fills it again.
            StartScanThread();
        }

        private void _buttonChangeNIC_Click(object sender, System.EventArgs e)
        {
            // The current label text goes in as the starting value. The label changes and a rescan
            // starts only when the handler returns true.
            string nicName = this._labelNIC.Text;

            if (ChangeNIC(ref nicName) == true)
            {
                this._labelNIC.Text = nicName;

                StartScanThread();
            }
        }

        private void _buttonConfigOne_Click(object sender, System.EventArgs e)
        {
            // Guards against a click with no row selected. With MultiSelect off, at most one row
            // can be selected.
            if (this._listViewModules.SelectedIndices.Count > 0)
            {
                // If configuration of module all right do the scan again
                if (ConfigOne(this._listViewModules.SelectedItems[0].Index) == true)
                {
                    StartScanThread();
                }
                // Runs whether or not a rescan started, so the buttons reflect focus and selection
                // after the owner's handler returns.
                UpdateFormControls();
            }
        }

        private void _buttonConfigAll_Click(object sender, System.EventArgs e)
        {
            // If configuration of module all right do the scan again
            if (ConfigAll() == true)
            {
                StartScanThread();
            }
            // Runs whether or not a rescan started, so the buttons are re-evaluated after the
            // handler returns.
            UpdateFormControls();
        }

        /// <summary>
        /// _buttonClose has DialogResult OK, so when the form is shown modally a click also closes
        /// it after CloseScanDlg returns.
        /// </summary>
        private void _buttonClose_Click(object sender, System.EventArgs e)
        {
            CloseScanDlg();
        }

        #endregion

        #region List views events

        /// <summary>
        /// Wired to both SelectedIndexChanged and Click, so a click on an already selected row
        /// still focuses the list and refreshes the buttons.
        /// </summary>
        private void _listViewModules_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Under Mono a click after a nested dialog selects (or, on the selected row, only clicks)
            // without focusing the list.
            _listViewModules.Focus();
            UpdateFormControls();
        }

        /// <summary>
        /// Config one and Remove depend on which list has focus, so gaining focus re-evaluates
        /// them.
        /// </summary>
        private void _listViewModules_Enter(object sender, System.EventArgs e)
        {
            UpdateFormControls();
        }

        /// <summary>
        /// Wired to both SelectedIndexChanged and Click, for the same reason as the module list.
        /// </summary>
        private void _listViewAdditionalIPAddresses_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _listViewAdditionalIPAddresses.Focus();
            UpdateFormControls();
        }

        /// <summary>
        /// Focus entering this list can enable Remove and disable Config one.
        /// </summary>
        private void _listViewAdditionalIPAddresses_Enter(object sender, System.EventArgs e)
        {
            UpdateFormControls();
        }
        #endregion

        #region Additional IP adresses

        private void _buttonAddIP_Click(object sender, System.EventArgs e)
        {
            // A new address dialog is created and disposed for each click.
            DlgAdditionalIPAddress dlgAdditionalIPAddress = new MELDEVO.Dialogs.DlgAdditionalIPAddress();

            DialogResult dlgResult = dlgAdditionalIPAddress.ShowDialog();

            // Any result other than OK adds nothing and leaves the list as it is.
            if (dlgResult != DialogResult.OK)
            {
                dlgAdditionalIPAddress.Dispose();
                return;
            }

            // The entered address is read before Dispose, and the handler decides where it goes
            // and which index to return.
            int newIPIndex = AddExtIPAddress(dlgAdditionalIPAddress.IPAddress);
            dlgAdditionalIPAddress.Dispose();

            DisplayExtIPAddresses();

            // The handler returns the index to select in the refreshed list. -1, or an index past
            // the end, leaves nothing selected.
            if (newIPIndex != -1 && this._listViewAdditionalIPAddresses.Items.Count > newIPIndex)
            {
                // For example, a return of 2 with three refreshed rows selects the third row,
                // while a return of 3 selects nothing.
                this._listViewAdditionalIPAddresses.Items[newIPIndex].Selected = true;
            }
        }

        private void _buttonRemoveIP_Click(object sender, System.EventArgs e)
        {
            // Acts only when exactly one row is selected, which matches the rule for enabling the
            // button.
            if (this._listViewAdditionalIPAddresses.SelectedIndices.Count == 1)
            {
                // The row index matches the position in the owner's list, because
                // DisplayExtIPAddresses adds rows in the order ExtIPAddresses returned them.
                int ipIndex = RemoveExtIPAddress(this._listViewAdditionalIPAddresses.SelectedItems[0].Index);

                DisplayExtIPAddresses();

                // The same rule applies after removal: a returned index is selected only if it
                // exists in the refreshed list.
                if (ipIndex != -1 && this._listViewAdditionalIPAddresses.Items.Count > ipIndex)
                {
                    this._listViewAdditionalIPAddresses.Items[ipIndex].Selected = true;
                }
            }
        }


        #endregion
        #endregion

        #region Designer

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three group boxes and the Close button. Both list views use detail view, full-row
        /// selection and single selection, and send Click to their SelectedIndexChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this._buttonChangeNIC = new System.Windows.Forms.Button();
            this._labelNIC = new System.Windows.Forms.Label();
            this._buttonScan = new System.Windows.Forms.Button();
            this._buttonConfigOne = new System.Windows.Forms.Button();
            this._buttonConfigAll = new System.Windows.Forms.Button();
            this._buttonClose = new System.Windows.Forms.Button();
            this._labelScanStatusCaption = new System.Windows.Forms.Label();
            this._labelScanStatus = new System.Windows.Forms.Label();
            this._listViewModules = new System.Windows.Forms.ListView();
            this._columnHeaderMACAddress = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderIPAddress = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderModuleName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFirmwareVersion = new System.Windows.Forms.ColumnHeader();
            this._groupBoxNetworkAdapter = new System.Windows.Forms.GroupBox();
            this._listViewAdditionalIPAddresses = new System.Windows.Forms.ListView();
            this._columnHeaderAdditionalIPAddress = new System.Windows.Forms.ColumnHeader();
            this._groupBoxScan = new System.Windows.Forms.GroupBox();
            this._groupBoxAdditionalIPAddresses = new System.Windows.Forms.GroupBox();
            this._labelCautionTextWithRespectToFirmwareVersion = new System.Windows.Forms.Label();
            this._buttonRemoveIP = new System.Windows.Forms.Button();
            this._buttonAddIP = new System.Windows.Forms.Button();
            this._groupBoxNetworkAdapter.SuspendLayout();
            this._groupBoxScan.SuspendLayout();
            this._groupBoxAdditionalIPAddresses.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonChangeNIC
            // 
            this._buttonChangeNIC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonChangeNIC.Location = new System.Drawing.Point(438, 14);
            this._buttonChangeNIC.Name = "_buttonChangeNIC";
            this._buttonChangeNIC.Size = new System.Drawing.Size(90, 23);
            this._buttonChangeNIC.TabIndex = 6;
            this._buttonChangeNIC.Text = "Change";
            this._buttonChangeNIC.UseVisualStyleBackColor = true;
            this._buttonChangeNIC.Click += new System.EventHandler(this._buttonChangeNIC_Click);
            // 
            // _labelNIC
            // 
            this._labelNIC.AutoSize = true;
            this._labelNIC.Location = new System.Drawing.Point(6, 19);
            this._labelNIC.Name = "_labelNIC";
            this._labelNIC.Size = new System.Drawing.Size(50, 13);
            this._labelNIC.TabIndex = 3;
            this._labelNIC.Text = "<NONE>";
            // 
            // _buttonScan
            // 
            this._buttonScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonScan.Location = new System.Drawing.Point(440, 41);
            this._buttonScan.Name = "_buttonScan";
            this._buttonScan.Size = new System.Drawing.Size(90, 23);
            this._buttonScan.TabIndex = 7;
            this._buttonScan.Text = "Scan";
            this._buttonScan.UseVisualStyleBackColor = true;
            this._buttonScan.Click += new System.EventHandler(this._buttonScan_Click);
            // 
            // _buttonConfigOne
            // 
            this._buttonConfigOne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonConfigOne.Location = new System.Drawing.Point(440, 77);
            this._buttonConfigOne.Name = "_buttonConfigOne";
            this._buttonConfigOne.Size = new System.Drawing.Size(90, 23);
            this._buttonConfigOne.TabIndex = 8;
            this._buttonConfigOne.Text = "Config one";
            this._buttonConfigOne.UseVisualStyleBackColor = true;
            this._buttonConfigOne.Click += new System.EventHandler(this._buttonConfigOne_Click);
            // 
            // _buttonConfigAll
            // 
            this._buttonConfigAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonConfigAll.Location = new System.Drawing.Point(440, 116);
            this._buttonConfigAll.Name = "_buttonConfigAll";
            this._buttonConfigAll.Size = new System.Drawing.Size(90, 23);
            this._buttonConfigAll.TabIndex = 9;
            this._buttonConfigAll.Text = "Config all";
            this._buttonConfigAll.UseVisualStyleBackColor = true;
            this._buttonConfigAll.Click += new System.EventHandler(this._buttonConfigAll_Click);
            // 
            // _buttonClose
            // 
            this._buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._buttonClose.Location = new System.Drawing.Point(450, 462);
            this._buttonClose.Name = "_buttonClose";
            this._buttonClose.Size = new System.Drawing.Size(90, 23);
            this._buttonClose.TabIndex = 10;
            this._buttonClose.Text = "Close";
            this._buttonClose.UseVisualStyleBackColor = true;
            this._buttonClose.Click += new System.EventHandler(this._buttonClose_Click);
            // 
            // _labelScanStatusCaption
            // 
            this._labelScanStatusCaption.AutoSize = true;
            this._labelScanStatusCaption.Location = new System.Drawing.Point(6, 20);
            this._labelScanStatusCaption.Name = "_labelScanStatusCaption";
            this._labelScanStatusCaption.Size = new System.Drawing.Size(66, 13);
            this._labelScanStatusCaption.TabIndex = 11;
            this._labelScanStatusCaption.Text = "Scan status:";
            // 
            // _labelScanStatus
            // 
            this._labelScanStatus.AutoSize = true;
            this._labelScanStatus.ForeColor = System.Drawing.Color.Black;
            this._labelScanStatus.Location = new System.Drawing.Point(78, 20);
            this._labelScanStatus.Name = "_labelScanStatus";
            this._labelScanStatus.Size = new System.Drawing.Size(24, 13);
            this._labelScanStatus.TabIndex = 11;
            this._labelScanStatus.Text = "Idle";
            // 
            // _listViewModules
            // 
            this._listViewModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderMACAddress,
            this._columnHeaderIPAddress,
            this._columnHeaderModuleName,
            this.columnHeaderFirmwareVersion});
            this._listViewModules.FullRowSelect = true;
            this._listViewModules.GridLines = true;
            this._listViewModules.Location = new System.Drawing.Point(6, 42);
            this._listViewModules.MultiSelect = false;
            this._listViewModules.Name = "_listViewModules";
            this._listViewModules.Size = new System.Drawing.Size(414, 113);
            this._listViewModules.TabIndex = 12;
            this._listViewModules.UseCompatibleStateImageBehavior = false;
            this._listViewModules.View = System.Windows.Forms.View.Details;
            this._listViewModules.SelectedIndexChanged += new System.EventHandler(this._listViewModules_SelectedIndexChanged);
            this._listViewModules.Click += new System.EventHandler(this._listViewModules_SelectedIndexChanged);
            this._listViewModules.Enter += new System.EventHandler(this._listViewModules_Enter);
            // 
            // _columnHeaderMACAddress
            // 
            this._columnHeaderMACAddress.Text = "MAC address";
            this._columnHeaderMACAddress.Width = 100;
            // 
            // _columnHeaderIPAddress
            // 
            this._columnHeaderIPAddress.Text = "IP address";
            this._columnHeaderIPAddress.Width = 87;
            // 
            // _columnHeaderModuleName
            // 
            this._columnHeaderModuleName.Text = "Module name";
            this._columnHeaderModuleName.Width = 125;
            // 
            // columnHeaderFirmwareVersion
            // 
            this.columnHeaderFirmwareVersion.Text = "Firmware";
            this.columnHeaderFirmwareVersion.Width = 95;
            // 
            // _groupBoxNetworkAdapter
            // 
            this._groupBoxNetworkAdapter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxNetworkAdapter.Controls.Add(this._buttonChangeNIC);
            this._groupBoxNetworkAdapter.Controls.Add(this._labelNIC);
            this._groupBoxNetworkAdapter.Location = new System.Drawing.Point(12, 12);
            this._groupBoxNetworkAdapter.Name = "_groupBoxNetworkAdapter";
            this._groupBoxNetworkAdapter.Size = new System.Drawing.Size(534, 46);
            this._groupBoxNetworkAdapter.TabIndex = 13;
            this._groupBoxNetworkAdapter.TabStop = false;
            this._groupBoxNetworkAdapter.Text = "Network adapter";
            // 
            // _listViewAdditionalIPAddresses
            // 
            this._listViewAdditionalIPAddresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderAdditionalIPAddress});
            this._listViewAdditionalIPAddresses.FullRowSelect = true;
            this._listViewAdditionalIPAddresses.GridLines = true;
            this._listViewAdditionalIPAddresses.Location = new System.Drawing.Point(6, 88);
            this._listViewAdditionalIPAddresses.MultiSelect = false;
            this._listViewAdditionalIPAddresses.Name = "_listViewAdditionalIPAddresses";
            this._listViewAdditionalIPAddresses.Size = new System.Drawing.Size(414, 113);
            this._listViewAdditionalIPAddresses.TabIndex = 14;
            this._listViewAdditionalIPAddresses.UseCompatibleStateImageBehavior = false;
            this._listViewAdditionalIPAddresses.View = System.Windows.Forms.View.Details;
            this._listViewAdditionalIPAddresses.SelectedIndexChanged += new System.EventHandler(this._listViewAdditionalIPAddresses_SelectedIndexChanged);
            this._listViewAdditionalIPAddresses.Click += new System.EventHandler(this._listViewAdditionalIPAddresses_SelectedIndexChanged);
            this._listViewAdditionalIPAddresses.Enter += new System.EventHandler(this._listViewAdditionalIPAddresses_Enter);
            // 
            // _columnHeaderAdditionalIPAddress
            // 
            this._columnHeaderAdditionalIPAddress.Text = "IP address";
            this._columnHeaderAdditionalIPAddress.Width = 383;
            // 
            // _groupBoxScan
            // 
            this._groupBoxScan.Controls.Add(this._listViewModules);
            this._groupBoxScan.Controls.Add(this._labelScanStatusCaption);
            this._groupBoxScan.Controls.Add(this._labelScanStatus);
            this._groupBoxScan.Controls.Add(this._buttonScan);
            this._groupBoxScan.Controls.Add(this._buttonConfigAll);
            this._groupBoxScan.Controls.Add(this._buttonConfigOne);
            this._groupBoxScan.Location = new System.Drawing.Point(12, 65);
            this._groupBoxScan.Name = "_groupBoxScan";
            this._groupBoxScan.Size = new System.Drawing.Size(536, 170);
            this._groupBoxScan.TabIndex = 15;
            this._groupBoxScan.TabStop = false;
            this._groupBoxScan.Text = "Scan";
            // 
            // _groupBoxAdditionalIPAddresses
            // 
            this._groupBoxAdditionalIPAddresses.Controls.Add(this._labelCautionTextWithRespectToFirmwareVersion);
            this._groupBoxAdditionalIPAddresses.Controls.Add(this._buttonRemoveIP);
            this._groupBoxAdditionalIPAddresses.Controls.Add(this._buttonAddIP);
            this._groupBoxAdditionalIPAddresses.Controls.Add(this._listViewAdditionalIPAddresses);
            this._groupBoxAdditionalIPAddresses.Location = new System.Drawing.Point(12, 241);
            this._groupBoxAdditionalIPAddresses.Name = "_groupBoxAdditionalIPAddresses";
            this._groupBoxAdditionalIPAddresses.Size = new System.Drawing.Size(536, 215);
            this._groupBoxAdditionalIPAddresses.TabIndex = 16;
            this._groupBoxAdditionalIPAddresses.TabStop = false;
            this._groupBoxAdditionalIPAddresses.Text = "Additional IP addresses";
            // 
            // _labelCautionTextWithRespectToFirmwareVersion
            // 
            this._labelCautionTextWithRespectToFirmwareVersion.Location = new System.Drawing.Point(9, 20);
            this._labelCautionTextWithRespectToFirmwareVersion.Name = "_labelCautionTextWithRespectToFirmwareVersion";
            this._labelCautionTextWithRespectToFirmwareVersion.Size = new System.Drawing.Size(519, 65);
            this._labelCautionTextWithRespectToFirmwareVersion.TabIndex = 17;
            this._labelCautionTextWithRespectToFirmwareVersion.Text = "CautionTextFirmwareVersion";
            // 
            // _buttonRemoveIP
            // 
            this._buttonRemoveIP.Location = new System.Drawing.Point(440, 117);
            this._buttonRemoveIP.Name = "_buttonRemoveIP";
            this._buttonRemoveIP.Size = new System.Drawing.Size(90, 23);
            this._buttonRemoveIP.TabIndex = 16;
            this._buttonRemoveIP.Text = "Remove";
            this._buttonRemoveIP.UseVisualStyleBackColor = true;
            this._buttonRemoveIP.Click += new System.EventHandler(this._buttonRemoveIP_Click);
            // 
            // _buttonAddIP
            // 
            this._buttonAddIP.Location = new System.Drawing.Point(440, 88);
            this._buttonAddIP.Name = "_buttonAddIP";
            this._buttonAddIP.Size = new System.Drawing.Size(90, 23);
            this._buttonAddIP.TabIndex = 15;
            this._buttonAddIP.Text = "Add...";
            this._buttonAddIP.UseVisualStyleBackColor = true;
            this._buttonAddIP.Click += new System.EventHandler(this._buttonAddIP_Click);
            // 
            // DlgScanModules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 495);
            this.Controls.Add(this._groupBoxAdditionalIPAddresses);
            this.Controls.Add(this._groupBoxScan);
            this.Controls.Add(this._groupBoxNetworkAdapter);
            this.Controls.Add(this._buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(493, 236);
            this.Name = "DlgScanModules";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan modules";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgScanModules_FormClosing);
            this.Load += new System.EventHandler(this.DlgScanModules_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgScanModules_KeyDown);
            this._groupBoxNetworkAdapter.ResumeLayout(false);
            this._groupBoxNetworkAdapter.PerformLayout();
            this._groupBoxScan.ResumeLayout(false);
            this._groupBoxScan.PerformLayout();
            this._groupBoxAdditionalIPAddresses.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Control fields created in InitializeComponent and used by the handlers above.
        /// </summary>
        private System.Windows.Forms.Button _buttonChangeNIC;
        private System.Windows.Forms.Label _labelNIC;
        private System.Windows.Forms.Button _buttonScan;
        private System.Windows.Forms.Button _buttonConfigOne;
        private System.Windows.Forms.Button _buttonConfigAll;
        private System.Windows.Forms.Button _buttonClose;
        private System.Windows.Forms.Label _labelScanStatusCaption;
        private System.Windows.Forms.Label _labelScanStatus;
        private System.Windows.Forms.ListView _listViewModules;
        private System.Windows.Forms.ColumnHeader _columnHeaderMACAddress;
        private System.Windows.Forms.ColumnHeader _columnHeaderIPAddress;
        private System.Windows.Forms.ColumnHeader _columnHeaderModuleName;
        private System.Windows.Forms.ColumnHeader columnHeaderFirmwareVersion;
        private System.Windows.Forms.GroupBox _groupBoxNetworkAdapter;
        private System.Windows.Forms.ListView _listViewAdditionalIPAddresses;
        private System.Windows.Forms.ColumnHeader _columnHeaderAdditionalIPAddress;
        private System.Windows.Forms.GroupBox _groupBoxScan;
        private System.Windows.Forms.GroupBox _groupBoxAdditionalIPAddresses;
        private System.Windows.Forms.Button _buttonRemoveIP;
        private System.Windows.Forms.Button _buttonAddIP;
        private System.Windows.Forms.Label _labelCautionTextWithRespectToFirmwareVersion;
        #endregion

    }
}
