/*
 * Lists the adapters that NetworkDetection finds as "Name {MAC}" entries and preselects one by a
 * prefix passed to the constructor. On request it turns the chosen entry back into a NicInfo. Load
 * first attaches and translates the form through LangMan. It then reads the translated "<NONE>"
 * placeholder, which is used for adapters without a MAC and for an empty list. OK and Cancel close
 * the dialog through their DialogResult settings, FormClosing detaches from LangMan, and F1 opens
 * the help.
 */
using MELDEVO;
using MELDEVO.Language;
using MELDEVO.Network;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorraVo.Dialogs
{
    /// <summary>
    /// Lists adapters as "Name {MAC}". NetworkSettings parses the MAC back out of the chosen entry.
    /// </summary>
    public class DlgNetworkAdapter : Form
    {
        /// <summary>
        /// Prefix that SelectNIC looks for at the start of each entry during Load.
        /// </summary>
        private string _selected;

        private IContainer components;

        private Label _labelChooseNICCaption;

        private ComboBox _comboBoxNIC;

        private Button _buttonCancel;

        private Button _buttonOk;

        public NicInfo NetworkSettings
        {
            get
            {
                // A fresh lookup runs on every read of this property.
                NetworkDetection networkDetection = new NetworkDetection();
                string macAddress = "";
                // The bare placeholder added when no adapter exists has no braces, so it is
                // skipped and an empty MAC is looked up. For "LAN {X}" the text between the
                // braces, "X", is passed.
                if (this._comboBoxNIC.Text != LangMan.TranslateText("<NONE>", "Text"))
                {
                    macAddress = this._comboBoxNIC.Text.Split('{')[1].Split('}')[0];
                }

                NicInfo result;
                // The NicInfo for that MAC comes back through the out parameter and is returned as
                // is.
                networkDetection.GetNICInfo(macAddress, out result);
                return result;
            }
        }

        /// <summary>
        /// Only stores the prefix. The list is filled in Load, so NetworkSettings is meant to be
        /// read after the form has loaded.
        /// </summary>
        public DlgNetworkAdapter(string p_selected)
        {
            this.InitializeComponent();
            this._selected = p_selected;
        }

        /// <summary>
        /// Picks the first entry starting with p_selected, otherwise the first entry. An empty
        /// p_selected matches the first entry.
        /// </summary>
        private void SelectNIC(string p_selected)
        {
            int index = 0;
            string itemText;
            foreach (object item in this._comboBoxNIC.Items)
            {
                itemText = item.ToString();
                // Example: with entries "WLAN {A}" and "LAN {B}", the prefix "LAN" misses index 0
                // and selects index 1. The comparison is culture-sensitive, as
                // string.StartsWith(string) is.
                if (itemText.StartsWith(p_selected))
                {
                    this._comboBoxNIC.SelectedIndex = index;
                    return;
                }

                index++;
            }

            // Fallback when no entry begins with the prefix.
            this._comboBoxNIC.SelectedIndex = 0;
        }

        private void DlgNetworkAdapter_Load(object sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
            string noneText = LangMan.TranslateText("<NONE>", "Text");
            NetworkDetection networkDetection = new NetworkDetection();
            this._comboBoxNIC.Items.Clear();
            // The detection order becomes the drop-down order, which decides which entry a shared
            // prefix hits first.
            NicInfo[] listNicInfos = networkDetection.ListNicInfos.ToArray();
            foreach (NicInfo nicInfo in listNicInfos)
            {
                string entry = nicInfo.Name + " {" + nicInfo.MacAddressString + "}";
                if (string.IsNullOrEmpty(nicInfo.MacAddressString))
                {
                    // An adapter without a MAC shows the translated placeholder inside braces.
                    // Parsing then passes that placeholder text as the MAC.
                    entry = nicInfo.Name + " {" + noneText + "}";
                }

                this._comboBoxNIC.Items.Add(entry);
            }

            // Guarantees at least one entry, so SelectedIndex = 0 in SelectNIC stays in range.
            if (this._comboBoxNIC.Items.Count == 0)
            {
                this._comboBoxNIC.Items.Add(noneText);
            }

            this.SelectNIC(this._selected);
        }

        private void DlgNetworkAdapter_FormClosing(object sender, FormClosingEventArgs e)
        {
            LangMan.Detach(this);
        }

        /// <summary>
        /// KeyPreview is on, so the form sees F1 even while the drop-down has the focus.
        /// </summary>
        private void DlgNetworkAdapter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                FormMain.OnOpenHelp();
            }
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
        /// Minimum and maximum height are both 120, so the window resizes only sideways. The
        /// anchored drop-down widens with it while the buttons stay at the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            _labelChooseNICCaption = new Label();
            _comboBoxNIC = new ComboBox();
            _buttonCancel = new Button();
            _buttonOk = new Button();
            SuspendLayout();
            _labelChooseNICCaption.AutoSize = true;
            _labelChooseNICCaption.Location = new System.Drawing.Point(12, 9);
            _labelChooseNICCaption.Name = "_labelChooseNICCaption";
            _labelChooseNICCaption.Size = new System.Drawing.Size(169, 13);
            _labelChooseNICCaption.TabIndex = 0;
            _labelChooseNICCaption.Text = "Please choose a network adapter:";
            _comboBoxNIC.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            _comboBoxNIC.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBoxNIC.FormattingEnabled = true;
            _comboBoxNIC.Location = new System.Drawing.Point(12, 25);
            _comboBoxNIC.Name = "_comboBoxNIC";
            _comboBoxNIC.Size = new System.Drawing.Size(335, 21);
            _comboBoxNIC.TabIndex = 1;
            _buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            _buttonCancel.DialogResult = DialogResult.Cancel;
            _buttonCancel.Location = new System.Drawing.Point(272, 59);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new System.Drawing.Size(75, 23);
            _buttonCancel.TabIndex = 2;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.UseVisualStyleBackColor = true;
            _buttonOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            _buttonOk.DialogResult = DialogResult.OK;
            _buttonOk.Location = new System.Drawing.Point(191, 59);
            _buttonOk.Name = "_buttonOk";
            _buttonOk.Size = new System.Drawing.Size(75, 23);
            _buttonOk.TabIndex = 3;
            _buttonOk.Text = "Ok";
            _buttonOk.UseVisualStyleBackColor = true;
            AcceptButton = _buttonOk;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _buttonCancel;
            base.ClientSize = new System.Drawing.Size(359, 86);
            base.Controls.Add(_buttonOk);
            base.Controls.Add(_buttonCancel);
            base.Controls.Add(_comboBoxNIC);
            base.Controls.Add(_labelChooseNICCaption);
            base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MaximumSize = new System.Drawing.Size(10000, 120);
            base.MinimizeBox = false;
            base.MinimumSize = new System.Drawing.Size(210, 120);
            base.Name = "DlgNetworkAdapter";
            base.StartPosition = FormStartPosition.CenterParent;
            Text = "NIC selection";
            base.TopMost = true;
            base.FormClosing += new FormClosingEventHandler(DlgNetworkAdapter_FormClosing);
            base.Load += new EventHandler(DlgNetworkAdapter_Load);
            KeyDown += new KeyEventHandler(DlgNetworkAdapter_KeyDown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
