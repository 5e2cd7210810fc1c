using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;


using MELDEVO.Network;
using MELDEVO.Network.UDP;
using MELDEVO.Network.UDP.ServiceMessages;
using MELDEVO.Persistence;


namespace MELDEVO.Dialogs
{
    public partial class DlgConfigAll : Form
    {
        private NicInfo _currentNIC;
        private Dictionary<string, MessageData> _moduleData;
        private Dictionary<string, MessageData> _failedModules;
        private DlgAutoIpConfig _formAutoIpConfig;
        private bool _cancelConfiguration;
        /// <summary>
        /// Stays "Cancel" unless a configuration run finishes and its progress dialog closes.
        /// </summary>
        private string _formLeaveStatus = "Cancel";


        #region public Properties

        public string FormLeaveStatus
        {
            get { return _formLeaveStatus; }
        }

        #endregion

        #region public Constructors

        /// <summary>
        /// The module dictionary is stored by reference, and the run changes its entries' address
        /// data.
        /// </summary>
        public DlgConfigAll(NicInfo p_currentNIC, Dictionary<string, MessageData> p_moduleData)
        {
            InitializeComponent();

            // Save Parameter
            _currentNIC = p_currentNIC;
            _moduleData = p_moduleData;
        }

        #endregion

        #region private Methods

        private void DlgConfigAll_Load(object sender, EventArgs e)
        {
            // Attach language manager
            MELDEVO.Language.LangMan.Attach(this);

            // Translate the form
            MELDEVO.Language.LangMan.TranslateForm(this);

            // Read stored auto config mode
            bool autoDhcpMode = Storage.Instance.Read("AutoConfigMode") == "DHCP";

            // Set auto config mode
            if(autoDhcpMode)
            {
                // Changing Checked raises CheckedChanged, which enables or disables the range
                // controls.
                _radioButtonDHCPSetAuto.Checked = true;
            }
            else
            {
                // Any stored value other than "DHCP", including no value, selects static mode.
                _radioButtonStaticIpAuto.Checked = true;
            }

            // Write mask to screen
            _labelSubnet.Text = _currentNIC.SubnetMaskString;

            // Write number of configured modules to the screen
            _labelNumberModules.Text = _moduleData.Count.ToString();

            // Get start and end address of the scan range
            _currentNIC.ExpandStartAndEndAddressRange();

            // Update form data
            this.UpdateFormData();
        }

        /// <summary>
        /// In DHCP mode the address range is not used, so the range labels and the Config button
        /// are disabled.
        /// </summary>
        private void SetAutoConfigControls()
        {
            // Check wich Auto mode is in use and set controls
            if(_radioButtonDHCPSetAuto.Checked)
            {
                // Set active controls
                _labelStartIp.Enabled = false;
                _labelEndIp.Enabled = false;
                _labelStartIpCaption.Enabled = false;
                _labelEndIpCaption.Enabled = false;
                _labelSubnet.Enabled = false;
                _labelSubnetCaption.Enabled = false;
                _labelNumberIPsCaption.Enabled = false;
                _labelNumberIPs.Enabled = false;
                _buttonConfig.Enabled = false;
            }
            else
            {
                // Set active controls
                _labelStartIpCaption.Enabled = true;
                _labelEndIpCaption.Enabled = true;
                _labelStartIp.Enabled = true;
                _labelEndIp.Enabled = true;
                _labelSubnet.Enabled = true;
                _labelSubnetCaption.Enabled = true;
                _labelNumberIPsCaption.Enabled = true;
                _labelNumberIPs.Enabled = true;
                _buttonConfig.Enabled = true;
            }

            // Update form data
            this.UpdateFormData();
        }

        private void DlgConfigAll_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detach language manager
            MELDEVO.Language.LangMan.Detach(this);
        }

        /// <summary>
        /// Both radio buttons share one container, so switching either one also changes this one.
        /// That is why a single handler covers both.
        /// </summary>
        private void _radioButtonDHCPSetAuto_CheckedChanged(object sender, EventArgs e)
        {
            this.SetAutoConfigControls();
        }

        private void _buttonConfig_Click(object sender, EventArgs e)
        {
            // Show address range dialog
            DlgAddressRange formAddressRange = new DlgAddressRange(_currentNIC, _moduleData);
            // The address range dialog may change the adapter's range. The labels are only
            // refreshed when it returns OK.
            DialogResult Result = formAddressRange.ShowDialog();

            // Reload data if parameters changed
            if(Result == DialogResult.OK)
            {
                this.UpdateFormData();
            }
        }

        /// <summary>
        /// Shows the range values only in static mode. In DHCP mode all three labels read "DHCP".
        /// </summary>
        private void UpdateFormData()
        {
            // Check wich auto mode is in use and write parameters
            if(_radioButtonStaticIpAuto.Checked)
            {
                // Write start ip to the screen
                _labelStartIp.Text = _currentNIC.StartIPAddressString;

                // Write end ip address to the screen
                _labelEndIp.Text = _currentNIC.EndIPAddressString;

                // Write number of possible IPs to the screen
                _labelNumberIPs.Text = _currentNIC.NumberIPs.ToString();
            }
            else
            {
                // Write dhcp to the form
                _labelStartIp.Text = "DHCP";
                _labelEndIp.Text = "DHCP";
                _labelNumberIPs.Text = "DHCP";
            }
        }

