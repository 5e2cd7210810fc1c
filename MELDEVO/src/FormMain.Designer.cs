namespace MELDEVO
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MELDEVO.Controls.Tree.TreeColumn treeColumn1 = new MELDEVO.Controls.Tree.TreeColumn();
            MELDEVO.Controls.Tree.TreeColumn treeColumn2 = new MELDEVO.Controls.Tree.TreeColumn();
            MELDEVO.Controls.Tree.TreeColumn treeColumn3 = new MELDEVO.Controls.Tree.TreeColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this._menuStripMain = new System.Windows.Forms.MenuStrip();
            this._menuItemMainFile = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemMainDevice = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemUDPNetworkConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemDeviceIdentify = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemDeviceRestart = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemDeviceFactoryDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemDeviceReread = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemChangeParameterSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemDirectoryRecording = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemDeviceRecordInterval = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval1sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval2sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval4sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval8sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval30sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval60sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemIterval120sec = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemRecord = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemMainOptions = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemShowCommunicationWindow = new System.Windows.Forms.ToolStripMenuItem();
            this._linienschreiberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemMainHelp = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemHelpOpen = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemHelpFirstSteps = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemHelpTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._groupBoxDevice = new System.Windows.Forms.GroupBox();
            this._labelAddress = new System.Windows.Forms.Label();
            this._comboBoxIPAddresses = new System.Windows.Forms.ComboBox();
            this._groupBoxMeasurement = new System.Windows.Forms.GroupBox();
            this._labelPS2 = new System.Windows.Forms.Label();
            this._labelPS1 = new System.Windows.Forms.Label();
            this._LEDPS2Off = new System.Windows.Forms.PictureBox();
            this._LEDPS1Off = new System.Windows.Forms.PictureBox();
            this._LEDPS2On = new System.Windows.Forms.PictureBox();
            this._LEDPS1On = new System.Windows.Forms.PictureBox();
            this._labelParameterSet = new System.Windows.Forms.Label();
            this._btnDigitsMinus = new System.Windows.Forms.Button();
            this._btnDigitsPlus = new System.Windows.Forms.Button();
            this._labelA2 = new System.Windows.Forms.Label();
            this._labelA1 = new System.Windows.Forms.Label();
            this._labelG2 = new System.Windows.Forms.Label();
            this._labelG1 = new System.Windows.Forms.Label();
            this._LEDA2On = new System.Windows.Forms.PictureBox();
            this._LEDEOn = new System.Windows.Forms.PictureBox();
            this._LEDA1On = new System.Windows.Forms.PictureBox();
            this._LEDA2Off = new System.Windows.Forms.PictureBox();
            this._LEDEOff = new System.Windows.Forms.PictureBox();
            this._LEDA1Off = new System.Windows.Forms.PictureBox();
            this._LEDG2Off = new System.Windows.Forms.PictureBox();
            this._LEDG2On = new System.Windows.Forms.PictureBox();
            this._LEDG1Off = new System.Windows.Forms.PictureBox();
            this._LEDG1On = new System.Windows.Forms.PictureBox();
            this.comboDisplayMode = new System.Windows.Forms.ComboBox();
            this._labelE1 = new System.Windows.Forms.Label();
            this._labelDigitalIO = new System.Windows.Forms.Label();
            this._labelLimits = new System.Windows.Forms.Label();
            this._labelSignal = new System.Windows.Forms.Label();
            this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this._menuItemSubInterval = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._treeCtrl = new MELDEVO.Controls.Tree.TreeViewAdv();
            this._nodeStaticText = new MELDEVO.Controls.Tree.NodeControls.CtrlStaticText();
            this._nodeTextBox = new MELDEVO.Controls.Tree.NodeControls.CtrlTextBox();
            this._nodeCheckBox = new MELDEVO.Controls.Tree.NodeControls.CtrlCheckBox();
            this._nodeComboBox = new MELDEVO.Controls.Tree.NodeControls.CtrlComboBox();
            this._nodeComboBoxEdit = new MELDEVO.Controls.Tree.NodeControls.CtrlComboBoxEdit();
            this._nodeButton = new MELDEVO.Controls.Tree.NodeControls.CtrlButton();
            this._menuStripMain.SuspendLayout();
            this._groupBoxDevice.SuspendLayout();
            this._groupBoxMeasurement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS2Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS1Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS2On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS1On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA2On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDEOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA1On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA2Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDEOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA1Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG2Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG2On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG1Off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG1On)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _menuStripMain
            // 
            this._menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemMainFile,
            this._menuItemMainDevice,
            this._menuItemMainOptions,
            this._menuItemMainHelp});
            this._menuStripMain.Location = new System.Drawing.Point(0, 0);
            this._menuStripMain.Name = "_menuStripMain";
            this._menuStripMain.Size = new System.Drawing.Size(626, 24);
            this._menuStripMain.TabIndex = 2;
            // 
            // _menuItemMainFile
            // 
            this._menuItemMainFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemFileOpen,
            this._menuItemFileSaveAs,
            this.toolStripSeparator4,
            this._menuItemExit});
            this._menuItemMainFile.Image = MELDEVO.Properties.Resources.File;
            this._menuItemMainFile.Name = "_menuItemMainFile";
            this._menuItemMainFile.Size = new System.Drawing.Size(62, 20);
            this._menuItemMainFile.Text = "&Datei";
            // 
            // _menuItemFileOpen
            // 
            this._menuItemFileOpen.Name = "_menuItemFileOpen";
            this._menuItemFileOpen.Size = new System.Drawing.Size(166, 22);
            this._menuItemFileOpen.Text = "Laden...";
            this._menuItemFileOpen.Click += new System.EventHandler(this.menuItemFileOpen_Click);
            // 
            // _menuItemFileSaveAs
            // 
            this._menuItemFileSaveAs.Name = "_menuItemFileSaveAs";
            this._menuItemFileSaveAs.Size = new System.Drawing.Size(166, 22);
            this._menuItemFileSaveAs.Text = "Speichern unter...";
            this._menuItemFileSaveAs.Click += new System.EventHandler(this.menuItemFileSaveAs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(163, 6);
            // 
            // _menuItemExit
            // 
            this._menuItemExit.Name = "_menuItemExit";
            this._menuItemExit.Size = new System.Drawing.Size(166, 22);
            this._menuItemExit.Text = "&Beenden";
            this._menuItemExit.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // _menuItemMainDevice
            // 
            this._menuItemMainDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemUDPNetworkConfig,
            this.toolStripSeparator3,
            this._menuItemDeviceIdentify,
            this._menuItemDeviceRestart,
            this._menuItemDeviceFactoryDefaults,
            this._menuItemDeviceReread,
            this._menuItemChangeParameterSet,
            this.toolStripSeparator2,
            this._menuItemDirectoryRecording,
            this._menuItemDeviceRecordInterval,
            this._menuItemRecord});
            this._menuItemMainDevice.Image = MELDEVO.Properties.Resources.Device;
            this._menuItemMainDevice.Name = "_menuItemMainDevice";
            this._menuItemMainDevice.Size = new System.Drawing.Size(63, 20);
            this._menuItemMainDevice.Text = "&Gerät";
            // 
            // _menuItemUDPNetworkConfig
            // 
            this._menuItemUDPNetworkConfig.Name = "_menuItemUDPNetworkConfig";
            this._menuItemUDPNetworkConfig.Size = new System.Drawing.Size(234, 22);
            this._menuItemUDPNetworkConfig.Text = "&Scan devices...";
            this._menuItemUDPNetworkConfig.Click += new System.EventHandler(this._menuItemUDPNetworkConfig_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(231, 6);
            // 
            // _menuItemDeviceIdentify
            // 
            this._menuItemDeviceIdentify.Name = "_menuItemDeviceIdentify";
            this._menuItemDeviceIdentify.Size = new System.Drawing.Size(234, 22);
            this._menuItemDeviceIdentify.Text = "Identify device";
            this._menuItemDeviceIdentify.Click += new System.EventHandler(this._menuItemDeviceIdentify_Click);
            // 
            // _menuItemDeviceRestart
            // 
            this._menuItemDeviceRestart.Name = "_menuItemDeviceRestart";
            this._menuItemDeviceRestart.Size = new System.Drawing.Size(234, 22);
            this._menuItemDeviceRestart.Text = "&Restart";
            this._menuItemDeviceRestart.Click += new System.EventHandler(this.menuItemDeviceRestart_Click);
            // 
            // _menuItemDeviceFactoryDefaults
            // 
            this._menuItemDeviceFactoryDefaults.Name = "_menuItemDeviceFactoryDefaults";
            this._menuItemDeviceFactoryDefaults.Size = new System.Drawing.Size(234, 22);
            this._menuItemDeviceFactoryDefaults.Text = "&Werkseinstellungen";
            this._menuItemDeviceFactoryDefaults.Click += new System.EventHandler(this.menuItemDeviceFactoryDefaults_Click);
            // 
            // _menuItemDeviceReread
            // 
            this._menuItemDeviceReread.Name = "_menuItemDeviceReread";
            this._menuItemDeviceReread.Size = new System.Drawing.Size(234, 22);
            this._menuItemDeviceReread.Text = "&Neu auslesen";
            this._menuItemDeviceReread.Click += new System.EventHandler(this._menuItemDeviceReread_Click);
            // 
            // _menuItemChangeParameterSet
            // 
            this._menuItemChangeParameterSet.Name = "_menuItemChangeParameterSet";
            this._menuItemChangeParameterSet.Size = new System.Drawing.Size(234, 22);
            this._menuItemChangeParameterSet.Text = "Change parameter set";
            this._menuItemChangeParameterSet.Click += new System.EventHandler(this._menuItemChangeParameterSet_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(231, 6);
            // 
            // _menuItemDirectoryRecording
            // 
            this._menuItemDirectoryRecording.Name = "_menuItemDirectoryRecording";
            this._menuItemDirectoryRecording.Size = new System.Drawing.Size(234, 22);
            this._menuItemDirectoryRecording.Text = "Verzeichnis Messwertdateien...";
            this._menuItemDirectoryRecording.Click += new System.EventHandler(this.menuItemMeasurementPath_Click);
            // 
            // _menuItemDeviceRecordInterval
            // 
            this._menuItemDeviceRecordInterval.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemIterval1sec,
            this._menuItemIterval2sec,
            this._menuItemIterval4sec,
            this._menuItemIterval8sec,
            this._menuItemIterval30sec,
            this._menuItemIterval60sec,
            this._menuItemIterval120sec});
            this._menuItemDeviceRecordInterval.Name = "_menuItemDeviceRecordInterval";
            this._menuItemDeviceRecordInterval.Size = new System.Drawing.Size(234, 22);
            this._menuItemDeviceRecordInterval.Text = "&Messwertaufzeichnung";
            // 
            // _menuItemIterval1sec
            // 
            this._menuItemIterval1sec.Name = "_menuItemIterval1sec";
            this._menuItemIterval1sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval1sec.Text = "1 sec";
            this._menuItemIterval1sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemIterval2sec
            // 
            this._menuItemIterval2sec.Name = "_menuItemIterval2sec";
            this._menuItemIterval2sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval2sec.Text = "2 sec";
            this._menuItemIterval2sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemIterval4sec
            // 
            this._menuItemIterval4sec.Name = "_menuItemIterval4sec";
            this._menuItemIterval4sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval4sec.Text = "4 sec";
            this._menuItemIterval4sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemIterval8sec
            // 
            this._menuItemIterval8sec.Name = "_menuItemIterval8sec";
            this._menuItemIterval8sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval8sec.Text = "8 sec";
            this._menuItemIterval8sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemIterval30sec
            // 
            this._menuItemIterval30sec.Name = "_menuItemIterval30sec";
            this._menuItemIterval30sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval30sec.Text = "30 sec";
            this._menuItemIterval30sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemIterval60sec
            // 
            this._menuItemIterval60sec.Name = "_menuItemIterval60sec";
            this._menuItemIterval60sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval60sec.Text = "60 sec";
            this._menuItemIterval60sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemIterval120sec
            // 
            this._menuItemIterval120sec.Name = "_menuItemIterval120sec";
            this._menuItemIterval120sec.Size = new System.Drawing.Size(112, 22);
            this._menuItemIterval120sec.Text = "120 sec";
            this._menuItemIterval120sec.Click += new System.EventHandler(this.menuItemIterval_Click);
            // 
            // _menuItemRecord
            // 
            this._menuItemRecord.Image = MELDEVO.Properties.Resources.RecordHS;
            this._menuItemRecord.Name = "_menuItemRecord";
            this._menuItemRecord.Size = new System.Drawing.Size(234, 22);
            this._menuItemRecord.Text = "Record";
            this._menuItemRecord.Click += new System.EventHandler(this.menuItemRecord_Click);
            // 
            // _menuItemMainOptions
            // 
            this._menuItemMainOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemLanguage,
            this._menuItemShowCommunicationWindow,
            this._linienschreiberToolStripMenuItem});
            this._menuItemMainOptions.Image = MELDEVO.Properties.Resources.Options;
            this._menuItemMainOptions.Name = "_menuItemMainOptions";
            this._menuItemMainOptions.Size = new System.Drawing.Size(85, 20);
            this._menuItemMainOptions.Text = "&Optionen";
            // 
            // _menuItemLanguage
            // 
            this._menuItemLanguage.Name = "_menuItemLanguage";
            this._menuItemLanguage.Size = new System.Drawing.Size(193, 22);
            this._menuItemLanguage.Text = "Spracheinstellung";
            this._menuItemLanguage.Click += new System.EventHandler(this.menuItemLanguage_Click);
            // 
            // _menuItemShowCommunicationWindow
            // 
            this._menuItemShowCommunicationWindow.Name = "_menuItemShowCommunicationWindow";
            this._menuItemShowCommunicationWindow.Size = new System.Drawing.Size(193, 22);
            this._menuItemShowCommunicationWindow.Text = "Show Communication";
            this._menuItemShowCommunicationWindow.Click += new System.EventHandler(this.showCommunicationToolStripMenuItem_Click);
            // 
            // _linienschreiberToolStripMenuItem
            // 
            this._linienschreiberToolStripMenuItem.Name = "_linienschreiberToolStripMenuItem";
            this._linienschreiberToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this._linienschreiberToolStripMenuItem.Text = "Linienschreiber...";
            this._linienschreiberToolStripMenuItem.Click += new System.EventHandler(this._linienschreiberToolStripMenuItem_Click);
            // 
            // _menuItemMainHelp
            // 
            this._menuItemMainHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemHelpOpen,
            this._menuItemHelpFirstSteps,
            this._menuItemHelpTrack,
            this.toolStripSeparator1,
            this._menuItemHelpAbout});
            this._menuItemMainHelp.Image = MELDEVO.Properties.Resources.Help2;
            this._menuItemMainHelp.Name = "_menuItemMainHelp";
            this._menuItemMainHelp.Size = new System.Drawing.Size(60, 20);
            this._menuItemMainHelp.Text = "&Hilfe";
            // 
            // _menuItemHelpOpen
            // 
            this._menuItemHelpOpen.Name = "_menuItemHelpOpen";
            this._menuItemHelpOpen.Size = new System.Drawing.Size(159, 22);
            this._menuItemHelpOpen.Text = "&Öffnen";
            this._menuItemHelpOpen.Click += new System.EventHandler(this._menuItemHelpOpen_Click);
            // 
            // _menuItemHelpFirstSteps
            // 
            this._menuItemHelpFirstSteps.Name = "_menuItemHelpFirstSteps";
            this._menuItemHelpFirstSteps.Size = new System.Drawing.Size(159, 22);
            this._menuItemHelpFirstSteps.Text = "&Erste Schritte";
            this._menuItemHelpFirstSteps.Click += new System.EventHandler(this._menuItemHelpFirstSteps_Click);
            // 
            // _menuItemHelpTrack
            // 
            this._menuItemHelpTrack.Name = "_menuItemHelpTrack";
            this._menuItemHelpTrack.Size = new System.Drawing.Size(159, 22);
            this._menuItemHelpTrack.Text = "&Nachführen";
            this._menuItemHelpTrack.Click += new System.EventHandler(this._menuItemHelpTrack_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(156, 6);
            // 
            // _menuItemHelpAbout
            // 
            this._menuItemHelpAbout.Name = "_menuItemHelpAbout";
            this._menuItemHelpAbout.Size = new System.Drawing.Size(159, 22);
            this._menuItemHelpAbout.Text = "&Über MELDEVO 600...";
            this._menuItemHelpAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // _groupBoxDevice
            // 
            this._groupBoxDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxDevice.Controls.Add(this._labelAddress);
            this._groupBoxDevice.Controls.Add(this._comboBoxIPAddresses);
            this._groupBoxDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBoxDevice.ForeColor = System.Drawing.SystemColors.ControlText;
            this._groupBoxDevice.Location = new System.Drawing.Point(12, 86);
            this._groupBoxDevice.Name = "_groupBoxDevice";
            this._groupBoxDevice.Size = new System.Drawing.Size(602, 54);
            this._groupBoxDevice.TabIndex = 3;
            this._groupBoxDevice.TabStop = false;
            this._groupBoxDevice.Text = "Gerät";
            this._groupBoxDevice.Enter += new System.EventHandler(this._groupBoxDevice_Enter);
            // 
            // _labelAddress
            // 
            this._labelAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelAddress.Location = new System.Drawing.Point(8, 22);
            this._labelAddress.Name = "_labelAddress";
            this._labelAddress.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._labelAddress.Size = new System.Drawing.Size(70, 18);
            this._labelAddress.TabIndex = 2;
            this._labelAddress.Text = "IP Addresse";
            this._labelAddress.Click += new System.EventHandler(this._labelAddress_Click);
            // 
            // _comboBoxIPAddresses
            // 
            this._comboBoxIPAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._comboBoxIPAddresses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxIPAddresses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._comboBoxIPAddresses.FormattingEnabled = true;
            this._comboBoxIPAddresses.Location = new System.Drawing.Point(85, 19);
            this._comboBoxIPAddresses.Name = "_comboBoxIPAddresses";
            this._comboBoxIPAddresses.Size = new System.Drawing.Size(504, 21);
            this._comboBoxIPAddresses.TabIndex = 0;
            this._comboBoxIPAddresses.SelectedIndexChanged += new System.EventHandler(this._comboBoxIPAddresses_SelectedIndexChanged);
            // 
            // _groupBoxMeasurement
            // 
            this._groupBoxMeasurement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxMeasurement.Controls.Add(this._labelPS2);
            this._groupBoxMeasurement.Controls.Add(this._labelPS1);
            this._groupBoxMeasurement.Controls.Add(this._LEDPS2Off);
            this._groupBoxMeasurement.Controls.Add(this._LEDPS1Off);
            this._groupBoxMeasurement.Controls.Add(this._LEDPS2On);
            this._groupBoxMeasurement.Controls.Add(this._LEDPS1On);
            this._groupBoxMeasurement.Controls.Add(this._labelParameterSet);
            this._groupBoxMeasurement.Controls.Add(this._btnDigitsMinus);
            this._groupBoxMeasurement.Controls.Add(this._btnDigitsPlus);
            this._groupBoxMeasurement.Controls.Add(this._labelA2);
            this._groupBoxMeasurement.Controls.Add(this._labelA1);
            this._groupBoxMeasurement.Controls.Add(this._labelG2);
            this._groupBoxMeasurement.Controls.Add(this._labelG1);
            this._groupBoxMeasurement.Controls.Add(this._LEDA2On);
            this._groupBoxMeasurement.Controls.Add(this._LEDEOn);
            this._groupBoxMeasurement.Controls.Add(this._LEDA1On);
            this._groupBoxMeasurement.Controls.Add(this._LEDA2Off);
            this._groupBoxMeasurement.Controls.Add(this._LEDEOff);
            this._groupBoxMeasurement.Controls.Add(this._LEDA1Off);
            this._groupBoxMeasurement.Controls.Add(this._LEDG2Off);
            this._groupBoxMeasurement.Controls.Add(this._LEDG2On);
            this._groupBoxMeasurement.Controls.Add(this._LEDG1Off);
            this._groupBoxMeasurement.Controls.Add(this._LEDG1On);
            this._groupBoxMeasurement.Controls.Add(this.comboDisplayMode);
            this._groupBoxMeasurement.Controls.Add(this._labelE1);
            this._groupBoxMeasurement.Controls.Add(this._labelDigitalIO);
            this._groupBoxMeasurement.Controls.Add(this._labelLimits);
            this._groupBoxMeasurement.Controls.Add(this._labelSignal);
            this._groupBoxMeasurement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBoxMeasurement.ForeColor = System.Drawing.SystemColors.ControlText;
            this._groupBoxMeasurement.Location = new System.Drawing.Point(12, 145);
            this._groupBoxMeasurement.Name = "_groupBoxMeasurement";
            this._groupBoxMeasurement.Size = new System.Drawing.Size(602, 105);
            this._groupBoxMeasurement.TabIndex = 4;
            this._groupBoxMeasurement.TabStop = false;
            this._groupBoxMeasurement.Text = "Messwert und Status";
            // 
            // _labelPS2
            // 
            this._labelPS2.AutoSize = true;
            this._labelPS2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelPS2.Location = new System.Drawing.Point(544, 78);
            this._labelPS2.Name = "_labelPS2";
            this._labelPS2.Size = new System.Drawing.Size(27, 13);
            this._labelPS2.TabIndex = 19;
            this._labelPS2.Text = "PS2";
            // 
            // _labelPS1
            // 
            this._labelPS1.AutoSize = true;
            this._labelPS1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelPS1.Location = new System.Drawing.Point(495, 79);
            this._labelPS1.Name = "_labelPS1";
            this._labelPS1.Size = new System.Drawing.Size(27, 13);
            this._labelPS1.TabIndex = 18;
            this._labelPS1.Text = "PS1";
            // 
            // _LEDPS2Off
            // 
            this._LEDPS2Off.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDPS2Off.Location = new System.Drawing.Point(573, 77);
            this._LEDPS2Off.Name = "_LEDPS2Off";
            this._LEDPS2Off.Size = new System.Drawing.Size(16, 16);
            this._LEDPS2Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDPS2Off.TabIndex = 17;
            this._LEDPS2Off.TabStop = false;
            // 
            // _LEDPS1Off
            // 
            this._LEDPS1Off.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDPS1Off.Location = new System.Drawing.Point(524, 77);
            this._LEDPS1Off.Name = "_LEDPS1Off";
            this._LEDPS1Off.Size = new System.Drawing.Size(16, 16);
            this._LEDPS1Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDPS1Off.TabIndex = 16;
            this._LEDPS1Off.TabStop = false;
            // 
            // _LEDPS2On
            // 
            this._LEDPS2On.Image = MELDEVO.Properties.Resources.LedGreen;
            this._LEDPS2On.Location = new System.Drawing.Point(573, 77);
            this._LEDPS2On.Name = "_LEDPS2On";
            this._LEDPS2On.Size = new System.Drawing.Size(16, 16);
            this._LEDPS2On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDPS2On.TabIndex = 15;
            this._LEDPS2On.TabStop = false;
            // 
            // _LEDPS1On
            // 
            this._LEDPS1On.Image = MELDEVO.Properties.Resources.LedGreen;
            this._LEDPS1On.Location = new System.Drawing.Point(524, 77);
            this._LEDPS1On.Name = "_LEDPS1On";
            this._LEDPS1On.Size = new System.Drawing.Size(16, 16);
            this._LEDPS1On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDPS1On.TabIndex = 14;
            this._LEDPS1On.TabStop = false;
            // 
            // _labelParameterSet
            // 
            this._labelParameterSet.AutoSize = true;
            this._labelParameterSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelParameterSet.Location = new System.Drawing.Point(416, 79);
            this._labelParameterSet.Name = "_labelParameterSet";
            this._labelParameterSet.Size = new System.Drawing.Size(74, 13);
            this._labelParameterSet.TabIndex = 13;
            this._labelParameterSet.Text = "Parametersatz";
            // 
            // _btnDigitsMinus
            // 
            this._btnDigitsMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDigitsMinus.BackColor = System.Drawing.Color.Transparent;
            this._btnDigitsMinus.BackgroundImage = MELDEVO.Properties.Resources.Minus;
            this._btnDigitsMinus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._btnDigitsMinus.Location = new System.Drawing.Point(573, 44);
            this._btnDigitsMinus.Name = "_btnDigitsMinus";
            this._btnDigitsMinus.Size = new System.Drawing.Size(18, 18);
            this._btnDigitsMinus.TabIndex = 12;
            this._btnDigitsMinus.UseVisualStyleBackColor = false;
            this._btnDigitsMinus.KeyDown += new System.Windows.Forms.KeyEventHandler(this._btnDigitsMinus_KeyDown);
            this._btnDigitsMinus.MouseClick += new System.Windows.Forms.MouseEventHandler(this._btnDigitsMinus_MouseClick);
            // 
            // _btnDigitsPlus
            // 
            this._btnDigitsPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDigitsPlus.BackColor = System.Drawing.Color.Transparent;
            this._btnDigitsPlus.BackgroundImage = MELDEVO.Properties.Resources.Plus;
            this._btnDigitsPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._btnDigitsPlus.FlatAppearance.BorderSize = 0;
            this._btnDigitsPlus.Location = new System.Drawing.Point(573, 26);
            this._btnDigitsPlus.Name = "_btnDigitsPlus";
            this._btnDigitsPlus.Size = new System.Drawing.Size(18, 18);
            this._btnDigitsPlus.TabIndex = 12;
            this._btnDigitsPlus.UseVisualStyleBackColor = false;
            this._btnDigitsPlus.KeyDown += new System.Windows.Forms.KeyEventHandler(this._btnDigitsPlus_KeyDown);
            this._btnDigitsPlus.MouseClick += new System.Windows.Forms.MouseEventHandler(this._btnDigitsPlus_MouseClick);
            // 
            // _labelA2
            // 
            this._labelA2.AutoSize = true;
            this._labelA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelA2.Location = new System.Drawing.Point(363, 78);
            this._labelA2.Name = "_labelA2";
            this._labelA2.Size = new System.Drawing.Size(20, 13);
            this._labelA2.TabIndex = 11;
            this._labelA2.Text = "A2";
            // 
            // _labelA1
            // 
            this._labelA1.AutoSize = true;
            this._labelA1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelA1.Location = new System.Drawing.Point(320, 78);
            this._labelA1.Name = "_labelA1";
            this._labelA1.Size = new System.Drawing.Size(20, 13);
            this._labelA1.TabIndex = 11;
            this._labelA1.Text = "A1";
            // 
            // _labelG2
            // 
            this._labelG2.AutoSize = true;
            this._labelG2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelG2.Location = new System.Drawing.Point(109, 78);
            this._labelG2.Name = "_labelG2";
            this._labelG2.Size = new System.Drawing.Size(13, 13);
            this._labelG2.TabIndex = 11;
            this._labelG2.Text = "2";
            // 
            // _labelG1
            // 
            this._labelG1.AutoSize = true;
            this._labelG1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelG1.Location = new System.Drawing.Point(70, 78);
            this._labelG1.Name = "_labelG1";
            this._labelG1.Size = new System.Drawing.Size(13, 13);
            this._labelG1.TabIndex = 11;
            this._labelG1.Text = "1";
            // 
            // _LEDA2On
            // 
            this._LEDA2On.Image = MELDEVO.Properties.Resources.LedGreen;
            this._LEDA2On.Location = new System.Drawing.Point(385, 77);
            this._LEDA2On.Name = "_LEDA2On";
            this._LEDA2On.Size = new System.Drawing.Size(16, 16);
            this._LEDA2On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDA2On.TabIndex = 10;
            this._LEDA2On.TabStop = false;
            // 
            // _LEDEOn
            // 
            this._LEDEOn.Image = MELDEVO.Properties.Resources.LedGreen;
            this._LEDEOn.Location = new System.Drawing.Point(297, 77);
            this._LEDEOn.Name = "_LEDEOn";
            this._LEDEOn.Size = new System.Drawing.Size(16, 16);
            this._LEDEOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDEOn.TabIndex = 9;
            this._LEDEOn.TabStop = false;
            // 
            // _LEDA1On
            // 
            this._LEDA1On.Image = MELDEVO.Properties.Resources.LedGreen;
            this._LEDA1On.Location = new System.Drawing.Point(342, 77);
            this._LEDA1On.Name = "_LEDA1On";
            this._LEDA1On.Size = new System.Drawing.Size(16, 16);
            this._LEDA1On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDA1On.TabIndex = 9;
            this._LEDA1On.TabStop = false;
            // 
            // _LEDA2Off
            // 
            this._LEDA2Off.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDA2Off.Location = new System.Drawing.Point(385, 77);
            this._LEDA2Off.Name = "_LEDA2Off";
            this._LEDA2Off.Size = new System.Drawing.Size(16, 16);
            this._LEDA2Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDA2Off.TabIndex = 7;
            this._LEDA2Off.TabStop = false;
            // 
            // _LEDEOff
            // 
            this._LEDEOff.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDEOff.Location = new System.Drawing.Point(297, 77);
            this._LEDEOff.Name = "_LEDEOff";
            this._LEDEOff.Size = new System.Drawing.Size(16, 16);
            this._LEDEOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDEOff.TabIndex = 7;
            this._LEDEOff.TabStop = false;
            // 
            // _LEDA1Off
            // 
            this._LEDA1Off.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDA1Off.Location = new System.Drawing.Point(342, 77);
            this._LEDA1Off.Name = "_LEDA1Off";
            this._LEDA1Off.Size = new System.Drawing.Size(16, 16);
            this._LEDA1Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDA1Off.TabIndex = 7;
            this._LEDA1Off.TabStop = false;
            // 
            // _LEDG2Off
            // 
            this._LEDG2Off.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDG2Off.Location = new System.Drawing.Point(124, 76);
            this._LEDG2Off.Name = "_LEDG2Off";
            this._LEDG2Off.Size = new System.Drawing.Size(16, 16);
            this._LEDG2Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDG2Off.TabIndex = 7;
            this._LEDG2Off.TabStop = false;
            // 
            // _LEDG2On
            // 
            this._LEDG2On.Image = MELDEVO.Properties.Resources.LedRed;
            this._LEDG2On.Location = new System.Drawing.Point(124, 76);
            this._LEDG2On.Name = "_LEDG2On";
            this._LEDG2On.Size = new System.Drawing.Size(16, 16);
            this._LEDG2On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDG2On.TabIndex = 6;
            this._LEDG2On.TabStop = false;
            // 
            // _LEDG1Off
            // 
            this._LEDG1Off.Image = MELDEVO.Properties.Resources.LedOff;
            this._LEDG1Off.Location = new System.Drawing.Point(85, 76);
            this._LEDG1Off.Name = "_LEDG1Off";
            this._LEDG1Off.Size = new System.Drawing.Size(16, 16);
            this._LEDG1Off.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDG1Off.TabIndex = 7;
            this._LEDG1Off.TabStop = false;
            // 
            // _LEDG1On
            // 
            this._LEDG1On.Image = MELDEVO.Properties.Resources.LedRed;
            this._LEDG1On.Location = new System.Drawing.Point(85, 76);
            this._LEDG1On.Name = "_LEDG1On";
            this._LEDG1On.Size = new System.Drawing.Size(16, 16);
            this._LEDG1On.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LEDG1On.TabIndex = 6;
            this._LEDG1On.TabStop = false;
            // 
            // comboDisplayMode
            // 
            this.comboDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDisplayMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboDisplayMode.FormattingEnabled = true;
            this.comboDisplayMode.Location = new System.Drawing.Point(10, 40);
            this.comboDisplayMode.Name = "comboDisplayMode";
            this.comboDisplayMode.Size = new System.Drawing.Size(130, 21);
            this.comboDisplayMode.TabIndex = 4;
            this.comboDisplayMode.SelectedIndexChanged += new System.EventHandler(this.comboDisplayMode_SelectedIndexChanged);
            // 
            // _labelE1
            // 
            this._labelE1.AutoSize = true;
            this._labelE1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelE1.Location = new System.Drawing.Point(275, 78);
            this._labelE1.Name = "_labelE1";
            this._labelE1.Size = new System.Drawing.Size(20, 13);
            this._labelE1.TabIndex = 2;
            this._labelE1.Text = "E1";
            // 
            // _labelDigitalIO
            // 
            this._labelDigitalIO.AutoSize = true;
            this._labelDigitalIO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelDigitalIO.Location = new System.Drawing.Point(155, 78);
            this._labelDigitalIO.Name = "_labelDigitalIO";
            this._labelDigitalIO.Size = new System.Drawing.Size(119, 13);
            this._labelDigitalIO.TabIndex = 2;
            this._labelDigitalIO.Text = "Digitale Ein / Ausgänge";
            // 
            // _labelLimits
            // 
            this._labelLimits.AutoSize = true;
            this._labelLimits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelLimits.Location = new System.Drawing.Point(8, 78);
            this._labelLimits.Name = "_labelLimits";
            this._labelLimits.Size = new System.Drawing.Size(61, 13);
            this._labelLimits.TabIndex = 1;
            this._labelLimits.Text = "Grenzwerte";
            this._labelLimits.Click += new System.EventHandler(this._labelLimits_Click);
            // 
            // _labelSignal
            // 
            this._labelSignal.AutoSize = true;
            this._labelSignal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelSignal.Location = new System.Drawing.Point(7, 24);
            this._labelSignal.Name = "_labelSignal";
            this._labelSignal.Size = new System.Drawing.Size(36, 13);
            this._labelSignal.TabIndex = 0;
            this._labelSignal.Text = "Signal";
            // 
            // _openFileDialog
            // 
            this._openFileDialog.FileName = "openFileDialog1";
            // 
            // _menuItemSubInterval
            // 
            this._menuItemSubInterval.Name = "_menuItemSubInterval";
            this._menuItemSubInterval.Size = new System.Drawing.Size(181, 22);
            this._menuItemSubInterval.Text = "Interval:";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(106)))));
            this.pictureBox3.Location = new System.Drawing.Point(12, 31);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(602, 50);
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(106)))));
            this.pictureBox2.Image = MELDEVO.Properties.Resources.MELDEVO_50px;
            this.pictureBox2.Location = new System.Drawing.Point(539, 31);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(75, 50);
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(106)))));
            this.pictureBox1.Image = MELDEVO.Properties.Resources.TitleLeft;
            this.pictureBox1.Location = new System.Drawing.Point(12, 31);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(67, 50);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 571);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(626, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _treeCtrl
            // 
            this._treeCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._treeCtrl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this._treeCtrl.BackColorPassive = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this._treeCtrl.ColOverlapFixed = 0;
            this._treeCtrl.ColOverlapVariable = 100;
            this._treeCtrl.ColumnHeaderHeight = 23;
            treeColumn1.AbsoluteWidth = 230;
            treeColumn1.Name = "Attribute";
            treeColumn1.RelativeWidth = 230;
            treeColumn1.Text = "Eigenschaft";
            treeColumn2.AbsoluteWidth = 100;
            treeColumn2.Name = "Value";
            treeColumn2.RelativeWidth = 298;
            treeColumn2.Text = "Wert";
            treeColumn2.VariableWidth = true;
            treeColumn3.AbsoluteWidth = 70;
            treeColumn3.Name = "Unit";
            treeColumn3.RelativeWidth = 70;
            treeColumn3.Text = "Einheit";
            this._treeCtrl.Columns.Add(treeColumn1);
            this._treeCtrl.Columns.Add(treeColumn2);
            this._treeCtrl.Columns.Add(treeColumn3);
            this._treeCtrl.Cursor = System.Windows.Forms.Cursors.Default;
            this._treeCtrl.DragDropMarkColor = System.Drawing.Color.Black;
            this._treeCtrl.Font = new System.Drawing.Font("MS Reference Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._treeCtrl.FullRowSelect = true;
            this._treeCtrl.LineColor = System.Drawing.SystemColors.ControlDark;
            this._treeCtrl.Location = new System.Drawing.Point(12, 261);
            this._treeCtrl.Model = null;
            this._treeCtrl.Name = "_treeCtrl";
            this._treeCtrl.NodeControls.Add(this._nodeStaticText);
            this._treeCtrl.NodeControls.Add(this._nodeTextBox);
            this._treeCtrl.NodeControls.Add(this._nodeCheckBox);
            this._treeCtrl.NodeControls.Add(this._nodeComboBox);
            this._treeCtrl.NodeControls.Add(this._nodeComboBoxEdit);
            this._treeCtrl.NodeControls.Add(this._nodeButton);
            this._treeCtrl.RowHeight = 22;
            this._treeCtrl.SelectedNode = null;
            this._treeCtrl.Size = new System.Drawing.Size(602, 307);
            this._treeCtrl.TabIndex = 0;
            this._treeCtrl.UseColumns = true;
            // 
            // _nodeTextBox
            // 
            this._nodeTextBox.EditEnabled = true;
            // 
            // _nodeComboBox
            // 
            this._nodeComboBox.EditEnabled = true;
            // 
            // _nodeComboBoxEdit
            // 
            this._nodeComboBoxEdit.EditEnabled = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 593);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._groupBoxMeasurement);
            this.Controls.Add(this._groupBoxDevice);
            this.Controls.Add(this._treeCtrl);
            this.Controls.Add(this._menuStripMain);
            this.Controls.Add(this.pictureBox3);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this._menuStripMain;
            this.MinimumSize = new System.Drawing.Size(492, 614);
            this.Name = "FormMain";
            this.Text = "Software Assistent MELDEVO600";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormMain_KeyPress);
            this._menuStripMain.ResumeLayout(false);
            this._menuStripMain.PerformLayout();
            this._groupBoxDevice.ResumeLayout(false);
            this._groupBoxMeasurement.ResumeLayout(false);
            this._groupBoxMeasurement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS2Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS1Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS2On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDPS1On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA2On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDEOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA1On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA2Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDEOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDA1Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG2Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG2On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG1Off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LEDG1On)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip _menuStripMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem _menuItemMainFile;
        private System.Windows.Forms.ToolStripMenuItem _menuItemFileOpen;
        private System.Windows.Forms.ToolStripMenuItem _menuItemFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem _menuItemExit;
        private System.Windows.Forms.ToolStripMenuItem _menuItemMainDevice;
        private System.Windows.Forms.ToolStripMenuItem _menuItemDeviceReread;
        private System.Windows.Forms.ToolStripMenuItem _menuItemDeviceRestart;
        private System.Windows.Forms.ToolStripMenuItem _menuItemDeviceFactoryDefaults;
        private System.Windows.Forms.ToolStripMenuItem _menuItemDeviceRecordInterval;
        private System.Windows.Forms.ToolStripMenuItem _menuItemSubInterval;
        private System.Windows.Forms.ToolStripMenuItem _menuItemRecord;
        private System.Windows.Forms.ToolStripMenuItem _menuItemMainOptions;
        private System.Windows.Forms.ToolStripMenuItem _menuItemDirectoryRecording;
        private System.Windows.Forms.ToolStripMenuItem _menuItemLanguage;
        private System.Windows.Forms.ToolStripMenuItem _menuItemShowCommunicationWindow;
        private System.Windows.Forms.ToolStripMenuItem _menuItemMainHelp;
        private System.Windows.Forms.ToolStripMenuItem _menuItemHelpTrack;
        private System.Windows.Forms.ToolStripMenuItem _menuItemHelpFirstSteps;
        private System.Windows.Forms.ToolStripMenuItem _menuItemHelpOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _menuItemHelpAbout;
        private System.Windows.Forms.GroupBox _groupBoxDevice;
        private System.Windows.Forms.Label _labelAddress;
        private System.Windows.Forms.ComboBox _comboBoxIPAddresses;
        private System.Windows.Forms.GroupBox _groupBoxMeasurement;
        private System.Windows.Forms.Label _labelDigitalIO;
        private System.Windows.Forms.Label _labelLimits;
        private System.Windows.Forms.Label _labelSignal;
        private System.Windows.Forms.ComboBox comboDisplayMode;
        private System.Windows.Forms.OpenFileDialog _openFileDialog;
        private System.Windows.Forms.SaveFileDialog _saveFileDialog;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox _LEDG1On;
        private System.Windows.Forms.Label _labelA2;
        private System.Windows.Forms.Label _labelA1;
        private System.Windows.Forms.Label _labelG2;
        private System.Windows.Forms.Label _labelG1;
        private System.Windows.Forms.PictureBox _LEDA2On;
        private System.Windows.Forms.PictureBox _LEDA1On;
        private System.Windows.Forms.PictureBox _LEDA2Off;
        private System.Windows.Forms.PictureBox _LEDA1Off;
        private System.Windows.Forms.PictureBox _LEDG2Off;
        private System.Windows.Forms.PictureBox _LEDG2On;
        private System.Windows.Forms.PictureBox _LEDG1Off;
        private System.Windows.Forms.Button _btnDigitsMinus;
        private System.Windows.Forms.Button _btnDigitsPlus;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.FolderBrowserDialog _folderBrowserDlg;
        private System.Windows.Forms.PictureBox _LEDEOn;
        private System.Windows.Forms.PictureBox _LEDEOff;
        private System.Windows.Forms.Label _labelE1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem _menuItemUDPNetworkConfig;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval1sec;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval2sec;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval4sec;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval8sec;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval30sec;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval60sec;
        private System.Windows.Forms.ToolStripMenuItem _menuItemIterval120sec;
        private System.Windows.Forms.ToolStripMenuItem _linienschreiberToolStripMenuItem;
        private System.Windows.Forms.Label _labelPS2;
        private System.Windows.Forms.Label _labelPS1;
        private System.Windows.Forms.PictureBox _LEDPS2Off;
        private System.Windows.Forms.PictureBox _LEDPS1Off;
        private System.Windows.Forms.PictureBox _LEDPS2On;
        private System.Windows.Forms.PictureBox _LEDPS1On;
        private System.Windows.Forms.Label _labelParameterSet;
        private System.Windows.Forms.ToolStripMenuItem _menuItemChangeParameterSet;
        private System.Windows.Forms.ToolStripMenuItem _menuItemDeviceIdentify;
        private MELDEVO.Controls.Tree.TreeViewAdv _treeCtrl;
        private MELDEVO.Controls.Tree.NodeControls.CtrlStaticText _nodeStaticText;
        private MELDEVO.Controls.Tree.NodeControls.CtrlTextBox _nodeTextBox;
        private MELDEVO.Controls.Tree.NodeControls.CtrlCheckBox _nodeCheckBox;
        private MELDEVO.Controls.Tree.NodeControls.CtrlComboBox _nodeComboBox;
        private MELDEVO.Controls.Tree.NodeControls.CtrlComboBoxEdit _nodeComboBoxEdit;
        private MELDEVO.Controls.Tree.NodeControls.CtrlButton _nodeButton;
    }
}
