/*
 * An About dialog that fills its labels in code after InitializeComponent builds the layout. The
 * product name goes into the title and the bold label. The version label shows the entry
 * assembly's file version, or the product version when that attribute is absent.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace NorraVo.Dialogs
{
    /// <summary>
    /// Shows the name and the file version of the running program.
    /// </summary>
    public class DlgAbout : Form
    {
        private IContainer components;

        private Label _labelProduct;

        private Label _labelVersion;

        private Button _buttonOK;

        public DlgAbout()
        {
            this.InitializeComponent();
            this._labelProduct.Text = Application.ProductName;
            var fileVersion = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyFileVersionAttribute));
            this._labelVersion.Text = "V" + (fileVersion != null ? fileVersion.Version : Application.ProductVersion);
            Text = Application.ProductName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Escape each close the dialog
        /// with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            _labelProduct = new Label();
            _labelVersion = new Label();
            _buttonOK = new Button();
            SuspendLayout();
            _labelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold);
            _labelProduct.Location = new System.Drawing.Point(12, 12);
            _labelProduct.Name = "_labelProduct";
            _labelProduct.Size = new System.Drawing.Size(236, 24);
            _labelProduct.TabIndex = 0;
            _labelVersion.Location = new System.Drawing.Point(12, 42);
            _labelVersion.Name = "_labelVersion";
            _labelVersion.Size = new System.Drawing.Size(236, 17);
            _labelVersion.TabIndex = 1;
            _buttonOK.DialogResult = DialogResult.OK;
            _buttonOK.Location = new System.Drawing.Point(173, 70);
            _buttonOK.Name = "_buttonOK";
            _buttonOK.Size = new System.Drawing.Size(75, 23);
            _buttonOK.TabIndex = 2;
            _buttonOK.Text = "OK";
            _buttonOK.UseVisualStyleBackColor = true;
            base.AcceptButton = _buttonOK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = _buttonOK;
            base.ClientSize = new System.Drawing.Size(260, 105);
            base.Controls.Add(_buttonOK);
            base.Controls.Add(_labelVersion);
            base.Controls.Add(_labelProduct);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DlgAbout";
            base.StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