        private void _buttonOk_Click(object sender, EventArgs e)
        {
            // Create failed modules list
            _failedModules = new Dictionary<string,MessageData>();

            // Show progress form
            _formAutoIpConfig = new DlgAutoIpConfig(_moduleData.Count);
            // This dialog is only closed from here, after the progress dialog closes.
            _formAutoIpConfig.FormClosed += new FormClosedEventHandler(this.formAutoIpConfig_FormClosed);
            _formAutoIpConfig.CancelConfiguration += new DlgAutoIpConfig.CancelConfigurationEventHandler(this.formAutoIpConfig_CancelConfiguration);
            _formAutoIpConfig.Show();

            // Disable form
            this.Enabled = false;

            // Reset cancel flag
            _cancelConfiguration = false;

            // Start ip configuration
            Thread IpConfigThread = new Thread(this.PerformIpConfig);
            IpConfigThread.Start();

            // Write last used auto config mode
            Storage.Instance.Write("AutoConfigMode", _radioButtonDHCPSetAuto.Checked ? "DHCP" : "Static");
        }

        private void formAutoIpConfig_CancelConfiguration()
        {
            // The flag is only checked between modules, so a module already being written is
            // finished first.
            _cancelConfiguration = true;
        }

        private void formAutoIpConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Check for failed modules
            if(_failedModules.Count > 0)
            {
                // Show failed modules message
                MELDEVO.Language.MsgBox.Show("Not all modules could be reconfigured!");
            }

            // Close this form ok
            _formLeaveStatus = "Ok";
            // The dialog closes with "Ok" even when modules failed or the run was cancelled.
            // Enabled again first: Mono does not close a disabled form.
            this.Enabled = true;
            base.Close();
        }

        /// <summary>
        /// Runs on a worker thread and handles modules in dictionary enumeration order. After a
        /// normal or cancelled loop it shows the finishing stage for five seconds before finishing.
        /// </summary>
        private void PerformIpConfig()
        {
            // Variables
            int hostAddressCounter = 0;

            // Check if range is ok
            if(_radioButtonStaticIpAuto.Checked)
            {
                // In static mode the generated range must hold at least one address per module.
                // For example, 10 modules and 8 addresses abort the run before any module is
                // written.
                if(_moduleData.Count > _currentNIC.GenerateIpAddressRange())
                {
                    // not enough ip addresses
                    MELDEVO.Language.MsgBox.Show("Failed to generate IP address range!");
                    _formAutoIpConfig.SetConfigFinished();
                    return;
                }
            }

            // Work through each device
            foreach(string currentMac in _moduleData.Keys)
            {
                // Check for cancel event
                if(_cancelConfiguration ==  true)
                    break;

                // Get current message data
                MessageData currentMessageData = _moduleData[currentMac];

                byte[] currentHostIp;
                string currentHostIpString;
                if(_radioButtonStaticIpAuto.Checked)
                {
                    // Get address from address ranges
                    currentHostIp = _currentNIC.GetIpAddressInRange(hostAddressCounter);
                    currentHostIpString = _currentNIC.GetIpAddressStringInRange(hostAddressCounter);
                }
                else
                {
                    // Keep current address, the module uses dhcp
                    currentHostIp = currentMessageData.IpAddress;
                    // In DHCP mode the module's current address is sent back unchanged. The DHCP
                    // flag set below is what switches the module over.
                    currentHostIpString = "DHCP";
                }

                // Update info on the progress bar
                _formAutoIpConfig.SetCurrentModule(currentMessageData.DeviceName, currentMac, currentHostIpString);

                // Calculate new ip information
                currentMessageData.IpAddress = currentHostIp;
                // The adapter's subnet mask is written in both modes.
                currentMessageData.SubnetMask = _currentNIC.SubnetMask;
                currentMessageData.DHCPMode = _radioButtonDHCPSetAuto.Checked;

                // Try to configure module and check for success
                byte[] deviceMac;
                // A key that does not parse as a MAC counts as a failure, and nothing is sent to
                // that module because of the short-circuit.
                if(NicByteHandler.IsMacAddressString(currentMac, out deviceMac) == true
                    && UdpConfig.WriteDataToModule(deviceMac, _currentNIC, currentMessageData) == true)
                {
                    // Update progress bar
                    _formAutoIpConfig.FinalizeCurrentModule(true);
                }
                else
                {
                    // Update progress bar
                    _formAutoIpConfig.FinalizeCurrentModule(false);

                    // Add failed device to list
                    _failedModules.Add(currentMac, currentMessageData);
                }

                // Next address in the range
                hostAddressCounter++;
            }

            // Set finishing text
            _formAutoIpConfig.SetConfigFinishing();

            // Wait five seconds to finish
            System.Threading.Thread.Sleep(5000);

            // Close form
            _formAutoIpConfig.SetConfigFinished();
        }

        private void DlgConfigAll_KeyDown(object sender, KeyEventArgs e)
        {
            // Check for help key
            if(e.KeyCode == Keys.F1)
            {
                // Show help window
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }

        #endregion
    }
}
