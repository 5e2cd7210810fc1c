using System;
using System.Windows.Forms;

using MELDEVO.Language;

namespace MELDEVO.Dialogs
{
    /// <summary>
    /// Asks for the comment that is written into the header of a new value recording.
    /// </summary>
    public partial class DlgComment : Form
    {
        public DlgComment()
        {
            InitializeComponent();
        }

        private void DlgComment_Load(object sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
        }

        private void DlgComment_FormClosing(object sender, FormClosingEventArgs e)
        {
            LangMan.Detach(this);
        }

        private void DlgComment_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }
    }
}
