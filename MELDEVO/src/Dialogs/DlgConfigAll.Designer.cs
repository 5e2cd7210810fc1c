namespace MELDEVO.Dialogs
{
    partial class DlgConfigAll
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._buttonConfig = new System.Windows.Forms.Button();
            this._labelNumberIPs = new System.Windows.Forms.Label();
            this._labelNumberIPsCaption = new System.Windows.Forms.Label();
            this._radioButtonStaticIpAuto = new System.Windows.Forms.RadioButton();
            this._radioButtonDHCPSetAuto = new System.Windows.Forms.RadioButton();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._labelSubnetCaption = new System.Windows.Forms.Label();
            this._labelEndIpCaption = new System.Windows.Forms.Label();
            this._labelStartIpCaption = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._labelSubnet = new System.Windows.Forms.Label();
            this._labelEndIp = new System.Windows.Forms.Label();
            this._labelStartIp = new System.Windows.Forms.Label();
            this._buttonOk = new System.Windows.Forms.Button();
            this._labelNumberModulesCaption = new System.Windows.Forms.Label();
            this._labelNumberModules = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonConfig
            // 
            this._buttonConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonConfig.AutoSize = true;
            this._buttonConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._buttonConfig.ForeColor = System.Drawing.Color.Black;
            this._buttonConfig.Location = new System.Drawing.Point(265, 81);
            this._buttonConfig.Name = "_buttonConfig";
            this._buttonConfig.Size = new System.Drawing.Size(75, 23);
            this._buttonConfig.TabIndex = 12;
            this._buttonConfig.Text = "Config";
            this._buttonConfig.UseVisualStyleBackColor = true;
            this._buttonConfig.Click += new System.EventHandler(this._buttonConfig_Click);
            // 
            // _labelNumberIPs
            // 
            this._labelNumberIPs.AutoSize = true;
            this._labelNumberIPs.Location = new System.Drawing.Point(179, 109);
            this._labelNumberIPs.Name = "_labelNumberIPs";
            this._labelNumberIPs.Size = new System.Drawing.Size(13, 13);
            this._labelNumberIPs.TabIndex = 11;
            this._labelNumberIPs.Text = "0";
            // 
            // _labelNumberIPsCaption
            // 
            this._labelNumberIPsCaption.AutoSize = true;
            this._labelNumberIPsCaption.Location = new System.Drawing.Point(6, 109);
            this._labelNumberIPsCaption.Name = "_labelNumberIPsCaption";
            this._labelNumberIPsCaption.Size = new System.Drawing.Size(164, 13);
            this._labelNumberIPsCaption.TabIndex = 11;
            this._labelNumberIPsCaption.Text = "Number of possible IP addresses:";
            // 
            // _radioButtonStaticIpAuto
            // 
            this._radioButtonStaticIpAuto.AutoSize = true;
            this._radioButtonStaticIpAuto.Location = new System.Drawing.Point(11, 84);
            this._radioButtonStaticIpAuto.Name = "_radioButtonStaticIpAuto";
            this._radioButtonStaticIpAuto.Size = new System.Drawing.Size(129, 17);
            this._radioButtonStaticIpAuto.TabIndex = 6;
            this._radioButtonStaticIpAuto.Text = "Statische IP Addresse";
            this._radioButtonStaticIpAuto.UseVisualStyleBackColor = true;
            // 
            // _radioButtonDHCPSetAuto
            // 
            this._radioButtonDHCPSetAuto.AutoSize = true;
            this._radioButtonDHCPSetAuto.Location = new System.Drawing.Point(12, 61);
            this._radioButtonDHCPSetAuto.Name = "_radioButtonDHCPSetAuto";
            this._radioButtonDHCPSetAuto.Size = new System.Drawing.Size(84, 17);
            this._radioButtonDHCPSetAuto.TabIndex = 5;
            this._radioButtonDHCPSetAuto.Text = "DHCP mode";
            this._radioButtonDHCPSetAuto.UseVisualStyleBackColor = true;
            this._radioButtonDHCPSetAuto.CheckedChanged += new System.EventHandler(this._radioButtonDHCPSetAuto_CheckedChanged);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(265, 252);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 10;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // _labelSubnetCaption
            // 
            this._labelSubnetCaption.AutoSize = true;
            this._labelSubnetCaption.Location = new System.Drawing.Point(6, 68);
            this._labelSubnetCaption.Name = "_labelSubnetCaption";
            this._labelSubnetCaption.Size = new System.Drawing.Size(72, 13);
            this._labelSubnetCaption.TabIndex = 0;
            this._labelSubnetCaption.Text = "Subnet mask:";
            // 
            // _labelEndIpCaption
            // 
            this._labelEndIpCaption.AutoSize = true;
            this._labelEndIpCaption.Location = new System.Drawing.Point(6, 42);
            this._labelEndIpCaption.Name = "_labelEndIpCaption";
            this._labelEndIpCaption.Size = new System.Drawing.Size(83, 13);
            this._labelEndIpCaption.TabIndex = 0;
            this._labelEndIpCaption.Text = "End IP Adresse:";
            // 
            // _labelStartIpCaption
            // 
            this._labelStartIpCaption.AutoSize = true;
            this._labelStartIpCaption.Location = new System.Drawing.Point(6, 16);
            this._labelStartIpCaption.Name = "_labelStartIpCaption";
            this._labelStartIpCaption.Size = new System.Drawing.Size(86, 13);
            this._labelStartIpCaption.TabIndex = 0;
            this._labelStartIpCaption.Text = "Start IP Adresse:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._labelSubnet);
            this.groupBox1.Controls.Add(this._labelEndIp);
            this.groupBox1.Controls.Add(this._labelStartIp);
            this.groupBox1.Controls.Add(this._labelStartIpCaption);
            this.groupBox1.Controls.Add(this._labelSubnetCaption);
            this.groupBox1.Controls.Add(this._labelNumberIPs);
            this.groupBox1.Controls.Add(this._labelEndIpCaption);
            this.groupBox1.Controls.Add(this._labelNumberIPsCaption);
            this.groupBox1.Location = new System.Drawing.Point(12, 109);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 137);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            // 
            // _labelSubnet
            // 
            this._labelSubnet.AutoSize = true;
            this._labelSubnet.Location = new System.Drawing.Point(179, 68);
            this._labelSubnet.Name = "_labelSubnet";
            this._labelSubnet.Size = new System.Drawing.Size(40, 13);
            this._labelSubnet.TabIndex = 12;
            this._labelSubnet.Text = "0.0.0.0";
            // 
            // _labelEndIp
            // 
            this._labelEndIp.AutoSize = true;
            this._labelEndIp.Location = new System.Drawing.Point(179, 42);
            this._labelEndIp.Name = "_labelEndIp";
            this._labelEndIp.Size = new System.Drawing.Size(40, 13);
            this._labelEndIp.TabIndex = 12;
            this._labelEndIp.Text = "0.0.0.0";
            // 
            // _labelStartIp
            // 
            this._labelStartIp.AutoSize = true;
            this._labelStartIp.Location = new System.Drawing.Point(179, 16);
            this._labelStartIp.Name = "_labelStartIp";
            this._labelStartIp.Size = new System.Drawing.Size(40, 13);
            this._labelStartIp.TabIndex = 12;
            this._labelStartIp.Text = "0.0.0.0";
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(184, 252);
            this._buttonOk.Name = "_buttonOk";
            this._buttonOk.Size = new System.Drawing.Size(75, 23);
            this._buttonOk.TabIndex = 14;
            this._buttonOk.Text = "Ok";
            this._buttonOk.UseVisualStyleBackColor = true;
            this._buttonOk.Click += new System.EventHandler(this._buttonOk_Click);
            // 
            // _labelNumberModulesCaption
            // 
            this._labelNumberModulesCaption.AutoSize = true;
            this._labelNumberModulesCaption.Location = new System.Drawing.Point(6, 16);
            this._labelNumberModulesCaption.Name = "_labelNumberModulesCaption";
            this._labelNumberModulesCaption.Size = new System.Drawing.Size(109, 13);
            this._labelNumberModulesCaption.TabIndex = 16;
            this._labelNumberModulesCaption.Text = "Modules to configure:";
            // 
            // _labelNumberModules
            // 
            this._labelNumberModules.AutoSize = true;
            this._labelNumberModules.Location = new System.Drawing.Point(179, 16);
            this._labelNumberModules.Name = "_labelNumberModules";
            this._labelNumberModules.Size = new System.Drawing.Size(13, 13);
            this._labelNumberModules.TabIndex = 15;
            this._labelNumberModules.Text = "0";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._labelNumberModulesCaption);
            this.groupBox2.Controls.Add(this._labelNumberModules);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(328, 38);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            // 
            // DlgConfigAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 286);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._buttonConfig);
            this.Controls.Add(this._radioButtonDHCPSetAuto);
            this.Controls.Add(this._radioButtonStaticIpAuto);
            this.Controls.Add(this._buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "DlgConfigAll";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure all modules";
            this.Load += new System.EventHandler(this.DlgConfigAll_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgConfigAll_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgConfigAll_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _buttonConfig;
        private System.Windows.Forms.Label _labelNumberIPs;
        private System.Windows.Forms.Label _labelNumberIPsCaption;
        private System.Windows.Forms.RadioButton _radioButtonStaticIpAuto;
        private System.Windows.Forms.RadioButton _radioButtonDHCPSetAuto;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Label _labelSubnetCaption;
        private System.Windows.Forms.Label _labelEndIpCaption;
        private System.Windows.Forms.Label _labelStartIpCaption;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label _labelStartIp;
        private System.Windows.Forms.Label _labelSubnet;
        private System.Windows.Forms.Label _labelEndIp;
        private System.Windows.Forms.Button _buttonOk;
        private System.Windows.Forms.Label _labelNumberModulesCaption;
        private System.Windows.Forms.Label _labelNumberModules;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
