/*
 * Shows an upgrade that another thread performs: a progress bar for the current module, a list of
 * modules with MAC address and status, and a Stop button with an explanatory label. The worker
 * calls SetProgressValue, DisplayModules and UpgradeFinished. When called from another thread,
 * these re-run themselves on the UI thread through Invoke. Two flags set the button's state: a
 * Stop click sets _Stopped and raises CancelUpgrade, and UpgradeFinished sets _Finished.
 * SetStopInformation turns the flags into label text and button state, once in Load and again
 * after each change.
 */
using MELDEVO.Language;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorraVo.Dialogs
{
    /// <summary>
    /// Progress dialog for an upgrade run driven from another thread. Public updates marshal onto
    /// the UI thread, and the Stop button switches between Stop, disabled and OK.
    /// </summary>
    public class DlgUpgrade : Form
    {
        /// <summary>
        /// Signatures used to re-invoke the matching public methods on the UI thread.
        /// </summary>
        private delegate void SetProgressValueDelegate(int i);

        private delegate void DisplayModulesDelegate(ListModuleUpgradeInfo list);

        private delegate void UpgradeFinishedDelegate();

        /// <summary>
        /// Raised from the Stop click, so subscribers run on the UI thread.
        /// </summary>
        public delegate void CancelUpgradeEventHandler();

        /// <summary>
        /// Backing field of CancelUpgrade. It is null while nobody subscribes.
        /// </summary>
        private CancelUpgradeEventHandler _cancelUpgrade;

        /// <summary>
        /// Set by the first Stop click and never cleared.
        /// </summary>
        private bool _Stopped;

        /// <summary>
        /// Set by UpgradeFinished and never cleared. From then on the Stop button acts as OK.
        /// </summary>
        private bool _Finished;

        /// <summary>
        /// Translated once at construction, with whichever language is loaded at that moment.
        /// </summary>
        private string _textAfterPressed = LangMan.TranslateText("Process will be stopped after current module.", "Text");

        private string _textWhenFinished = LangMan.TranslateText("Text when procedure is finished.", "Text");

        private string _textWhenStarted = LangMan.TranslateText("Stop process after current module.", "Text");

        private IContainer components;

        private GroupBox groupBoxProgress;

        private GroupBox groupBoxModules;

        private Button buttonStop;

        private ProgressBar progressBarCurrentModule;

        private Label labelStopInformation;

        private ListView _listViewModules;

        private ColumnHeader _columnHeaderModule;

        private ColumnHeader _columnHeaderStatus;

        private ColumnHeader _columnHeaderMAC;

        public event CancelUpgradeEventHandler CancelUpgrade
        {
            add
            {
                // Retries CompareExchange until no other thread swapped the list between the read
                // and the write, so concurrent subscriptions are not lost.
                CancelUpgradeEventHandler current = _cancelUpgrade;
                CancelUpgradeEventHandler expected;
                do
                {
                    expected = current;
                    // With no subscriber yet, expected is null and Combine returns value itself.
                    CancelUpgradeEventHandler combined = (CancelUpgradeEventHandler)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _cancelUpgrade, combined, expected);
                }
                while (current != expected);
            }
            remove
            {
                // Same retry loop as add, for removal.
                CancelUpgradeEventHandler current = _cancelUpgrade;
                CancelUpgradeEventHandler expected;
                do
                {
                    expected = current;
                    // Removing the last handler yields null, which leaves the event with no
                    // subscribers.
                    CancelUpgradeEventHandler remaining = (CancelUpgradeEventHandler)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _cancelUpgrade, remaining, expected);
                }
                while (current != expected);
            }
        }

        public DlgUpgrade()
        {
            InitializeComponent();
            // The bar keeps its default 0..100 range until SetProgressLength sets a new Maximum.
            progressBarCurrentModule.Value = 0;
            progressBarCurrentModule.Visible = true;
        }

        private void DlgUpgrade_Load(object sender, EventArgs e)
        {
            // Captions are translated one by one here. The column order Module, MAC, Status
            // matches the sub-items that DisplayModules adds to each row.
            Text = LangMan.TranslateText("Upgrade", "Text");
            groupBoxProgress.Text = LangMan.TranslateText("Progress", "Text");
            groupBoxModules.Text = LangMan.TranslateText("Modules", "Text");
            _listViewModules.Columns[0].Text = LangMan.TranslateText("MELDEVO Module", "Text");
            _listViewModules.Columns[1].Text = LangMan.TranslateText("MAC Address", "Text");
            _listViewModules.Columns[2].Text = LangMan.TranslateText("Status", "Text");
            SetStopInformation();
        }

        /// <summary>
        /// Unlike the other public setters, this one does not marshal, so it must be called on the
        /// UI thread.
        /// </summary>
        public void SetProgressLength(int length)
        {
            // Later values given to SetProgressValue must stay within 0..length. For length 200,
            // the bar is full at 200.
            progressBarCurrentModule.Maximum = length;
        }

        public void SetProgressValue(int i)
        {
            if (InvokeRequired)
            {
                SetProgressValueDelegate method = SetProgressValue;
                // Invoke blocks the caller until the UI thread has applied the value. The value
                // must lie within Minimum..Maximum, or ProgressBar throws.
                Invoke(method, i);
            }
            else
            {
                progressBarCurrentModule.Value = i;
            }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Once finished, the button acts as OK. Setting DialogResult closes a modally shown
            // form.
            if (_Finished)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            // Stopping is one-shot: the button stays disabled until UpgradeFinished. The dialog
            // stays open until then.
            _Stopped = true;
            SetStopInformation();
            // Subscribers run synchronously here on the UI thread, before the click handler
            // returns.
            if (_cancelUpgrade != null)
            {
                _cancelUpgrade();
            }
        }

        private void SetStopInformation()
        {
            // Finished outranks Stopped, so a stopped run still ends with an enabled OK button.
            if (_Finished)
            {
                labelStopInformation.Text = _textWhenFinished;
                // The button text is looked up on each state change, so it follows whatever
                // language is loaded at that time.
                buttonStop.Text = LangMan.TranslateText("OK", "Text");
                buttonStop.Enabled = true;
            }
            else if (_Stopped)
            {
                labelStopInformation.Text = _textAfterPressed;
                buttonStop.Text = LangMan.TranslateText("Stop", "Text");
                // Disabled, so a second click cannot raise CancelUpgrade again.
                buttonStop.Enabled = false;
            }
            else
            {
                labelStopInformation.Text = _textWhenStarted;
                buttonStop.Text = LangMan.TranslateText("Stop", "Text");
                buttonStop.Enabled = true;
            }
        }

        public void UpgradeFinished()
        {
            if (InvokeRequired)
            {
                System.Delegate method = new UpgradeFinishedDelegate(UpgradeFinished);
                // Invoke waits until the UI thread has run this method again, so the caller
                // resumes only after the flag and the button are updated.
                Invoke(method);
            }
            else
            {
                _Finished = true;
                // Already on the UI thread here, so this call sets the value directly.
                SetProgressValue(0);
                SetStopInformation();
            }
        }

        public void DisplayModules(ListModuleUpgradeInfo list)
        {
            if (InvokeRequired)
            {
                DisplayModulesDelegate method = DisplayModules;
                Invoke(method, list);
            }
            else
            {
                // Every list refresh resets the bar to 0 before the rows are rebuilt.
                SetProgressValue(0);
                ListViewItem.ListViewSubItem listViewSubItem = null;
                _listViewModules.Items.Clear();
                int focusedIndex = 0;
                // moduleIndex counts rows in list order and matches each new row's index, because
                // every module adds exactly one row.
                int moduleIndex = 0;
                foreach (ModuleUpgradeInfo moduleUpgradeInfo in list)
                {
                    _listViewModules.Items.Add(moduleUpgradeInfo.ModuleName);
                    int index = _listViewModules.Items.Count - 1;
                    _listViewModules.Items[index].SubItems.Add(moduleUpgradeInfo.MacAddress);
                    // Add returns the new status sub-item, which the Failed branch colors red.
                    listViewSubItem = _listViewModules.Items[index].SubItems.Add(moduleUpgradeInfo.Status);
                    if (moduleUpgradeInfo.Failed)
                    {
                        // Without this, the row's style overrides the sub-item's own BackColor and
                        // the red never shows.
                        _listViewModules.Items[index].UseItemStyleForSubItems = false;
                        listViewSubItem.BackColor = Color.Red;
                    }

                    // If several modules are flagged, the last one wins. If none is flagged, row 0
                    // is selected.
                    if (moduleUpgradeInfo.ToBeFocused)
                    {
                        focusedIndex = moduleIndex;
                    }

                    moduleIndex++;
                }

                // Skips selection for an empty list, where Items[focusedIndex] would throw.
                if (_listViewModules.Items.Count > 0)
                {
                    _listViewModules.Items[focusedIndex].Selected = true;
                    _listViewModules.Items[focusedIndex].Focused = true;
                }

                // Keeps keyboard focus on the Stop/OK button after the list is rebuilt.
                buttonStop.Focus();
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
        /// Minimum and maximum size are equal, so the dialog stays 596 by 320. With StartPosition
        /// Manual, it appears at whatever Location the caller sets. With no control box, the
        /// Stop/OK button is the visible way to close it.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxProgress = new System.Windows.Forms.GroupBox();
            progressBarCurrentModule = new System.Windows.Forms.ProgressBar();
            groupBoxModules = new System.Windows.Forms.GroupBox();
            _listViewModules = new System.Windows.Forms.ListView();
            _columnHeaderModule = new System.Windows.Forms.ColumnHeader();
            _columnHeaderMAC = new System.Windows.Forms.ColumnHeader();
            _columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            buttonStop = new System.Windows.Forms.Button();
            labelStopInformation = new System.Windows.Forms.Label();
            groupBoxProgress.SuspendLayout();
            groupBoxModules.SuspendLayout();
            SuspendLayout();
            groupBoxProgress.Controls.Add(progressBarCurrentModule);
            groupBoxProgress.Location = new System.Drawing.Point(13, 13);
            groupBoxProgress.Name = "groupBoxProgress";
            groupBoxProgress.Size = new System.Drawing.Size(555, 72);
            groupBoxProgress.TabIndex = 0;
            groupBoxProgress.TabStop = false;
            groupBoxProgress.Text = "Progress";
            progressBarCurrentModule.Location = new System.Drawing.Point(7, 20);
            progressBarCurrentModule.Name = "progressBarCurrentModule";
            progressBarCurrentModule.Size = new System.Drawing.Size(541, 46);
            progressBarCurrentModule.TabIndex = 0;
            groupBoxModules.Controls.Add(_listViewModules);
            groupBoxModules.Location = new System.Drawing.Point(13, 91);
            groupBoxModules.Name = "groupBoxModules";
            groupBoxModules.Size = new System.Drawing.Size(555, 150);
            groupBoxModules.TabIndex = 1;
            groupBoxModules.TabStop = false;
            groupBoxModules.Text = "Modules";
            _listViewModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3]
            {
                _columnHeaderModule,
                _columnHeaderMAC,
                _columnHeaderStatus
            });
            _listViewModules.FullRowSelect = true;
            _listViewModules.Location = new System.Drawing.Point(7, 18);
            _listViewModules.MultiSelect = false;
            _listViewModules.Name = "_listViewModules";
            _listViewModules.Size = new System.Drawing.Size(541, 126);
            _listViewModules.TabIndex = 5;
            _listViewModules.UseCompatibleStateImageBehavior = false;
            _listViewModules.View = System.Windows.Forms.View.Details;
            _columnHeaderModule.Text = "MELDEVO Module";
            _columnHeaderModule.Width = 219;
            _columnHeaderMAC.Text = "MAC Address";
            _columnHeaderMAC.Width = 146;
            _columnHeaderStatus.Text = "Status";
            _columnHeaderStatus.Width = 170;
            buttonStop.Location = new System.Drawing.Point(486, 247);
            buttonStop.Name = "buttonStop";
            buttonStop.Size = new System.Drawing.Size(75, 23);
            buttonStop.TabIndex = 2;
            buttonStop.Text = "Stop";
            buttonStop.UseVisualStyleBackColor = true;
            buttonStop.Click += new System.EventHandler(buttonStop_Click);
            labelStopInformation.AutoSize = true;
            labelStopInformation.Location = new System.Drawing.Point(12, 257);
            labelStopInformation.Name = "labelStopInformation";
            labelStopInformation.Size = new System.Drawing.Size(81, 13);
            labelStopInformation.TabIndex = 3;
            labelStopInformation.Text = "StopInformation";
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(580, 282);
            ControlBox = false;
            Controls.Add(labelStopInformation);
            Controls.Add(buttonStop);
            Controls.Add(groupBoxModules);
            Controls.Add(groupBoxProgress);
            MaximumSize = new System.Drawing.Size(596, 320);
            MinimumSize = new System.Drawing.Size(596, 320);
            Name = "DlgUpgrade";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "Upgrade";
            Load += new System.EventHandler(DlgUpgrade_Load);
            groupBoxProgress.ResumeLayout(false);
            groupBoxModules.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
