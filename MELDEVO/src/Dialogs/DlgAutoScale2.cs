/*
 * Offers a panel of four buttons, each enqueuing a MsgDoAutoScale with a fixed mode and no reply
 * handler. From Shown until FormClosing, a 400 ms timer enqueues a parameterless MsgDoAutoScale on
 * every tick; its reply, marshalled to the UI thread, sets the mode label. Replies arriving after
 * the static _formIsUp flag is cleared are dropped.
 */
using System;
using System.Windows.Forms;

namespace MELDEVO.Dialogs
{
    public partial class DlgAutoScale2 : Form
    {
        private Timer _timer;
        /// <summary>
        /// Static, so it is shared by every DlgAutoScale2 instance.
        /// </summary>
        private static bool _formIsUp = false;

        public DlgAutoScale2()
        {
            InitializeComponent();

            _timer = new Timer();
            _timer.Interval = 400;
            _timer.Tick += new EventHandler(Timer_Tick);
        }

        private void Timer_Tick(System.Object sender, EventArgs eArgs)
        {
            if (sender == _timer)
            {
                // request autoscale mode                
                MsgDoAutoScale msg = new MsgDoAutoScale();

                // Each tick subscribes its own message, and a new message is sent every 400 ms
                // whether or not the previous reply has arrived.
                msg.EventMessagePerformed += new TcpIpMessage.MessagePerformedEventHandler(msg_EventMessagePerformed);

                TcpIp.EnqueueMessage(msg);
            }
        }

        private delegate void MessagePerformedDelegate(TcpIpMessage msg);
        private void msg_EventMessagePerformed(TcpIpMessage msg)
        {
            if (!_formIsUp) return;

            // Replies from other threads are re-run on the UI thread; Invoke exceptions are
            // discarded.
            if (this.InvokeRequired)
            {
                MessagePerformedDelegate e = new MessagePerformedDelegate(msg_EventMessagePerformed);

                try
                {
                    Invoke(e, msg);
                }
                catch (Exception)
                {

                }
                return;
            }

            if (msg.Success)
            {
                // The label texts are fixed, not translated; "3" or any unknown value leaves the
                // label as it was.
                switch (msg._mapAnswers[Identifier.AutoScaleResult])
                {
                    case "0": 
                        _labelMode.Text = "Aborted";
                        break;

                    case "1":
                        _labelMode.Text = "Load Amplifier with charge (Started, Gain 600 nC)";
                        break;

                    case "2":
                        _labelMode.Text = "Started, (Gain 6 nC)";
                        break;

                    case "3":
                        // done
                        break;
                }
            }                           
        }

        private void _btnStart_Click(object sender, EventArgs e)
        {
            // No reply handler is attached, so the effect shows only through the next timer reply.
            MsgDoAutoScale msg = new MsgDoAutoScale(MsgDoAutoScale.AutoScaleMode.Start);            
            TcpIp.EnqueueMessage(msg);
        }

        private void _btnAbort_Click(object sender, EventArgs e)
        {
            MsgDoAutoScale msg = new MsgDoAutoScale(MsgDoAutoScale.AutoScaleMode.Abort);
            TcpIp.EnqueueMessage(msg);
        }

        private void _btn6nC_Click(object sender, EventArgs e)
        {
            MsgDoAutoScale msg = new MsgDoAutoScale(MsgDoAutoScale.AutoScaleMode.SetToSmallRange);
            TcpIp.EnqueueMessage(msg);
        }

        private void _btnEnd_Click(object sender, EventArgs e)
        {            
            MsgDoAutoScale msg = new MsgDoAutoScale(MsgDoAutoScale.AutoScaleMode.End);
            TcpIp.EnqueueMessage(msg);
        }

        

        private void DlgAutoScale2_Shown(object sender, EventArgs e)
        {
            _formIsUp = true;
            // Polling runs only while the form is shown.
            _timer.Start();       
        }

        private void DlgAutoScale2_FormClosing(object sender, FormClosingEventArgs e)
        {
            _formIsUp = false;
            _timer.Stop();
        }

        private void DlgAutoScale2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // show help
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }        
    }
}
