namespace MELDEVO.Dialogs
{
    partial class DlgAutoIpConfig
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._listViewModulesIPConfig = new System.Windows.Forms.ListView();
            this._columnHeaderMACAddress = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderIPAddress = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderModuleName = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this._buttonClose = new System.Windows.Forms.Button();
            this._buttonStop = new System.Windows.Forms.Button();
            this._labelPerCentSign = new System.Windows.Forms.Label();
            this._labelPerCentValue = new System.Windows.Forms.Label();
            this._labelCurrentModule = new System.Windows.Forms.Label();
            this._labelNewIpCaption = new System.Windows.Forms.Label();
            this._labelModuleNameCaption = new System.Windows.Forms.Label();
            this._labelMacAddressCaption = new System.Windows.Forms.Label();
            this._labelNewIp = new System.Windows.Forms.Label();
            this._labelModuleName = new System.Windows.Forms.Label();
            this._labelMacAddress = new System.Windows.Forms.Label();
            this._labelProgress = new System.Windows.Forms.Label();
            this._labelOperationFinished = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(12, 126);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(451, 17);
            this._progressBar.TabIndex = 0;
            // 
            // _listViewModulesIPConfig
            // 
            this._listViewModulesIPConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listViewModulesIPConfig.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderMACAddress,
            this._columnHeaderIPAddress,
            this._columnHeaderModuleName,
            this._columnHeaderStatus});
            this._listViewModulesIPConfig.FullRowSelect = true;
            this._listViewModulesIPConfig.GridLines = true;
            this._listViewModulesIPConfig.Location = new System.Drawing.Point(12, 149);
            this._listViewModulesIPConfig.Name = "_listViewModulesIPConfig";
            this._listViewModulesIPConfig.Size = new System.Drawing.Size(451, 310);
            this._listViewModulesIPConfig.TabIndex = 1;
            this._listViewModulesIPConfig.UseCompatibleStateImageBehavior = false;
            this._listViewModulesIPConfig.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeaderMACAddress
            // 
            this._columnHeaderMACAddress.Text = "MAC address";
            this._columnHeaderMACAddress.Width = 100;
            // 
            // _columnHeaderIPAddress
            // 
            this._columnHeaderIPAddress.Text = "IP address";
            this._columnHeaderIPAddress.Width = 100;
            // 
            // _columnHeaderModuleName
            // 
            this._columnHeaderModuleName.Text = "Module name";
            this._columnHeaderModuleName.Width = 147;
            // 
            // _columnHeaderStatus
            // 
            this._columnHeaderStatus.Text = "Status";
            this._columnHeaderStatus.Width = 100;
            // 
            // _buttonClose
            // 
            this._buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._buttonClose.Enabled = false;
            this._buttonClose.Location = new System.Drawing.Point(388, 465);
            this._buttonClose.Name = "_buttonClose";
            this._buttonClose.Size = new System.Drawing.Size(75, 23);
            this._buttonClose.TabIndex = 2;
            this._buttonClose.Text = "Close";
            this._buttonClose.UseVisualStyleBackColor = true;
            this._buttonClose.Click += new System.EventHandler(this._buttonClose_Click);
            // 
            // _buttonStop
            // 
            this._buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonStop.Location = new System.Drawing.Point(12, 465);
            this._buttonStop.Name = "_buttonStop";
            this._buttonStop.Size = new System.Drawing.Size(75, 23);
            this._buttonStop.TabIndex = 3;
            this._buttonStop.Text = "Stop";
            this._buttonStop.UseVisualStyleBackColor = true;
            this._buttonStop.Click += new System.EventHandler(this._buttonStop_Click);
            // 
            // _labelPerCentSign
            // 
            this._labelPerCentSign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._labelPerCentSign.AutoSize = true;
            this._labelPerCentSign.Location = new System.Drawing.Point(448, 110);
            this._labelPerCentSign.Name = "_labelPerCentSign";
            this._labelPerCentSign.Size = new System.Drawing.Size(15, 13);
            this._labelPerCentSign.TabIndex = 4;
            this._labelPerCentSign.Text = "%";
            this._labelPerCentSign.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _labelPerCentValue
            // 
            this._labelPerCentValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._labelPerCentValue.Location = new System.Drawing.Point(421, 110);
            this._labelPerCentValue.Name = "_labelPerCentValue";
            this._labelPerCentValue.Size = new System.Drawing.Size(28, 13);
            this._labelPerCentValue.TabIndex = 4;
            this._labelPerCentValue.Text = "0";
            this._labelPerCentValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _labelCurrentModule
            // 
            this._labelCurrentModule.AutoSize = true;
            this._labelCurrentModule.Location = new System.Drawing.Point(15, 9);
            this._labelCurrentModule.Name = "_labelCurrentModule";
            this._labelCurrentModule.Size = new System.Drawing.Size(81, 13);
            this._labelCurrentModule.TabIndex = 5;
            this._labelCurrentModule.Text = "Current module:";
            // 
            // _labelNewIpCaption
            // 
            this._labelNewIpCaption.AutoSize = true;
            this._labelNewIpCaption.Location = new System.Drawing.Point(15, 81);
            this._labelNewIpCaption.Name = "_labelNewIpCaption";
            this._labelNewIpCaption.Size = new System.Drawing.Size(85, 13);
            this._labelNewIpCaption.TabIndex = 7;
            this._labelNewIpCaption.Text = "New IP address:";
            // 
            // _labelModuleNameCaption
            // 
            this._labelModuleNameCaption.AutoSize = true;
            this._labelModuleNameCaption.Location = new System.Drawing.Point(15, 39);
            this._labelModuleNameCaption.Name = "_labelModuleNameCaption";
            this._labelModuleNameCaption.Size = new System.Drawing.Size(74, 13);
            this._labelModuleNameCaption.TabIndex = 7;
            this._labelModuleNameCaption.Text = "Module name:";
            // 
            // _labelMacAddressCaption
            // 
            this._labelMacAddressCaption.AutoSize = true;
            this._labelMacAddressCaption.Location = new System.Drawing.Point(15, 60);
            this._labelMacAddressCaption.Name = "_labelMacAddressCaption";
            this._labelMacAddressCaption.Size = new System.Drawing.Size(73, 13);
            this._labelMacAddressCaption.TabIndex = 7;
            this._labelMacAddressCaption.Text = "MAC address:";
            // 
            // _labelNewIp
            // 
            this._labelNewIp.AutoSize = true;
            this._labelNewIp.Location = new System.Drawing.Point(122, 81);
            this._labelNewIp.Name = "_labelNewIp";
            this._labelNewIp.Size = new System.Drawing.Size(50, 13);
            this._labelNewIp.TabIndex = 7;
            this._labelNewIp.Text = "<NONE>";
            // 
            // _labelModuleName
            // 
            this._labelModuleName.AutoSize = true;
            this._labelModuleName.Location = new System.Drawing.Point(122, 39);
            this._labelModuleName.Name = "_labelModuleName";
            this._labelModuleName.Size = new System.Drawing.Size(50, 13);
            this._labelModuleName.TabIndex = 7;
            this._labelModuleName.Text = "<NONE>";
            // 
            // _labelMacAddress
            // 
            this._labelMacAddress.AutoSize = true;
            this._labelMacAddress.Location = new System.Drawing.Point(122, 60);
            this._labelMacAddress.Name = "_labelMacAddress";
            this._labelMacAddress.Size = new System.Drawing.Size(50, 13);
            this._labelMacAddress.TabIndex = 7;
            this._labelMacAddress.Text = "<NONE>";
            // 
            // _labelProgress
            // 
            this._labelProgress.AutoSize = true;
            this._labelProgress.Location = new System.Drawing.Point(15, 110);
            this._labelProgress.Name = "_labelProgress";
            this._labelProgress.Size = new System.Drawing.Size(51, 13);
            this._labelProgress.TabIndex = 7;
            this._labelProgress.Text = "Progress:";
            // 
            // _labelOperationFinished
            // 
            this._labelOperationFinished.AutoSize = true;
            this._labelOperationFinished.Location = new System.Drawing.Point(15, 22);
            this._labelOperationFinished.Name = "_labelOperationFinished";
            this._labelOperationFinished.Size = new System.Drawing.Size(95, 13);
            this._labelOperationFinished.TabIndex = 5;
            this._labelOperationFinished.Text = "Operation finished!";
            this._labelOperationFinished.Visible = false;
            // 
            // DlgAutoIpConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 500);
            this.ControlBox = false;
            this.Controls.Add(this._labelMacAddress);
            this.Controls.Add(this._labelMacAddressCaption);
            this.Controls.Add(this._labelModuleName);
            this.Controls.Add(this._labelNewIp);
            this.Controls.Add(this._labelModuleNameCaption);
            this.Controls.Add(this._labelProgress);
            this.Controls.Add(this._labelNewIpCaption);
            this.Controls.Add(this._labelOperationFinished);
            this.Controls.Add(this._labelCurrentModule);
            this.Controls.Add(this._labelPerCentValue);
            this.Controls.Add(this._labelPerCentSign);
            this.Controls.Add(this._buttonStop);
            this.Controls.Add(this._buttonClose);
            this.Controls.Add(this._listViewModulesIPConfig);
            this.Controls.Add(this._progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(340, 330);
            this.Name = "DlgAutoIpConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Automatic IP configuration";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AutoIpConfig_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoIpConfig_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgAutoIpConfig_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.ListView _listViewModulesIPConfig;
        private System.Windows.Forms.ColumnHeader _columnHeaderMACAddress;
        private System.Windows.Forms.ColumnHeader _columnHeaderIPAddress;
        private System.Windows.Forms.ColumnHeader _columnHeaderModuleName;
        private System.Windows.Forms.Button _buttonClose;
        private System.Windows.Forms.Button _buttonStop;
        private System.Windows.Forms.Label _labelPerCentSign;
        private System.Windows.Forms.Label _labelPerCentValue;
        private System.Windows.Forms.Label _labelCurrentModule;
        private System.Windows.Forms.ColumnHeader _columnHeaderStatus;
        private System.Windows.Forms.Label _labelNewIpCaption;
        private System.Windows.Forms.Label _labelModuleNameCaption;
        private System.Windows.Forms.Label _labelMacAddressCaption;
        private System.Windows.Forms.Label _labelNewIp;
        private System.Windows.Forms.Label _labelModuleName;
        private System.Windows.Forms.Label _labelMacAddress;
        private System.Windows.Forms.Label _labelProgress;
        private System.Windows.Forms.Label _labelOperationFinished;
    }
}
