namespace MELDEVO.Dialogs
{
    partial class DlgAdditionalIPAddress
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
            this._labelIPAddress = new System.Windows.Forms.Label();
            this._usrCtrlIpAddress = new MELDEVO.Controls.IpAddress.UsrCtrlIpAddress();
            this._buttonOk = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelIPAddress
            // 
            this._labelIPAddress.AutoSize = true;
            this._labelIPAddress.Location = new System.Drawing.Point(12, 9);
            this._labelIPAddress.Name = "_labelIPAddress";
            this._labelIPAddress.Size = new System.Drawing.Size(61, 13);
            this._labelIPAddress.TabIndex = 0;
            this._labelIPAddress.Text = "IP address:";
            // 
            // _usrCtrlIpAddress
            // 
            this._usrCtrlIpAddress.Location = new System.Drawing.Point(12, 28);
            this._usrCtrlIpAddress.Name = "_usrCtrlIpAddress";
            this._usrCtrlIpAddress.Size = new System.Drawing.Size(115, 20);
            this._usrCtrlIpAddress.TabIndex = 1;
            // 
            // _buttonOk
            // 
            this._buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOk.Location = new System.Drawing.Point(93, 63);
            this._buttonOk.Name = "_buttonOk";
            this._buttonOk.Size = new System.Drawing.Size(75, 23);
            this._buttonOk.TabIndex = 2;
            this._buttonOk.Text = "Ok";
            this._buttonOk.UseVisualStyleBackColor = true;
            this._buttonOk.Click += new System.EventHandler(this._buttonOk_Click);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(174, 63);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 3;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DlgAdditionalIPAddress
            // 
            this.AcceptButton = this._buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(261, 98);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonOk);
            this.Controls.Add(this._usrCtrlIpAddress);
            this.Controls.Add(this._labelIPAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "DlgAdditionalIPAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Additional IP address";
            this.Load += new System.EventHandler(this.DlgAdditionalIPAddress_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgAdditionalIPAddress_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgAdditionalIPAddress_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _labelIPAddress;
        private MELDEVO.Controls.IpAddress.UsrCtrlIpAddress _usrCtrlIpAddress;
        private System.Windows.Forms.Button _buttonOk;
        private System.Windows.Forms.Button _buttonCancel;
    }
}
