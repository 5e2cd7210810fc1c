/*
 * Runs a multi-step autoscale sequence over TcpIp. Each click on the step button enqueues a
 * MsgDoAutoScale whose mode is picked from the last reported result string, and each successful
 * reply stores that string and updates the label and button texts. A 400 ms timer, started with
 * the first step, fills the 30-step progress bar from _autoscaleStartTime; after 29 seconds it
 * sends a parameterless MsgDoAutoScale and disables the button. Replies are marshalled to the UI
 * thread and dropped outside Shown..FormClosing, and any close other than the final step sends
 * Abort.
 */
using System;
using System.Windows.Forms;

using MELDEVO.Language;

namespace MELDEVO.Dialogs
{
    public partial class DlgAutoScale : Form
    {
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread; it starts only in step "0" and
        /// stops on timeout, on result "0" or "5", and on closing.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Reset by the clicks for steps "0" to "3", so each of those steps gets its own 30-second
        /// window; step "4" keeps counting from the step before it.
        /// </summary>
        private DateTime _autoscaleStartTime = DateTime.Now;
        /// <summary>
        /// Static, so it is shared by every DlgAutoScale instance; it gates both reply handling and
        /// timer updates.
        /// </summary>
        private static bool _formIsUp = false;
        /// <summary>
        /// The last mode sent; the reply handler reads it to tell End from other steps on "5" and
        /// to ignore the "0" that follows its own Abort.
        /// </summary>
        private MsgDoAutoScale.AutoScaleMode _demandedMode;

        /// <summary>
        /// Starts at "0", so the first click sends Start.
        /// </summary>
        private string _currentMode = "0";

        /// <summary>
        /// Set only by the final-step click, so FormClosing skips Abort just once and then clears
        /// it.
        /// </summary>
        private bool _formClosedWithOkButton = false;

        public DlgAutoScale()
        {
            InitializeComponent();
           

            _timer = new Timer();
            // At 400 ms, each one-second bar step spans two or three ticks.
            _timer.Interval = 400;
            _timer.Tick += new EventHandler(Timer_Tick);

            Text = LangMan.TranslateText("Dialog Autoscale", "Text");
        }

        private void Timer_Tick(System.Object sender, EventArgs eArgs)
        {
            if (sender == _timer)
            {
                UpdateTime();
            }
        }

        private delegate void UpdateTimeDelegate();
        private void UpdateTime()
        {
            if (!_formIsUp) return;

            // A call from another thread is re-run on the UI thread; Invoke exceptions are
            // discarded and the call returns either way.
            if (this.InvokeRequired)
            {
                UpdateTimeDelegate e = new UpdateTimeDelegate(UpdateTime);
                try
                {
                    Invoke(e);
                }
                catch (Exception)
                {

                }
                return;
            }

            // Example: 12.7 s since the last step click gives a bar value of 12; the value is
            // capped at 30, the bar's Maximum.
            TimeSpan time = new TimeSpan(DateTime.Now.Ticks - _autoscaleStartTime.Ticks);
            progressBar1.Value = Math.Min(30, (int)(time.TotalSeconds));
            // After the timeout, the reply still goes through msg_EventMessagePerformed, but the
            // disabled button prevents any further step.
            if (time.TotalSeconds > 29)
            {
                MsgDoAutoScale msg = new MsgDoAutoScale();
                msg.EventMessagePerformed += new TcpIpMessage.MessagePerformedEventHandler(msg_EventMessagePerformed);
                TcpIp.EnqueueMessage(msg);
                _timer.Stop();
                button1.Enabled = false;
            }
        }


        private delegate void MessagePerformedDelegate(TcpIpMessage msg);

        private void SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode mode)
        {
            // Stored before enqueueing so the value is in place whenever the reply arrives.
            _demandedMode = mode;

            MsgDoAutoScale msg = new MsgDoAutoScale(mode);
            msg.EventMessagePerformed += new TcpIpMessage.MessagePerformedEventHandler(msg_EventMessagePerformed);

            TcpIp.EnqueueMessage(msg);
                 
        }
        

