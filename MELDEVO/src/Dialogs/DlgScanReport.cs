/*
 * Shows scan results that are passed in as semicolon-separated lines and can save them as a CSV
 * file. The constructor only stores the list. Load translates the form and splits each line into
 * the MAC address, device name, IP address and subnet columns. Save writes a header row and then
 * the stored lines unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using MELDEVO.Language;
using MELDEVO.Controls;

namespace MELDEVO.Dialogs
{
    public partial class DlgScanReport : Form
    {
        /// <summary>
        /// Each entry holds four fields separated by ';', in the column order above.
        /// </summary>
        private List<string> _csvData = null;

        #region Constructors
        public DlgScanReport(List<string> p_csvData)
        {
            _csvData = p_csvData;
            InitializeComponent();
        }
        #endregion

        #region Control event handlers
        private void _buttonClose_Click(object sender, EventArgs e)
        {
            // Close, not Hide: under Mono a modal form that is only hidden leaves the scan dialog
            // disabled.
            Close();
        }
        #endregion

        #region Form event handlers
        private void ScanReport_Load(object p_sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
            // The first entry that does not split into exactly four fields ends the loop, so that
            // entry and every later one are not shown; for example, "a;b;c" stops the loop. Save
            // still writes every entry.
            foreach (string s in _csvData)
            {
                string[] line = s.Split(';');
                if (line.Length != 4)
                    return;
                _listViewData.Items.Add(line[0]);
                _listViewData.Items[_listViewData.Items.Count - 1].SubItems.Add(line[1]);
                _listViewData.Items[_listViewData.Items.Count - 1].SubItems.Add(line[2]);
                _listViewData.Items[_listViewData.Items.Count - 1].SubItems.Add(line[3]);
            }
        }

        private void _buttonSave_Click(object p_sender, EventArgs e)
        {
            DialogResult res = _saveFileDialog.ShowDialog();
            // Cancelling the file dialog writes nothing. StreamWriter opened with a path
            // overwrites any existing file.
            if (res == DialogResult.OK)
            {
                StreamWriter wr = new StreamWriter(_saveFileDialog.FileName);
                // The header uses the same separator and column order as the entries.
                wr.WriteLine("MAC address;Device name;IP address;Subnet");
                foreach (string s in _csvData)
                {
                    wr.WriteLine(s);
                }
                wr.Close();
            }
        }

        /// <summary>
        /// Pairs with the Attach in Load.
        /// </summary>
        private void ScanReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            LangMan.Detach(this);
        }
        #endregion

        #region Keyboard event handlers
        private void DlgScanReport_KeyDown(object p_sender, KeyEventArgs p_e)
        {
            // F1 opens help with a generic topic key.
            if (p_e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }
        #endregion
    }
}
