#pragma warning disable 1591

namespace MELDEVO.Controls.IpAddress
{
    partial class UsrCtrlIpAddress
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._maskedTextBoxIP2 = new System.Windows.Forms.MaskedTextBox();
            this._maskedTextBoxIP3 = new System.Windows.Forms.MaskedTextBox();
            this._maskedTextBoxIP4 = new System.Windows.Forms.MaskedTextBox();
            this._maskedTextBoxIP1 = new System.Windows.Forms.MaskedTextBox();
            this._textBoxIP = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _maskedTextBoxIP2
            // 
            this._maskedTextBoxIP2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._maskedTextBoxIP2.Location = new System.Drawing.Point(27, 3);
            this._maskedTextBoxIP2.Mask = "###";
            this._maskedTextBoxIP2.Name = "_maskedTextBoxIP2";
            this._maskedTextBoxIP2.PromptChar = ' ';
            this._maskedTextBoxIP2.Size = new System.Drawing.Size(18, 13);
            this._maskedTextBoxIP2.TabIndex = 1;
            this._maskedTextBoxIP2.Text = "0";
            this._maskedTextBoxIP2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._maskedTextBoxIP2.Validating += new System.ComponentModel.CancelEventHandler(this._maskedTextBoxIP2_Validating);
            this._maskedTextBoxIP2.Leave += new System.EventHandler(this._maskedTextBoxIP2_Leave);
            this._maskedTextBoxIP2.Enter += new System.EventHandler(this._maskedTextBoxIP2_Enter);
            this._maskedTextBoxIP2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._maskedTextBoxIP2_KeyPress);
            this._maskedTextBoxIP2.DoubleClick += new System.EventHandler(this._maskedTextBoxIP2_DoubleClick);
            this._maskedTextBoxIP2.Click += new System.EventHandler(this._maskedTextBoxIP2_Click);
            // 
            // _maskedTextBoxIP3
            // 
            this._maskedTextBoxIP3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._maskedTextBoxIP3.Location = new System.Drawing.Point(51, 3);
            this._maskedTextBoxIP3.Mask = "###";
            this._maskedTextBoxIP3.Name = "_maskedTextBoxIP3";
            this._maskedTextBoxIP3.PromptChar = ' ';
            this._maskedTextBoxIP3.Size = new System.Drawing.Size(18, 13);
            this._maskedTextBoxIP3.TabIndex = 2;
            this._maskedTextBoxIP3.Text = "0";
            this._maskedTextBoxIP3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._maskedTextBoxIP3.Validating += new System.ComponentModel.CancelEventHandler(this._maskedTextBoxIP3_Validating);
            this._maskedTextBoxIP3.Leave += new System.EventHandler(this._maskedTextBoxIP3_Leave);
            this._maskedTextBoxIP3.Enter += new System.EventHandler(this._maskedTextBoxIP3_Enter);
            this._maskedTextBoxIP3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._maskedTextBoxIP3_KeyPress);
            this._maskedTextBoxIP3.DoubleClick += new System.EventHandler(this._maskedTextBoxIP3_DoubleClick);
            this._maskedTextBoxIP3.Click += new System.EventHandler(this._maskedTextBoxIP3_Click);
            // 
            // _maskedTextBoxIP4
            // 
            this._maskedTextBoxIP4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._maskedTextBoxIP4.Location = new System.Drawing.Point(76, 3);
            this._maskedTextBoxIP4.Mask = "###";
            this._maskedTextBoxIP4.Name = "_maskedTextBoxIP4";
            this._maskedTextBoxIP4.PromptChar = ' ';
            this._maskedTextBoxIP4.Size = new System.Drawing.Size(18, 13);
            this._maskedTextBoxIP4.TabIndex = 3;
            this._maskedTextBoxIP4.Text = "0";
            this._maskedTextBoxIP4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._maskedTextBoxIP4.Validating += new System.ComponentModel.CancelEventHandler(this._maskedTextBoxIP4_Validating);
            this._maskedTextBoxIP4.Leave += new System.EventHandler(this._maskedTextBoxIP4_Leave);
            this._maskedTextBoxIP4.Enter += new System.EventHandler(this._maskedTextBoxIP4_Enter);
            this._maskedTextBoxIP4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._maskedTextBoxIP4_KeyPress);
            this._maskedTextBoxIP4.DoubleClick += new System.EventHandler(this._maskedTextBoxIP4_DoubleClick);
            this._maskedTextBoxIP4.Click += new System.EventHandler(this._maskedTextBoxIP4_Click);
            // 
            // _maskedTextBoxIP1
            // 
            this._maskedTextBoxIP1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._maskedTextBoxIP1.Location = new System.Drawing.Point(3, 3);
            this._maskedTextBoxIP1.Mask = "###";
            this._maskedTextBoxIP1.Name = "_maskedTextBoxIP1";
            this._maskedTextBoxIP1.PromptChar = ' ';
            this._maskedTextBoxIP1.Size = new System.Drawing.Size(18, 13);
            this._maskedTextBoxIP1.TabIndex = 0;
            this._maskedTextBoxIP1.Text = "0";
            this._maskedTextBoxIP1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._maskedTextBoxIP1.Validating += new System.ComponentModel.CancelEventHandler(this._maskedTextBoxIP1_Validating);
            this._maskedTextBoxIP1.Leave += new System.EventHandler(this._maskedTextBoxIP1_Leave);
            this._maskedTextBoxIP1.Enter += new System.EventHandler(this._maskedTextBoxIP1_Enter);
            this._maskedTextBoxIP1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._maskedTextBoxIP1_KeyPress);
            this._maskedTextBoxIP1.DoubleClick += new System.EventHandler(this._maskedTextBoxIP1_DoubleClick);
            this._maskedTextBoxIP1.Click += new System.EventHandler(this._maskedTextBoxIP1_Click);
            // 
            // _textBoxIP
            // 
            this._textBoxIP.Location = new System.Drawing.Point(0, 0);
            this._textBoxIP.Name = "_textBoxIP";
            this._textBoxIP.Size = new System.Drawing.Size(100, 20);
            this._textBoxIP.TabIndex = 10;
            this._textBoxIP.TabStop = false;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(24, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(3, 13);
            this.textBox1.TabIndex = 11;
            this.textBox1.TabStop = false;
            this.textBox1.Text = ".";
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(48, 3);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(3, 13);
            this.textBox2.TabIndex = 11;
            this.textBox2.TabStop = false;
            this.textBox2.Text = ".";
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.Window;
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox3.Location = new System.Drawing.Point(73, 3);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(3, 13);
            this.textBox3.TabIndex = 11;
            this.textBox3.TabStop = false;
            this.textBox3.Text = ".";
            // 
            // UsrCtrlIpAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this._maskedTextBoxIP2);
            this.Controls.Add(this._maskedTextBoxIP3);
            this.Controls.Add(this._maskedTextBoxIP4);
            this.Controls.Add(this._maskedTextBoxIP1);
            this.Controls.Add(this._textBoxIP);
            this.Name = "UsrCtrlIpAddress";
            this.Size = new System.Drawing.Size(115, 20);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.MaskedTextBox _maskedTextBoxIP2;
        private System.Windows.Forms.MaskedTextBox _maskedTextBoxIP3;
        private System.Windows.Forms.MaskedTextBox _maskedTextBoxIP4;
        private System.Windows.Forms.MaskedTextBox _maskedTextBoxIP1;
        private System.Windows.Forms.TextBox _textBoxIP;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
    }
}

#pragma warning restore 1591
