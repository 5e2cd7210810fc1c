using MELDEVO.Controls.Tree.NodeControls;

namespace NorraVo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            MELDEVO.Controls.Tree.TreeColumn tree_column1 = new MELDEVO.Controls.Tree.TreeColumn();
            MELDEVO.Controls.Tree.TreeColumn tree_column2 = new MELDEVO.Controls.Tree.TreeColumn();
            MELDEVO.Controls.Tree.TreeColumn tree_column3 = new MELDEVO.Controls.Tree.TreeColumn();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanForModulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeNetworkAdapterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxTitleRight = new System.Windows.Forms.PictureBox();
            this.pictureBoxTitleLeft = new System.Windows.Forms.PictureBox();
            this.pictureBoxTitleMiddle = new System.Windows.Forms.PictureBox();
            this.labelHardwareVersions = new System.Windows.Forms.Label();
            this.labelFirmwareVersions = new System.Windows.Forms.Label();
            this.groupBoxScan = new System.Windows.Forms.GroupBox();
            this.buttonScan = new System.Windows.Forms.Button();
            this.progressBarScan = new System.Windows.Forms.ProgressBar();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.groupBoxResults = new System.Windows.Forms.GroupBox();
            this.labelUpdatePossible = new System.Windows.Forms.Label();
            this.listViewHardwareVersions = new System.Windows.Forms.ListView();
            this.columnHeaderHardwareVersions = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderUpdatePossible = new System.Windows.Forms.ColumnHeader();
            this.labelVersionInformation = new System.Windows.Forms.Label();
            this.treeViewModules = new MELDEVO.Controls.Tree.TreeViewAdv();
            this._nodeStaticText = new MELDEVO.Controls.Tree.NodeControls.CtrlStaticTextUpdater();
            this._nodeCheckBox = new MELDEVO.Controls.Tree.NodeControls.CtrlCheckBoxUpdater(false);
            this._nodeThreeStateCheckBox = new MELDEVO.Controls.Tree.NodeControls.CtrlCheckBoxUpdater(true);
            this.ctrlTextBox1 = new MELDEVO.Controls.Tree.NodeControls.CtrlTextBox();
            this.ctrlTextBox2 = new MELDEVO.Controls.Tree.NodeControls.CtrlTextBox();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitleRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitleLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitleMiddle)).BeginInit();
            this.groupBoxScan.SuspendLayout();
            this.groupBoxResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(718, 24);
            this.menuStrip.TabIndex = 8;
            this.menuStrip.Text = "menuStrip1";
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanForModulesToolStripMenuItem,
            this.changeNetworkAdapterToolStripMenuItem,
            this.upgradeToolStripMenuItem});
            this.deviceToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deviceToolStripMenuItem.Image")));
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.deviceToolStripMenuItem.Text = "Device";
            // 
            // scanForModulesToolStripMenuItem
            // 
            this.scanForModulesToolStripMenuItem.Name = "scanForModulesToolStripMenuItem";
            this.scanForModulesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.scanForModulesToolStripMenuItem.Text = "Scan for modules";
            this.scanForModulesToolStripMenuItem.Click += new System.EventHandler(this.scanForModulesToolStripMenuItem_Click);
            // 
            // changeNetworkAdapterToolStripMenuItem
            // 
            this.changeNetworkAdapterToolStripMenuItem.Name = "changeNetworkAdapterToolStripMenuItem";
            this.changeNetworkAdapterToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.changeNetworkAdapterToolStripMenuItem.Text = "Change network adapter...";
            this.changeNetworkAdapterToolStripMenuItem.Click += new System.EventHandler(this.changeNetworkAdapterToolStripMenuItem_Click);
            // 
            // upgradeToolStripMenuItem
            // 
            this.upgradeToolStripMenuItem.Name = "upgradeToolStripMenuItem";
            this.upgradeToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.upgradeToolStripMenuItem.Text = "Upgrade...";
            this.upgradeToolStripMenuItem.Click += new System.EventHandler(this.upgradeToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem});
            this.optionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("optionsToolStripMenuItem.Image")));
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.languageToolStripMenuItem.Text = "Language";
            this.languageToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.openToolStripMenuItem.Text = "Help";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // pictureBoxTitleRight
            // 
            this.pictureBoxTitleRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxTitleRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(106)))));
            this.pictureBoxTitleRight.Image = global::NorraVo.Properties.Resources.TitleRight;
            this.pictureBoxTitleRight.Location = new System.Drawing.Point(630, 31);
            this.pictureBoxTitleRight.Name = "pictureBoxTitleRight";
            this.pictureBoxTitleRight.Size = new System.Drawing.Size(75, 50);
            this.pictureBoxTitleRight.TabIndex = 10;
            this.pictureBoxTitleRight.TabStop = false;
            // 
            // pictureBoxTitleLeft
            // 
            this.pictureBoxTitleLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(106)))));
            this.pictureBoxTitleLeft.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTitleLeft.Image")));
            this.pictureBoxTitleLeft.Location = new System.Drawing.Point(12, 31);
            this.pictureBoxTitleLeft.Name = "pictureBoxTitleLeft";
            this.pictureBoxTitleLeft.Size = new System.Drawing.Size(65, 50);
            this.pictureBoxTitleLeft.TabIndex = 9;
            this.pictureBoxTitleLeft.TabStop = false;
            // 
            // pictureBoxTitleMiddle
            // 
            this.pictureBoxTitleMiddle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxTitleMiddle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(46)))), ((int)(((byte)(106)))));
            this.pictureBoxTitleMiddle.Location = new System.Drawing.Point(12, 31);
            this.pictureBoxTitleMiddle.Name = "pictureBoxTitleMiddle";
            this.pictureBoxTitleMiddle.Size = new System.Drawing.Size(694, 50);
            this.pictureBoxTitleMiddle.TabIndex = 7;
            this.pictureBoxTitleMiddle.TabStop = false;
            // 
            // labelHardwareVersions
            // 
            this.labelHardwareVersions.AutoSize = true;
            this.labelHardwareVersions.Location = new System.Drawing.Point(6, 28);
            this.labelHardwareVersions.Name = "labelHardwareVersions";
            this.labelHardwareVersions.Size = new System.Drawing.Size(125, 13);
            this.labelHardwareVersions.TabIndex = 11;
            this.labelHardwareVersions.Text = "Hardware versions found";
            // 
            // labelFirmwareVersions
            // 
            this.labelFirmwareVersions.AutoSize = true;
            this.labelFirmwareVersions.Location = new System.Drawing.Point(6, 149);
            this.labelFirmwareVersions.Name = "labelFirmwareVersions";
            this.labelFirmwareVersions.Size = new System.Drawing.Size(214, 13);
            this.labelFirmwareVersions.TabIndex = 13;
            this.labelFirmwareVersions.Text = "Modules with the selected hardware version";
            // 
            // groupBoxScan
            // 
            this.groupBoxScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxScan.Controls.Add(this.buttonScan);
            this.groupBoxScan.Controls.Add(this.progressBarScan);
            this.groupBoxScan.Location = new System.Drawing.Point(12, 87);
            this.groupBoxScan.Name = "groupBoxScan";
            this.groupBoxScan.Size = new System.Drawing.Size(694, 55);
            this.groupBoxScan.TabIndex = 17;
            this.groupBoxScan.TabStop = false;
            this.groupBoxScan.Text = "Scan";
            // 
            // buttonScan
            // 
            this.buttonScan.Location = new System.Drawing.Point(269, 19);
            this.buttonScan.Name = "buttonScan";
            this.buttonScan.Size = new System.Drawing.Size(75, 23);
            this.buttonScan.TabIndex = 16;
            this.buttonScan.Text = "Scan";
            this.buttonScan.UseVisualStyleBackColor = true;
            this.buttonScan.Click += new System.EventHandler(this.buttonScan_Click);
            // 
            // progressBarScan
            // 
            this.progressBarScan.Location = new System.Drawing.Point(9, 19);
            this.progressBarScan.Maximum = 3;
            this.progressBarScan.Name = "progressBarScan";
            this.progressBarScan.Size = new System.Drawing.Size(254, 23);
            this.progressBarScan.TabIndex = 15;
            // 
            // buttonUpgrade
            // 
            this.buttonUpgrade.Location = new System.Drawing.Point(268, 44);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(75, 23);
            this.buttonUpgrade.TabIndex = 16;
            this.buttonUpgrade.Text = "Upgrade";
            this.buttonUpgrade.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            // 
            // groupBoxResults
            // 
            this.groupBoxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxResults.Controls.Add(this.labelUpdatePossible);
            this.groupBoxResults.Controls.Add(this.listViewHardwareVersions);
            this.groupBoxResults.Controls.Add(this.labelVersionInformation);
            this.groupBoxResults.Controls.Add(this.treeViewModules);
            this.groupBoxResults.Controls.Add(this.buttonUpgrade);
            this.groupBoxResults.Controls.Add(this.labelHardwareVersions);
            this.groupBoxResults.Controls.Add(this.labelFirmwareVersions);
            this.groupBoxResults.Location = new System.Drawing.Point(12, 148);
            this.groupBoxResults.Name = "groupBoxResults";
            this.groupBoxResults.Size = new System.Drawing.Size(694, 538);
            this.groupBoxResults.TabIndex = 18;
            this.groupBoxResults.TabStop = false;
            this.groupBoxResults.Text = "Results";
            // 
            // labelUpdatePossible
            // 
            this.labelUpdatePossible.AutoSize = true;
            this.labelUpdatePossible.Location = new System.Drawing.Point(178, 28);
            this.labelUpdatePossible.Name = "labelUpdatePossible";
            this.labelUpdatePossible.Size = new System.Drawing.Size(83, 13);
            this.labelUpdatePossible.TabIndex = 19;
            this.labelUpdatePossible.Text = "Update possible";
            this.labelUpdatePossible.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // listViewHardwareVersions
            // 
            this.listViewHardwareVersions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderHardwareVersions,
            this.columnHeaderUpdatePossible});
            this.listViewHardwareVersions.FullRowSelect = true;
            this.listViewHardwareVersions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHardwareVersions.HideSelection = false;
            this.listViewHardwareVersions.Location = new System.Drawing.Point(6, 44);
            this.listViewHardwareVersions.MultiSelect = false;
            this.listViewHardwareVersions.Name = "listViewHardwareVersions";
            this.listViewHardwareVersions.Size = new System.Drawing.Size(258, 82);
            this.listViewHardwareVersions.TabIndex = 18;
            this.listViewHardwareVersions.UseCompatibleStateImageBehavior = false;
            this.listViewHardwareVersions.View = System.Windows.Forms.View.Details;
            this.listViewHardwareVersions.SelectedIndexChanged += new System.EventHandler(this.listViewHardwareVersions_SelectedIndexChanged);
            // 
            // columnHeaderHardwareVersions
            // 
            this.columnHeaderHardwareVersions.Width = 180;
            // 
            // columnHeaderUpdatePossible
            // 
            this.columnHeaderUpdatePossible.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeaderUpdatePossible.Width = 70;
            // 
            // labelVersionInformation
            // 
            this.labelVersionInformation.AutoSize = true;
            this.labelVersionInformation.Location = new System.Drawing.Point(270, 73);
            this.labelVersionInformation.Name = "labelVersionInformation";
            this.labelVersionInformation.Size = new System.Drawing.Size(274, 13);
            this.labelVersionInformation.TabIndex = 17;
            this.labelVersionInformation.Text = "Only modules with hardware version 3.x can be updated.";
            // 
            // treeViewModules
            // 
            this.treeViewModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewModules.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewModules.BackColorPassive = System.Drawing.SystemColors.ControlDark;
            this.treeViewModules.ColOverlapFixed = 0;
            this.treeViewModules.ColOverlapVariable = 100;
            tree_column1.AbsoluteWidth = 200;
            tree_column1.Name = "FirmwareModule";
            tree_column1.RelativeWidth = 200;
            tree_column1.Text = "Firmware / Module";
            this.treeViewModules.Columns.Add(tree_column1);
            tree_column2.AbsoluteWidth = 200;
            tree_column2.Name = "MACAddress";
            tree_column2.RelativeWidth = 200;
            tree_column2.Text = "MAC address";
            this.treeViewModules.Columns.Add(tree_column2);
            tree_column3.AbsoluteWidth = 120;
            tree_column3.Name = "Upgrade";
            tree_column3.RelativeWidth = 120;
            tree_column3.Text = "Upgrade";
            this.treeViewModules.Columns.Add(tree_column3);
            this.treeViewModules.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeViewModules.DragDropMarkColor = System.Drawing.Color.Black;
            this.treeViewModules.LineColor = System.Drawing.SystemColors.ControlDark;
            this.treeViewModules.Location = new System.Drawing.Point(6, 165);
            this.treeViewModules.Model = null;
            this.treeViewModules.Name = "treeViewModules";
            this.treeViewModules.NodeControls.Add(this._nodeStaticText);
            this.treeViewModules.NodeControls.Add(this._nodeCheckBox);
            this.treeViewModules.NodeControls.Add(this._nodeThreeStateCheckBox);
            this.treeViewModules.SelectedNode = null;
            this.treeViewModules.Size = new System.Drawing.Size(682, 367);
            this.treeViewModules.TabIndex = 14;
            this.treeViewModules.Text = "treeViewAdv1";
            this.treeViewModules.UseColumns = true;
            // 
            // _nodeThreeStateCheckBox
            // 
            this._nodeThreeStateCheckBox.ThreeState = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 698);
            this.Controls.Add(this.groupBoxResults);
            this.Controls.Add(this.groupBoxScan);
            this.Controls.Add(this.pictureBoxTitleRight);
            this.Controls.Add(this.pictureBoxTitleLeft);
            this.Controls.Add(this.pictureBoxTitleMiddle);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FormMain";
            this.Text = "MELDEVO600 Firmware Updater";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitleRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitleLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitleMiddle)).EndInit();
            this.groupBoxScan.ResumeLayout(false);
            this.groupBoxResults.ResumeLayout(false);
            this.groupBoxResults.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxTitleMiddle;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanForModulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxTitleLeft;
        private System.Windows.Forms.PictureBox pictureBoxTitleRight;
        private System.Windows.Forms.Label labelHardwareVersions;

        #region ListView

        private System.Windows.Forms.ListView listViewHardwareVersions;

        #endregion

        private System.Windows.Forms.Label labelFirmwareVersions;
        private System.Windows.Forms.GroupBox groupBoxScan;
        private System.Windows.Forms.GroupBox groupBoxResults;
        private System.Windows.Forms.ToolStripMenuItem changeNetworkAdapterToolStripMenuItem;
        private System.Windows.Forms.ProgressBar progressBarScan;
        private System.Windows.Forms.Button buttonUpgrade;
        private CtrlTextBox ctrlTextBox1;
        private CtrlTextBox ctrlTextBox2;
        private MELDEVO.Controls.Tree.TreeViewAdv treeViewModules;
        private CtrlStaticTextUpdater _nodeStaticText;
        private CtrlCheckBoxUpdater _nodeCheckBox;
        private CtrlCheckBoxUpdater _nodeThreeStateCheckBox;
        private System.Windows.Forms.Button buttonScan;
        private System.Windows.Forms.ToolStripMenuItem upgradeToolStripMenuItem;
        private System.Windows.Forms.Label labelVersionInformation;
        private System.Windows.Forms.Label labelUpdatePossible;
        private System.Windows.Forms.ColumnHeader columnHeaderHardwareVersions;
        private System.Windows.Forms.ColumnHeader columnHeaderUpdatePossible;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
    }
}
