namespace MELDEVO.Dialogs
{
    partial class DlgScanReport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgScanReport));
            this._buttonClose = new System.Windows.Forms.Button();
            this._listViewData = new System.Windows.Forms.ListView();
            this._columnHeaderMacAddress = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderDeviceName = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderIpAddress = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderSubnet = new System.Windows.Forms.ColumnHeader();
            this._buttonSave = new System.Windows.Forms.Button();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._labelInfo = new System.Windows.Forms.Label();
            this._groupBoxInfo = new System.Windows.Forms.GroupBox();
            this._groupBoxInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonClose
            // 
            this._buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonClose.Location = new System.Drawing.Point(596, 346);
            this._buttonClose.Name = "_buttonClose";
            this._buttonClose.Size = new System.Drawing.Size(75, 23);
            this._buttonClose.TabIndex = 1;
            this._buttonClose.Text = "Close";
            this._buttonClose.UseVisualStyleBackColor = true;
            this._buttonClose.Click += new System.EventHandler(this._buttonClose_Click);
            // 
            // _listViewData
            // 
            this._listViewData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listViewData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderMacAddress,
            this._columnHeaderDeviceName,
            this._columnHeaderIpAddress,
            this._columnHeaderSubnet});
            this._listViewData.Location = new System.Drawing.Point(12, 18);
            this._listViewData.Name = "_listViewData";
            this._listViewData.Size = new System.Drawing.Size(455, 322);
            this._listViewData.TabIndex = 2;
            this._listViewData.UseCompatibleStateImageBehavior = false;
            this._listViewData.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeaderMacAddress
            // 
            this._columnHeaderMacAddress.Text = "MAC address";
            this._columnHeaderMacAddress.Width = 100;
            // 
            // _columnHeaderDeviceName
            // 
            this._columnHeaderDeviceName.Text = "Device name";
            this._columnHeaderDeviceName.Width = 150;
            // 
            // _columnHeaderIpAddress
            // 
            this._columnHeaderIpAddress.Text = "IP address";
            this._columnHeaderIpAddress.Width = 100;
            // 
            // _columnHeaderSubnet
            // 
            this._columnHeaderSubnet.Text = "Subnet";
            this._columnHeaderSubnet.Width = 100;
            // 
            // _buttonSave
            // 
            this._buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonSave.AutoSize = true;
            this._buttonSave.Location = new System.Drawing.Point(12, 346);
            this._buttonSave.Name = "_buttonSave";
            this._buttonSave.Size = new System.Drawing.Size(83, 23);
            this._buttonSave.TabIndex = 3;
            this._buttonSave.Text = "Save as csv";
            this._buttonSave.UseVisualStyleBackColor = true;
            this._buttonSave.Visible = false;
            this._buttonSave.Click += new System.EventHandler(this._buttonSave_Click);
            // 
            // _labelInfo
            // 
            this._labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelInfo.Location = new System.Drawing.Point(6, 16);
            this._labelInfo.Name = "_labelInfo";
            this._labelInfo.Size = new System.Drawing.Size(186, 309);
            this._labelInfo.TabIndex = 4;
            this._labelInfo.Text = resources.GetString("_labelInfo.Text");
            // 
            // _groupBoxInfo
            // 
            this._groupBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxInfo.Controls.Add(this._labelInfo);
            this._groupBoxInfo.Location = new System.Drawing.Point(473, 12);
            this._groupBoxInfo.Name = "_groupBoxInfo";
            this._groupBoxInfo.Size = new System.Drawing.Size(198, 328);
            this._groupBoxInfo.TabIndex = 5;
            this._groupBoxInfo.TabStop = false;
            this._groupBoxInfo.Text = "Info";
            // 
            // DlgScanReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(683, 381);
            this.Controls.Add(this._groupBoxInfo);
            this.Controls.Add(this._buttonSave);
            this.Controls.Add(this._listViewData);
            this.Controls.Add(this._buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "DlgScanReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan Report";
            this.Load += new System.EventHandler(this.ScanReport_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScanReport_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgScanReport_KeyDown);
            this._groupBoxInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Button _buttonClose;
        private System.Windows.Forms.ListView _listViewData;
        private System.Windows.Forms.ColumnHeader _columnHeaderMacAddress;
        private System.Windows.Forms.ColumnHeader _columnHeaderDeviceName;
        private System.Windows.Forms.ColumnHeader _columnHeaderIpAddress;
        private System.Windows.Forms.ColumnHeader _columnHeaderSubnet;
        private System.Windows.Forms.Button _buttonSave;
        private System.Windows.Forms.SaveFileDialog _saveFileDialog;
        private System.Windows.Forms.Label _labelInfo;
        private System.Windows.Forms.GroupBox _groupBoxInfo;
    }
}
