/*
 * Shows a list of firmware descriptions as Version/File rows and reports the user's choice as a
 * list index. The caller sets the folder label, fills the rows with DisplayFirmwareList and shows
 * the dialog. It then reads SelectedFirmwareIndex once OK closes it.
 */
using NorraVo.HexFile;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorraVo.Dialogs
{
    /// <summary>
    /// Lists the firmware files offered for the selected hardware version, in the order they are
    /// passed in, and shows the folder they come from. The folder button only raises
    /// ChangeFirmwareDirectoryEvent; the handler picks the folder and refills the list.
    /// </summary>
    public class DlgChooseFirmware : Form
    {
        public delegate void ChangeFirmwareDirectoryEventHandler();

        /// <summary>
        /// Raised without arguments; with no subscriber the folder button does nothing.
        /// </summary>
        public event ChangeFirmwareDirectoryEventHandler ChangeFirmwareDirectoryEvent;

        private IContainer components;

        private Label _labelDirectory;

        private Button _buttonDirectory;

        private ListView _listViewFirmware;

        private ColumnHeader _columnHeaderVersion;

        private ColumnHeader _columnHeaderFile;

        private Button _buttonOK;

        private Button _buttonCancel;

        public DlgChooseFirmware()
        {
            this.InitializeComponent();
        }

        public string FirmwareDirectory
        {
            // Write-only; AutoEllipsis shortens a long path to fit the 300-pixel label.
            set { this._labelDirectory.Text = value; }
        }

        /// <summary>
        /// Index into the list last passed to DisplayFirmwareList, -1 when nothing is selected.
        /// </summary>
        public int SelectedFirmwareIndex
        {
            get
            {
                if (this._listViewFirmware.SelectedIndices.Count == 0)
                {
                    return -1;
                }

                // MultiSelect is off, so there is at most one index. Rows are added in list order,
                // so this index equals the position in the list that was passed in.
                return this._listViewFirmware.SelectedIndices[0];
            }
        }

        public void DisplayFirmwareList(List<FirmwareDescription> firmwareDescriptions)
        {
            // Clearing first makes a repeat call, such as after a folder change, replace the rows
            // instead of appending to them.
            this._listViewFirmware.Items.Clear();
            foreach (FirmwareDescription firmwareDescription in firmwareDescriptions)
            {
                ListViewItem item = this._listViewFirmware.Items.Add(firmwareDescription.FirmwareVersion.Version);
                item.SubItems.Add(firmwareDescription.Filename);
            }

            if (this._listViewFirmware.Items.Count > 0)
            {
                // Preselecting the first row lets OK, which is also the AcceptButton, return index
                // 0 at once. An empty list leaves the index at -1.
                this._listViewFirmware.Items[0].Selected = true;
            }
        }

        private void buttonDirectory_Click(object sender, EventArgs e)
        {
            if (this.ChangeFirmwareDirectoryEvent != null)
            {
                this.ChangeFirmwareDirectoryEvent();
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

        private void InitializeComponent()
        {
            _labelDirectory = new Label();
            _buttonDirectory = new Button();
            _listViewFirmware = new ListView();
            _columnHeaderVersion = new ColumnHeader();
            _columnHeaderFile = new ColumnHeader();
            _buttonOK = new Button();
            _buttonCancel = new Button();
            SuspendLayout();
            _labelDirectory.AutoEllipsis = true;
            _labelDirectory.Location = new System.Drawing.Point(12, 14);
            _labelDirectory.Name = "_labelDirectory";
            _labelDirectory.Size = new System.Drawing.Size(300, 17);
            _labelDirectory.TabIndex = 0;
            _buttonDirectory.Location = new System.Drawing.Point(318, 9);
            _buttonDirectory.Name = "_buttonDirectory";
            _buttonDirectory.Size = new System.Drawing.Size(75, 23);
            _buttonDirectory.TabIndex = 1;
            _buttonDirectory.Text = "Folder...";
            _buttonDirectory.UseVisualStyleBackColor = true;
            _buttonDirectory.Click += new EventHandler(buttonDirectory_Click);
            _columnHeaderVersion.Text = "Version";
            _columnHeaderVersion.Width = 80;
            _columnHeaderFile.Text = "File";
            _columnHeaderFile.Width = 270;
            _listViewFirmware.Columns.AddRange(new ColumnHeader[] { _columnHeaderVersion, _columnHeaderFile });
            _listViewFirmware.FullRowSelect = true;
            _listViewFirmware.HideSelection = false;
            _listViewFirmware.Location = new System.Drawing.Point(12, 38);
            _listViewFirmware.MultiSelect = false;
            _listViewFirmware.Name = "_listViewFirmware";
            _listViewFirmware.Size = new System.Drawing.Size(381, 150);
            _listViewFirmware.TabIndex = 2;
            _listViewFirmware.UseCompatibleStateImageBehavior = false;
            _listViewFirmware.View = View.Details;
            _buttonOK.DialogResult = DialogResult.OK;
            _buttonOK.Location = new System.Drawing.Point(237, 197);
            _buttonOK.Name = "_buttonOK";
            _buttonOK.Size = new System.Drawing.Size(75, 23);
            _buttonOK.TabIndex = 3;
            _buttonOK.Text = "OK";
            _buttonOK.UseVisualStyleBackColor = true;
            _buttonCancel.DialogResult = DialogResult.Cancel;
            _buttonCancel.Location = new System.Drawing.Point(318, 197);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new System.Drawing.Size(75, 23);
            _buttonCancel.TabIndex = 4;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = _buttonOK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = _buttonCancel;
            base.ClientSize = new System.Drawing.Size(405, 232);
            base.Controls.Add(_buttonCancel);
            base.Controls.Add(_buttonOK);
            base.Controls.Add(_listViewFirmware);
            base.Controls.Add(_buttonDirectory);
            base.Controls.Add(_labelDirectory);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DlgChooseFirmware";
            base.StartPosition = FormStartPosition.CenterParent;
            Text = "Choose firmware";
            ResumeLayout(false);
        }
    }
}
