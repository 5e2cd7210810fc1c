/*
 * Shows progress while modules are given IP addresses one at a time, through methods that may be
 * called from another thread. Each public method checks InvokeRequired and, if needed, re-invokes
 * itself on the UI thread through its own private delegate; Invoke waits until the update has run.
 * For each module, SetCurrentModule fills the current-module labels. FinalizeCurrentModule then
 * moves them into a list row with a coloured status, resets them to the translated <NONE> text and
 * advances the progress bar, whose maximum is the count given to the constructor.
 * SetConfigFinishing, SetConfigFinished or the Stop button switch the view to the finished label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELDEVO.Language;
using MELDEVO.Controls;

namespace MELDEVO.Dialogs
{
    public partial class DlgAutoIpConfig : Form
    {
        #region Delegates
        public delegate void CancelConfigurationEventHandler();
        #endregion

        #region Events
        /// <summary>
        /// Raised, with no arguments, from the Stop button's click handler on the UI thread.
        /// </summary>
        public event CancelConfigurationEventHandler CancelConfiguration;
        #endregion

        #region Constructors
        /// <summary>
        /// Each FinalizeCurrentModule call for a current module adds one to the bar's value, and a
        /// ProgressBar does not accept a value above this maximum.
        /// </summary>
        public DlgAutoIpConfig(Int32 p_moduleCount)
        {
            InitializeComponent();
            _progressBar.Minimum = 0;
            _progressBar.Maximum = p_moduleCount;
            _progressBar.Value = 0;
        }
        #endregion

        #region Form event handlers
        /// <summary>
        /// Attach and translate first so that later label texts follow the current language;
        /// SetControlState(false) shows the current-module labels and hides the finished label.
        /// </summary>
        private void AutoIpConfig_Load(object sender, EventArgs e)
        {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
            SetControlState(false);
        }

        /// <summary>
        /// Pairs with the Attach in Load.
        /// </summary>
        private void AutoIpConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            LangMan.Detach(this);
        }
        #endregion

        #region Control event handlers
        /// <summary>
        /// Subscribers run before the buttons change. The finished label keeps whatever text it
        /// last had, which is the designer text unless SetConfigFinishing or SetConfigFinished has
        /// set it.
        /// </summary>
        private void _buttonStop_Click(object sender, EventArgs e)
        {
            if (CancelConfiguration != null)
                CancelConfiguration();
            _buttonClose.Enabled = true;
            _buttonStop.Enabled = false;
            SetControlState(true);
        }

        private delegate void SetCurrentModuleDelegate(string p_moduleName, string p_macAddress, string p_ipAddress);
        /// <summary>
        /// The argument array must follow the delegate's parameter order: name, MAC, IP.
        /// </summary>
        public void SetCurrentModule(string p_moduleName, string p_macAddress, string p_ipAddress)
        {
            if (InvokeRequired)
            {
                SetCurrentModuleDelegate d = new SetCurrentModuleDelegate(SetCurrentModule);
                object[] args = new object[]{p_moduleName, p_macAddress, p_ipAddress};
                Invoke(d, args);
            }
            else
            {
                _labelModuleName.Text = p_moduleName;
                _labelMacAddress.Text = p_macAddress;
                _labelNewIp.Text = p_ipAddress;
            }
        }

        private delegate void FinalizeCurrentModuleDelegate(bool p_status);
        public void FinalizeCurrentModule(bool p_status)
        {
            if (InvokeRequired)
            {
                FinalizeCurrentModuleDelegate d = new FinalizeCurrentModuleDelegate(FinalizeCurrentModule);
                object[] args = new object[] {p_status};
                Invoke(d, args);
            }
            else
            {
                // A module counts as current only while its name label differs from the translated
                // <NONE> text written below. A second call with no new SetCurrentModule in between
                // therefore adds no row and does not advance the bar.
                if (_labelModuleName.Text == LangMan.TranslateText("<NONE>", "Text"))
                    return;
                // Cells go in the designer's column order: MAC, IP, module name, status.
                _listViewModulesIPConfig.Items.Add(_labelMacAddress.Text);
                _listViewModulesIPConfig.Items[_listViewModulesIPConfig.Items.Count - 1].SubItems.Add(_labelNewIp.Text);
                _listViewModulesIPConfig.Items[_listViewModulesIPConfig.Items.Count - 1].SubItems.Add(_labelModuleName.Text);
                Font boldFont = new Font(_listViewModulesIPConfig.Font.Name,
                                        _listViewModulesIPConfig.Font.Size,
                                        _listViewModulesIPConfig.Font.Style | FontStyle.Bold);
                Color statusColor = (p_status ? Color.Green : Color.Red);
                string status = (p_status ? LangMan.TranslateText("Ok", "Text") :
                                            LangMan.TranslateText("Failed", "Text"));
                // Without this the row's own style paints the status cell too.
                _listViewModulesIPConfig.Items[_listViewModulesIPConfig.Items.Count - 1].UseItemStyleForSubItems = false;
                _listViewModulesIPConfig.Items[_listViewModulesIPConfig.Items.Count - 1].SubItems.Add(status, statusColor, Color.White, boldFont);
                _labelModuleName.Text = LangMan.TranslateText("<NONE>", "Text");
                _labelMacAddress.Text = LangMan.TranslateText("<NONE>", "Text");
                _labelNewIp.Text = LangMan.TranslateText("<NONE>", "Text");
                _progressBar.Value += 1;
                // Example: with a maximum of 3 and a value of 2, 2/3*100 is 66.67, and the cast
                // truncates it to 66.
                Int32 percentValue = (Int32)(((Double)_progressBar.Value / _progressBar.Maximum) * 100);
                _labelPerCentValue.Text = percentValue.ToString();
            }
        }

        private delegate void SetConfigFinishedDelegate();
        /// <summary>
        /// Unlike SetConfigFinishing, this also enables Close and disables Stop.
        /// </summary>
        public void SetConfigFinished()
        {
            if (InvokeRequired)
            {
                SetConfigFinishedDelegate d = new SetConfigFinishedDelegate(SetConfigFinished);
                Invoke(d);
            }
            else
            {
                _buttonClose.Enabled = true;
                _buttonStop.Enabled = false;
                SetControlState(true);
                _labelOperationFinished.Text = LangMan.TranslateText("Operation finished!", "Text");
            }
        }

        private delegate void SetConfigFinishingDelegate();
        /// <summary>
        /// Leaves Stop enabled and Close disabled, so only SetConfigFinished or Stop lets the user
        /// close the dialog.
        /// </summary>
        public void SetConfigFinishing()
        {
            if (InvokeRequired)
            {
                SetConfigFinishingDelegate d = new SetConfigFinishingDelegate(SetConfigFinishing);
                Invoke(d);
            }
            else
            {
                SetControlState(true);
                _labelOperationFinished.Text = LangMan.TranslateText("Finishing operation...", "Text");
            }
        }

        /// <summary>
        /// Switches between the current-module labels and the single finished label; the two sets
        /// are never shown together.
        /// </summary>
        private void SetControlState(Boolean p_showFinished)
        {
            _labelCurrentModule.Visible = !p_showFinished;
            _labelModuleNameCaption.Visible = !p_showFinished;
            _labelModuleName.Visible = !p_showFinished;
            _labelMacAddressCaption.Visible = !p_showFinished;
            _labelMacAddress.Visible = !p_showFinished;
            _labelNewIpCaption.Visible = !p_showFinished;
            _labelNewIp.Visible = !p_showFinished;
            _labelOperationFinished.Visible = p_showFinished;
        }

        /// <summary>
        /// The form has no control box, so this button is the dialog's own way to close.
        /// </summary>
        private void _buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Keyboard event handlers
        private void DlgAutoIpConfig_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens help with a generic topic key.
            if (e.KeyCode == Keys.F1)
            {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }
        #endregion
    }
}
