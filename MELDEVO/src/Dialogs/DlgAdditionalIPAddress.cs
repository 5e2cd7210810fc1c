using System;
using System.Windows.Forms;

using MELDEVO.Language;

namespace MELDEVO.Dialogs
{
    /// <summary>
    /// Asks for an IP address that is offered in the main window besides the scanned modules.
    /// </summary>
    public partial class DlgAdditionalIPAddress : Form
    {
        public DlgAdditionalIPAddress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The address as typed, e.g. "192.0.2.20"; read it after OK.
        /// </summary>
        public string IPAddress
        {
            get { return _usrCtrlIpAddress.IpAddress; }
        }

        private void _buttonOk_Click(object sender, EventArgs e)
        {
            // An incomplete address keeps the dialog open; the control marks the faulty field.
            if (_usrCtrlIpAddress.ValidateControl())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void DlgAdditionalIPAddress_Load(object sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
        }

        private void DlgAdditionalIPAddress_FormClosing(object sender, FormClosingEventArgs e)
        {
            LangMan.Detach(this);
        }

        private void DlgAdditionalIPAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }
    }
}
