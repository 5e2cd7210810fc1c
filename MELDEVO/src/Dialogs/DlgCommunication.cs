/*
 * Displays TcpIp traffic. The constructor subscribes to TcpIp.Inst.CommunicationLogEvent, each
 * event is passed to the UI thread with BeginInvoke, and UpdateListbox appends one line per event
 * to a bounded list. The subscription is removed only on a close that is not a user close.
 */
using System;
using System.Windows.Forms;

using MELDEVO.Language;

namespace MELDEVO.Dialogs
{
    public partial class DlgCommunication : Form
    {
        public DlgCommunication()
        {
            InitializeComponent();

            TcpIp.Inst.CommunicationLogEvent += new TcpIp.CommunicationLogEventHandler(TcpIp_CommunicationLogEvent);
        }

        private void TcpIp_CommunicationLogEvent(bool send, string msg)
        {
            // Events raised before the window handle exists are dropped; BeginInvoke queues the
            // update without blocking the raising thread.
            if (Created)
            {
                UpdateListboxDelegate d = new UpdateListboxDelegate(UpdateListbox);
                BeginInvoke(d, new object[] {send, msg});
            }
        }

        private void _buttonClear_Click(object sender, EventArgs e)
        {
            _listBoxCommunication.Items.Clear();
        }

        private delegate void UpdateListboxDelegate(bool send, string msg);
        private void UpdateListbox(bool send, string msg)
        {
            // Escaping keeps each message on one list line: a message ending in CR LF shows the
            // text \r\n at its end.
            msg = msg.Replace("\n", "\\n");
            msg = msg.Replace("\r", "\\r");

            // Arrows mark direction: "-> " for sent, "<- " for received.
            string line = send ? "-> " : "<- ";
            line += msg;

            // Trimmed before adding, oldest first, so the list holds at most 101 lines.
            while (_listBoxCommunication.Items.Count > 100)
            {
                _listBoxCommunication.Items.RemoveAt(0);
            }

            int index = _listBoxCommunication.Items.Add(line);
            // Selecting the new line scrolls it into view.
            _listBoxCommunication.SelectedIndex = index;
        }        

        private void DlgCommunication_Load(object sender, EventArgs e)
        {           
           
            LangMan.Attach(this);
        }

        private void DlgCommunication_Closing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form, so it keeps logging; other close reasons detach it
            // from LangMan and from the log.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
            {
                LangMan.Detach(this);
                // A new delegate instance still unsubscribes, because delegates compare equal by
                // target and method.
                TcpIp.Inst.CommunicationLogEvent -= new TcpIp.CommunicationLogEventHandler(TcpIp_CommunicationLogEvent);
            }
        }

        private void DlgCommunication_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }
    }
}
