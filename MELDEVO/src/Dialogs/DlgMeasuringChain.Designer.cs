namespace MELDEVO.Dialogs
{
    partial class DlgMeasuringChain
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
            this._labelStep = new System.Windows.Forms.Label();
            this._labelForce = new System.Windows.Forms.Label();
            this._numericUpDownForce = new System.Windows.Forms.NumericUpDown();
            this._labelRange = new System.Windows.Forms.Label();
            this._numericUpDownRange = new System.Windows.Forms.NumericUpDown();
            this._labelSensitivityCaption = new System.Windows.Forms.Label();
            this._labelSensitivity = new System.Windows.Forms.Label();
            this._buttonStep = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownForce)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownRange)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelStep
            // 
            this._labelStep.Location = new System.Drawing.Point(12, 9);
            this._labelStep.Name = "_labelStep";
            this._labelStep.Size = new System.Drawing.Size(337, 40);
            this._labelStep.TabIndex = 0;
            // 
            // _labelForce
            // 
            this._labelForce.AutoSize = true;
            this._labelForce.Location = new System.Drawing.Point(12, 60);
            this._labelForce.Name = "_labelForce";
            this._labelForce.Size = new System.Drawing.Size(92, 13);
            this._labelForce.TabIndex = 1;
            this._labelForce.Text = "Calibration force:";
            // 
            // _numericUpDownForce
            // 
            this._numericUpDownForce.DecimalPlaces = 3;
            this._numericUpDownForce.Location = new System.Drawing.Point(229, 58);
            this._numericUpDownForce.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this._numericUpDownForce.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
            this._numericUpDownForce.Name = "_numericUpDownForce";
            this._numericUpDownForce.Size = new System.Drawing.Size(120, 20);
            this._numericUpDownForce.TabIndex = 2;
            this._numericUpDownForce.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // _labelRange
            // 
            this._labelRange.AutoSize = true;
            this._labelRange.Location = new System.Drawing.Point(12, 86);
            this._labelRange.Name = "_labelRange";
            this._labelRange.Size = new System.Drawing.Size(95, 13);
            this._labelRange.TabIndex = 3;
            this._labelRange.Text = "Measuring range:";
            // 
            // _numericUpDownRange
            // 
            this._numericUpDownRange.DecimalPlaces = 3;
            this._numericUpDownRange.Location = new System.Drawing.Point(229, 84);
            this._numericUpDownRange.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this._numericUpDownRange.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
            this._numericUpDownRange.Name = "_numericUpDownRange";
            this._numericUpDownRange.Size = new System.Drawing.Size(120, 20);
            this._numericUpDownRange.TabIndex = 4;
            this._numericUpDownRange.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // _labelSensitivityCaption
            // 
            this._labelSensitivityCaption.AutoSize = true;
            this._labelSensitivityCaption.Location = new System.Drawing.Point(12, 112);
            this._labelSensitivityCaption.Name = "_labelSensitivityCaption";
            this._labelSensitivityCaption.Size = new System.Drawing.Size(87, 13);
            this._labelSensitivityCaption.TabIndex = 5;
            this._labelSensitivityCaption.Text = "New sensitivity:";
            // 
            // _labelSensitivity
            // 
            this._labelSensitivity.Location = new System.Drawing.Point(229, 112);
            this._labelSensitivity.Name = "_labelSensitivity";
            this._labelSensitivity.Size = new System.Drawing.Size(120, 13);
            this._labelSensitivity.TabIndex = 6;
            this._labelSensitivity.Text = "-";
            // 
            // _buttonStep
            // 
            this._buttonStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonStep.Location = new System.Drawing.Point(193, 141);
            this._buttonStep.Name = "_buttonStep";
            this._buttonStep.Size = new System.Drawing.Size(75, 23);
            this._buttonStep.TabIndex = 7;
            this._buttonStep.Text = "Start";
            this._buttonStep.UseVisualStyleBackColor = true;
            this._buttonStep.Click += new System.EventHandler(this._buttonStep_Click);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(274, 141);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 8;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DlgMeasuringChain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(361, 176);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonStep);
            this.Controls.Add(this._labelSensitivity);
            this.Controls.Add(this._labelSensitivityCaption);
            this.Controls.Add(this._numericUpDownRange);
            this.Controls.Add(this._labelRange);
            this.Controls.Add(this._numericUpDownForce);
            this.Controls.Add(this._labelForce);
            this.Controls.Add(this._labelStep);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "DlgMeasuringChain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Measuring chain";
            this.Load += new System.EventHandler(this.DlgMeasuringChain_Load);
            this.Shown += new System.EventHandler(this.DlgMeasuringChain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMeasuringChain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgMeasuringChain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownForce)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDownRange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _labelStep;
        private System.Windows.Forms.Label _labelForce;
        private System.Windows.Forms.NumericUpDown _numericUpDownForce;
        private System.Windows.Forms.Label _labelRange;
        private System.Windows.Forms.NumericUpDown _numericUpDownRange;
        private System.Windows.Forms.Label _labelSensitivityCaption;
        private System.Windows.Forms.Label _labelSensitivity;
        private System.Windows.Forms.Button _buttonStep;
        private System.Windows.Forms.Button _buttonCancel;
    }
}
