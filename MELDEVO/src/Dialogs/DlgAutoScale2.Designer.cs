namespace MELDEVO.Dialogs
{
    partial class DlgAutoScale2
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
            this._btnAbort = new System.Windows.Forms.Button();
            this._btnStart = new System.Windows.Forms.Button();
            this._btnEnd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._labelMode = new System.Windows.Forms.Label();
            this._btn6nC = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnAbort
            // 
            this._btnAbort.Location = new System.Drawing.Point(92, 70);
            this._btnAbort.Name = "_btnAbort";
            this._btnAbort.Size = new System.Drawing.Size(75, 23);
            this._btnAbort.TabIndex = 0;
            this._btnAbort.Text = "Abort (0)";
            this._btnAbort.UseVisualStyleBackColor = true;
            this._btnAbort.Click += new System.EventHandler(this._btnAbort_Click);
            // 
            // _btnStart
            // 
            this._btnStart.Location = new System.Drawing.Point(11, 70);
            this._btnStart.Name = "_btnStart";
            this._btnStart.Size = new System.Drawing.Size(75, 23);
            this._btnStart.TabIndex = 0;
            this._btnStart.Text = "Start (1)";
            this._btnStart.UseVisualStyleBackColor = true;
            this._btnStart.Click += new System.EventHandler(this._btnStart_Click);
            // 
            // _btnEnd
            // 
            this._btnEnd.Location = new System.Drawing.Point(255, 70);
            this._btnEnd.Name = "_btnEnd";
            this._btnEnd.Size = new System.Drawing.Size(75, 23);
            this._btnEnd.TabIndex = 0;
            this._btnEnd.Text = "End (3)";
            this._btnEnd.UseVisualStyleBackColor = true;
            this._btnEnd.Click += new System.EventHandler(this._btnEnd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Current Mode:";
            // 
            // _labelMode
            // 
            this._labelMode.Location = new System.Drawing.Point(12, 31);
            this._labelMode.Name = "_labelMode";
            this._labelMode.Size = new System.Drawing.Size(268, 20);
            this._labelMode.TabIndex = 2;
            this._labelMode.Text = "label2";
            // 
            // _btn6nC
            // 
            this._btn6nC.Location = new System.Drawing.Point(174, 70);
            this._btn6nC.Name = "_btn6nC";
            this._btn6nC.Size = new System.Drawing.Size(75, 23);
            this._btn6nC.TabIndex = 3;
            this._btn6nC.Text = "6 nC (2)";
            this._btn6nC.UseVisualStyleBackColor = true;
            this._btn6nC.Click += new System.EventHandler(this._btn6nC_Click);
            // 
            // DlgAutoScale2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 101);
            this.Controls.Add(this._btn6nC);
            this.Controls.Add(this._labelMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._btnEnd);
            this.Controls.Add(this._btnStart);
            this.Controls.Add(this._btnAbort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAutoScale2";
            this.Text = "DlgAutoScale2";
            this.Shown += new System.EventHandler(this.DlgAutoScale2_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgAutoScale2_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgAutoScale2_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _btnAbort;
        private System.Windows.Forms.Button _btnStart;
        private System.Windows.Forms.Button _btnEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _labelMode;
        private System.Windows.Forms.Button _btn6nC;
    }
}
