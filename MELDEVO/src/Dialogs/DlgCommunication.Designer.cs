namespace MELDEVO.Dialogs
{
    partial class DlgCommunication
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
            this._listBoxCommunication = new System.Windows.Forms.ListBox();
            this._buttonClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _listBoxCommunication
            // 
            this._listBoxCommunication.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listBoxCommunication.FormattingEnabled = true;
            this._listBoxCommunication.Location = new System.Drawing.Point(12, 12);
            this._listBoxCommunication.Name = "_listBoxCommunication";
            this._listBoxCommunication.Size = new System.Drawing.Size(437, 212);
            this._listBoxCommunication.TabIndex = 0;
            // 
            // _buttonClear
            // 
            this._buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonClear.Location = new System.Drawing.Point(374, 231);
            this._buttonClear.Name = "_buttonClear";
            this._buttonClear.Size = new System.Drawing.Size(75, 23);
            this._buttonClear.TabIndex = 1;
            this._buttonClear.Text = "Clear";
            this._buttonClear.UseVisualStyleBackColor = true;
            this._buttonClear.Click += new System.EventHandler(this._buttonClear_Click);
            // 
            // DlgCommunication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 266);
            this.Controls.Add(this._buttonClear);
            this.Controls.Add(this._listBoxCommunication);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCommunication";
            this.ShowInTaskbar = false;
            this.Text = "DlgCommunication";
            this.Load += new System.EventHandler(this.DlgCommunication_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCommunication_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgCommunication_KeyDown);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox _listBoxCommunication;
        private System.Windows.Forms.Button _buttonClear;
    }
}