        private void msg_EventMessagePerformed(TcpIpMessage msg)
        {
            if (!_formIsUp) return;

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
                        
            // A failed reply changes neither _currentMode nor the UI.
            if (msg.Success)
            {
                // The result becomes the next click's selector; a value outside "0" to "5" is
                // stored but changes no text, and clicks then do nothing.
                _currentMode = msg._mapAnswers[Identifier.AutoScaleResult];

                switch (_currentMode)
                {
                    case "0": // autoscale not running                        
                        // Unless this dialog sent Abort, "0" ends the sequence in the UI: the
                        // timer stops, the timeout text shows, and the step button is hidden.
                        if (_demandedMode != MsgDoAutoScale.AutoScaleMode.Abort)
                        {
                            _timer.Stop();
                            _labelMode.Text = LangMan.TranslateText("Timeout! Autoscale aborted", "Text");
                            button1.Visible = false;
                        }
                        break;

                    case "1":
                        _labelMode.Text = LangMan.TranslateText("Load sensor", "Text");
                        button1.Text = LangMan.TranslateText("Sensor loaded", "Text");
                        break;

                    // "2", "3" and "4" show the same prompt, but the next click still sends a
                    // different mode for each.
                    case "2":
                        _labelMode.Text = LangMan.TranslateText("Reload sensor", "Text");
                        button1.Text = LangMan.TranslateText("Sensor reloaded", "Text");
                        break;

                    case "3":
                        _labelMode.Text = LangMan.TranslateText("Reload sensor", "Text");
                        button1.Text = LangMan.TranslateText("Sensor reloaded", "Text");
                        break;

                    case "4":
                        _labelMode.Text = LangMan.TranslateText("Reload sensor", "Text");
                        button1.Text = LangMan.TranslateText("Sensor reloaded", "Text");
                        break;

                    case "5":
                        // Final state: the bar is forced full and the step button becomes the
                        // close button.
                        _timer.Stop();
                        if (_demandedMode == MsgDoAutoScale.AutoScaleMode.End)
                        {
                            _labelMode.Text = LangMan.TranslateText("Autoscale done small", "Text");
                        }
                        else
                        {
                            _labelMode.Text = LangMan.TranslateText("Autoscale done wide", "Text");
                        }
                        progressBar1.Value = 30;
                        button1.Text = LangMan.TranslateText("Close Autoscale", "Text");
                        break;
                }
            }
        }



        private void DlgAutoScale_Shown(object sender, EventArgs e)
        {
            _formIsUp = true;
            
            button2.Text = LangMan.TranslateText("Cancel Autoscale", "Text");
            _labelMode.Text = LangMan.TranslateText("Bitte Autoscale Starten", "Text");
            button1.Text = LangMan.TranslateText("Start autoscale", "Text");
        }

        private void DlgAutoScale_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared first so that replies to the Abort sent below are dropped.
            _formIsUp = false;
            _timer.Stop();

            // Cancel, the window's close box, or any close not made by the "5" click sends Abort.
            if (!_formClosedWithOkButton)
            {
                SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode.Abort);
            }
            _formClosedWithOkButton = false;
        }

        private void OnButtonPerformAutoscale(object sender, EventArgs e)
        {
            // Steps: "0" sends Start and starts the timer; "1" to "3" send the small, middle and
            // high ranges; "4" sends End; "5" closes.
            switch (_currentMode)
            {
                case "0":
                    SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode.Start);
                    _autoscaleStartTime = DateTime.Now;
                    _timer.Start();
                    break;

                case "1": SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode.SetToSmallRange);
                    _autoscaleStartTime = DateTime.Now;
                    break;

                case "2": SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode.SetToMiddleRange);
                    _autoscaleStartTime = DateTime.Now;
                    break;

                case "3": SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode.SetToHighRange);
                    _autoscaleStartTime = DateTime.Now;
                    break;

                case "4": SetAutoscaleMode(MsgDoAutoScale.AutoScaleMode.End);
                    break;

                case "5":
                    // close form

                    _formClosedWithOkButton = true;

                    Close();
                    break;
            }
        }

        private void OnButtonCancel(object sender, EventArgs e)
        {
            // Abort is sent by FormClosing, not here.
            Close();
        }


        private void DlgAutoScale_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see F1 before the focused control.
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }

    }
}
