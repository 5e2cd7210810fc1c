/*
 * A WinForms dialog that shows the stored data of one network module and lets the user switch it
 * between DHCP and a fixed IP address, then sends the new settings to the module over UDP. The
 * caller passes the module's MAC string, the local adapter's NicInfo and a dictionary of
 * MessageData keyed by MAC string. The Load handler translates the form and fills every control
 * from that dictionary entry. OK validates the input, builds the settings and sends them with
 * UdpConfig.WriteDataToModule. The _prohibitClosing flag, shared by the OK, Cancel and FormClosing
 * handlers, decides whether the dialog may close.
 */
namespace MELDEVO.Dialogs {
    using MELDEVO.Controls.IpAddress;
    using MELDEVO.Language;
    using MELDEVO.Network;
    using MELDEVO.Network.UDP;
    using MELDEVO.Network.UDP.ServiceMessages;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class DlgConfigOne : Form {
        /// <summary>
        /// Holds the module's IP text, which DHCP mode puts back into the address control; it stays
        /// the translated "&lt;NONE&gt;" until SetManualControls reads the module entry.
        /// </summary>
        private string _currentIpAddress = LangMan.TranslateText("<NONE>", "Text");
        private string _currentMacAddress = LangMan.TranslateText("<NONE>", "Text");
        private NicInfo _currentNIC;
        private IContainer components;
        private GroupBox _groupBoxInfo;
        private Label _labelDeviceName;
        private Label _labelDeviceNameCaption;
        private Label _labelMacAddress;
        private Label _labelDHCPMode;
        private Label _labelMacAddressCaption;
        private Label _labelDHCPModeCaption;
        private Label _labelSubnetMask;
        private Label _labelSerialNumber;
        private Label _labelSerialNumberCaption;
        private Label _labelSubnetMaskCaption;
        private Label _labelHardware;
        private Label _labelIpAddressCaption;
        private Label _labelHardwareCaption;
        private Label _labelIpAddress;
        private Label _labelFirmware;
        private Label _labelFirmwareCaption;
        private Label _labelDeviceType;
        private Label _labelDeviceTypeCaption;
        private GroupBox _groupBoxSettings;
        private RadioButton _radioButtonStaticIpManual;
        private RadioButton _radioButtonDHCPSetManual;
        private Button _buttonCancel;
        private Label _labelIPAddressSetCaption;
        private Label _labelSubnetManualCaption;
        private Button _buttonOk;
        private ErrorProvider _errorProvider;
        private Label _labelInfo;
        private Label _labelIpAddressOwnCaption;
        private Label _labelSubnetMaskOwnCaption;
        private Label _labelSubnetMaskOwn;
        private Label _labelIpAddressOwn;
        private UsrCtrlIpAddress _usrCtrlIpAddressSet;
        private UsrCtrlIpAddress _usrCtrlSubnetMask;
        private GroupBox _groupBoxOwnComputer;  
        /// <summary>
        /// Set only when OK rejects the input; FormClosing reads it to keep the dialog open.
        /// </summary>
        private bool _prohibitClosing;
        /// <summary>
        /// Looked up with _currentMacAddress, so that key must match the string the caller passed
        /// in.
        /// </summary>
        private Dictionary<string, MessageData> _moduleData;

        /// <summary>
        /// Only stores the arguments; the dictionary is not read until the Load handler runs.
        /// </summary>
        public DlgConfigOne(string p_currentMacAddress, NicInfo p_currentNIC, Dictionary<string, MessageData> p_moduleData) {
            InitializeComponent();
            // The mask control is display only and shows the local adapter's mask.
            _usrCtrlSubnetMask.ControlEnabled = false;
            _currentNIC = p_currentNIC;
            _moduleData = p_moduleData;
            _currentMacAddress = p_currentMacAddress;
        }

        /// <summary>
        /// In DHCP mode the address control is locked, cleared of errors and reset to the module's
        /// last known address. Static mode unlocks it again; the subnet mask control stays disabled
        /// in both modes.
        /// </summary>
        private void SetManualConfigControls() {
            if (_radioButtonDHCPSetManual.Checked) {
                _usrCtrlIpAddressSet.ControlEnabled = false;
                _errorProvider.SetError(_usrCtrlIpAddressSet, "");
                _usrCtrlIpAddressSet.ClearError();
                _usrCtrlIpAddressSet.IpAddress = _currentIpAddress;
                _labelIPAddressSetCaption.Enabled = false;
                _labelSubnetManualCaption.Enabled = false;
                _labelInfo.Enabled = false;
            } else {
                _usrCtrlIpAddressSet.ControlEnabled = true;
                _labelIPAddressSetCaption.Enabled = true;
                _labelSubnetManualCaption.Enabled = true;
                _labelInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Called once from Load; fills the module info and the local-adapter labels, then mirrors
        /// the module's DHCP setting in the radio buttons.
        /// </summary>
        private void SetManualControls() {
            SetManualConfigControls();
            _errorProvider.SetError(_usrCtrlIpAddressSet, "");
            _groupBoxInfo.Enabled = true;
            _groupBoxSettings.Enabled = true;
            _labelIpAddressOwn.Text = _currentNIC.IpAddressString;
            _labelSubnetMaskOwn.Text = _currentNIC.SubnetMaskString;
            //show module ethernet data information
            try {
                // Setting the radio buttons fires CheckedChanged. In DHCP mode that replaces the
                // address control's content, so the module address is written into it afterwards.
                _radioButtonStaticIpManual.Checked = !_moduleData[_currentMacAddress].DHCPMode;
                _radioButtonDHCPSetManual.Checked = _moduleData[_currentMacAddress].DHCPMode;
                // The DHCP label text comes from ConfigurationMode through StringAsOnOff, not from
                // the DHCPMode flag that drives the radio buttons.
                _labelDHCPMode.Text = StringAsOnOff(_moduleData[_currentMacAddress].ConfigurationMode);
                _labelDeviceType.Text = _moduleData[_currentMacAddress].DeviceType;
                _labelDeviceName.Text = _moduleData[_currentMacAddress].DeviceName;
                _labelFirmware.Text = _moduleData[_currentMacAddress].FirmwareStatus;
                _labelHardware.Text = _moduleData[_currentMacAddress].HardwareStatus;
                _labelSerialNumber.Text = _moduleData[_currentMacAddress].SerialNumber;
                _labelMacAddress.Text = _currentMacAddress;
                _labelMacAddress.Visible = true;
                _labelSubnetMask.Visible = true;
                _labelIpAddress.Visible = true;
                _labelIpAddressCaption.Visible = true;
                _labelSubnetMaskCaption.Visible = true;
                _labelSubnetMask.Text = _moduleData[_currentMacAddress].SubnetMaskString;
                _labelIpAddress.Text = _moduleData[_currentMacAddress].IpAddressString;
                _currentIpAddress = _labelIpAddress.Text;
                // Must stay after the radio buttons are set, or the handler would overwrite it.
                _usrCtrlIpAddressSet.IpAddress = _labelIpAddress.Text;
                // Shows the adapter's mask, the same value that OK later sends to the module.
                _usrCtrlSubnetMask.IpAddressAsByteArray = _currentNIC.SubnetMask;
            } catch {
                //module data not available for this module, exit;
            }
        }

        private string StringAsOnOff(ushort p_data) {
            // Only 1 shows "Off"; every other value shows "On".
            if (p_data == 1) {
                return LangMan.TranslateText("Off", "Text");
            } else {
                return LangMan.TranslateText("On", "Text");
            }
        }

        /// <summary>
        /// Attach here pairs with Detach in FormClosing, so the form stays registered only while it
        /// is open.
        /// </summary>
        private void DlgConfigOne_Load(object sender, EventArgs e) {
            LangMan.Attach(this);
            LangMan.TranslateForm(this);
            SetManualControls();
        }

        private void DlgConfigOne_FormClosing(object sender, FormClosingEventArgs e) {
            // Cancels a close after a refused OK, but not the user's own close (title bar, Alt+F4).
            // LangMan.Detach runs only when the form really closes, pairing with Attach in Load.
            if (_prohibitClosing && e.CloseReason != CloseReason.UserClosing) {
                e.Cancel = true;
            } else {
                LangMan.Detach(this);
            }
        }

        /// <summary>
        /// The form closes with OK at the end of this handler unless _prohibitClosing is set.
        /// Clearing it first stops an earlier invalid attempt from blocking this one.
        /// </summary>
        private void _buttonOk_Click(object sender, EventArgs e) {
            _prohibitClosing = false;
            //check if input is valid
            if (!_usrCtrlIpAddressSet.ValidateControl()) {
                _prohibitClosing = true;
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // DHCP mode skips the network range check. Only a fixed address has to lie inside the
            // local network.
            if (_radioButtonDHCPSetManual.Checked || ValidateManualIPAddress()) {
                MessageData md = _moduleData[_currentMacAddress];
                // In DHCP mode the locked control still holds _currentIpAddress, so the module's
                // old address is sent along with the DHCP flag.
                md.IpAddress = _usrCtrlIpAddressSet.IpAddressAsByteArray;
                // The subnet mask always comes from the local adapter, never from the module or
                // the mask control.
                md.SubnetMask = _currentNIC.SubnetMask;
                md.DHCPMode = _radioButtonDHCPSetManual.Checked;
                byte[] macAddressByteArray;
                // A MAC string that does not parse counts as a failed write, and nothing is sent.
                if (NicByteHandler.IsMacAddressString(_currentMacAddress, out macAddressByteArray) && UdpConfig.WriteDataToModule(macAddressByteArray, _currentNIC, md)) {
                    // Both outcomes block the UI thread for 5 seconds before the message, with the
                    // wait cursor showing. A failed write still lets the dialog close; only
                    // invalid input keeps it open.
                    Thread.Sleep(5000);
                    MsgBox.Show("Operation succeeded!");
                } else {
                    Thread.Sleep(5000);
                    MsgBox.Show("Operation failed!");
                }
            } else {
                MsgBox.Show("Invalid data! Operation not performed!");
                _prohibitClosing = true;
            }
            // Setting DialogResult closes the modal form; FormClosing then sees _prohibitClosing
            // as false and lets it go.
            this.Cursor = Cursors.Default;
            if (!_prohibitClosing) {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Validate manual ip address
        /// </summary>
        private bool ValidateManualIPAddress() {
            int i = 0;
            bool bAddressError = false;
            byte maskByte;
            byte[] ipSubnetAsByte = _currentNIC.SubnetMask;
            // The mask's length sets how many octets are checked; the address, min and max arrays
            // are read at the same index.
            for (; i < ipSubnetAsByte.Length; i++) {
                maskByte = ipSubnetAsByte[i];
                if (maskByte == 255) {
                    // A full mask byte belongs to the network part, so only one value is allowed.
                    if (_usrCtrlIpAddressSet.IpAddressAsByteArray[i] != _currentNIC.MinIPAddress[i]) {
                        bAddressError = true;
                        break;
                    }
                } else if (_usrCtrlIpAddressSet.IpAddressAsByteArray[i] < _currentNIC.MinIPAddress[i] || _usrCtrlIpAddressSet.IpAddressAsByteArray[i] > _currentNIC.MaxIPAddress[i]) {
                    bAddressError = true;
                    break;
                }
            }
            // Clears any earlier error, so a valid address removes a stale message.
            _errorProvider.SetError(_usrCtrlIpAddressSet, "");
            if (bAddressError) {
                // The message states the allowed range, so the user can see which addresses are
                // accepted.
                _errorProvider.SetError(_usrCtrlIpAddressSet, LangMan.TranslateText("IP is not within the current network! Lowest IP address: ", "Text") + _currentNIC.MinIPAddressString + ", " + LangMan.TranslateText("highest IP address: ", "Text") + _currentNIC.MaxIPAddressString);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fires when DHCP is checked and when it is unchecked, since choosing the static button
        /// also clears this one, so both modes pass through here.
        /// </summary>
        private void _radioButtonDHCPSetManual_CheckedChanged(object sender, EventArgs e) {
            SetManualConfigControls();
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void _buttonCancel_Click(object sender, EventArgs e) {
            // Lets Cancel close the dialog even after a rejected OK left closing blocked.
            _prohibitClosing = false;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Works while any child control has focus, because KeyPreview is set to true in
        /// InitializeComponent.
        /// </summary>
        private void DlgConfigOne_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F1) {
                GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
            }
        }

        /// <summary>
        /// components owns the ErrorProvider, so disposing it releases the provider too.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places all controls. The DHCP radio button starts checked until
        /// SetManualControls applies the module's own mode. This method wires only the DHCP
        /// button's CheckedChanged, the OK and Cancel clicks, and Load, FormClosing and KeyDown.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._groupBoxSettings = new System.Windows.Forms.GroupBox();
            this._labelInfo = new System.Windows.Forms.Label();
            this._usrCtrlSubnetMask = new MELDEVO.Controls.IpAddress.UsrCtrlIpAddress();
            this._usrCtrlIpAddressSet = new MELDEVO.Controls.IpAddress.UsrCtrlIpAddress();
            this._radioButtonStaticIpManual = new System.Windows.Forms.RadioButton();
            this._radioButtonDHCPSetManual = new System.Windows.Forms.RadioButton();
            this._labelIPAddressSetCaption = new System.Windows.Forms.Label();
            this._labelSubnetManualCaption = new System.Windows.Forms.Label();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._groupBoxInfo = new System.Windows.Forms.GroupBox();
            this._labelDeviceName = new System.Windows.Forms.Label();
            this._labelDeviceNameCaption = new System.Windows.Forms.Label();
            this._labelMacAddress = new System.Windows.Forms.Label();
            this._labelDHCPMode = new System.Windows.Forms.Label();
            this._labelMacAddressCaption = new System.Windows.Forms.Label();
            this._labelDHCPModeCaption = new System.Windows.Forms.Label();
            this._labelSubnetMask = new System.Windows.Forms.Label();
            this._labelSerialNumber = new System.Windows.Forms.Label();
            this._labelSerialNumberCaption = new System.Windows.Forms.Label();
            this._labelSubnetMaskCaption = new System.Windows.Forms.Label();
            this._labelHardware = new System.Windows.Forms.Label();
            this._labelIpAddressCaption = new System.Windows.Forms.Label();
            this._labelHardwareCaption = new System.Windows.Forms.Label();
            this._labelIpAddress = new System.Windows.Forms.Label();
            this._labelFirmware = new System.Windows.Forms.Label();
            this._labelFirmwareCaption = new System.Windows.Forms.Label();
            this._labelDeviceType = new System.Windows.Forms.Label();
            this._labelDeviceTypeCaption = new System.Windows.Forms.Label();
            this._buttonOk = new System.Windows.Forms.Button();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._labelIpAddressOwnCaption = new System.Windows.Forms.Label();
            this._labelSubnetMaskOwnCaption = new System.Windows.Forms.Label();
            this._labelSubnetMaskOwn = new System.Windows.Forms.Label();
            this._labelIpAddressOwn = new System.Windows.Forms.Label();
            this._groupBoxOwnComputer = new System.Windows.Forms.GroupBox();
            this._groupBoxSettings.SuspendLayout();
            this._groupBoxInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._groupBoxOwnComputer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBoxSettings
            // 
            this._groupBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxSettings.Controls.Add(this._groupBoxOwnComputer);
            this._groupBoxSettings.Controls.Add(this._labelInfo);
            this._groupBoxSettings.Controls.Add(this._usrCtrlSubnetMask);
            this._groupBoxSettings.Controls.Add(this._usrCtrlIpAddressSet);
            this._groupBoxSettings.Controls.Add(this._radioButtonStaticIpManual);
            this._groupBoxSettings.Controls.Add(this._radioButtonDHCPSetManual);
            this._groupBoxSettings.Controls.Add(this._labelIPAddressSetCaption);
            this._groupBoxSettings.Controls.Add(this._labelSubnetManualCaption);
            this._groupBoxSettings.Location = new System.Drawing.Point(311, 12);
            this._groupBoxSettings.Name = "_groupBoxSettings";
            this._groupBoxSettings.Size = new System.Drawing.Size(233, 241);
            this._groupBoxSettings.TabIndex = 6;
            this._groupBoxSettings.TabStop = false;
            this._groupBoxSettings.Text = "Einstellungen";
            // 
            // _labelInfo
            // 
            this._labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelInfo.Location = new System.Drawing.Point(11, 126);
            this._labelInfo.Name = "_labelInfo";
            this._labelInfo.Size = new System.Drawing.Size(216, 112);
            this._labelInfo.TabIndex = 10;
            this._labelInfo.Text = "Stellen Sie sicher, dass kein weiteres Gerät im Netz diese IP Adresse besitzt.";
            // 
            // _usrCtrlSubnetMask
            // 
            this._usrCtrlSubnetMask.CancelClosing = false;
            this._usrCtrlSubnetMask.IpAddress = "0.0.0.0";
            this._usrCtrlSubnetMask.IpAddressAsByteArray = new byte[] {
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0))};
            this._usrCtrlSubnetMask.Location = new System.Drawing.Point(87, 94);
            this._usrCtrlSubnetMask.Name = "_usrCtrlSubnetMask";
            this._usrCtrlSubnetMask.Size = new System.Drawing.Size(115, 20);
            this._usrCtrlSubnetMask.TabIndex = 9;
            // 
            // _usrCtrlIpAddressSet
            // 
            this._usrCtrlIpAddressSet.CancelClosing = false;
            this._usrCtrlIpAddressSet.IpAddress = "0.0.0.0";
            this._usrCtrlIpAddressSet.IpAddressAsByteArray = new byte[] {
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0))};
            this._usrCtrlIpAddressSet.Location = new System.Drawing.Point(87, 68);
            this._usrCtrlIpAddressSet.Name = "_usrCtrlIpAddressSet";
            this._usrCtrlIpAddressSet.Size = new System.Drawing.Size(115, 20);
            this._usrCtrlIpAddressSet.TabIndex = 8;
            // 
            // _radioButtonStaticIpManual
            // 
            this._radioButtonStaticIpManual.AutoSize = true;
            this._radioButtonStaticIpManual.Location = new System.Drawing.Point(8, 44);
            this._radioButtonStaticIpManual.Name = "_radioButtonStaticIpManual";
            this._radioButtonStaticIpManual.Size = new System.Drawing.Size(129, 17);
            this._radioButtonStaticIpManual.TabIndex = 7;
            this._radioButtonStaticIpManual.Text = "Statische IP Addresse";
            this._radioButtonStaticIpManual.UseVisualStyleBackColor = true;
            // 
            // _radioButtonDHCPSetManual
            // 
            this._radioButtonDHCPSetManual.AutoSize = true;
            this._radioButtonDHCPSetManual.Checked = true;
            this._radioButtonDHCPSetManual.Location = new System.Drawing.Point(9, 21);
            this._radioButtonDHCPSetManual.Name = "_radioButtonDHCPSetManual";
            this._radioButtonDHCPSetManual.Size = new System.Drawing.Size(84, 17);
            this._radioButtonDHCPSetManual.TabIndex = 6;
            this._radioButtonDHCPSetManual.TabStop = true;
            this._radioButtonDHCPSetManual.Text = "DHCP mode";
            this._radioButtonDHCPSetManual.UseVisualStyleBackColor = true;
            this._radioButtonDHCPSetManual.CheckedChanged += new System.EventHandler(this._radioButtonDHCPSetManual_CheckedChanged);
            // 
            // _labelIPAddressSetCaption
            // 
            this._labelIPAddressSetCaption.AutoSize = true;
            this._labelIPAddressSetCaption.Location = new System.Drawing.Point(8, 71);
            this._labelIPAddressSetCaption.Name = "_labelIPAddressSetCaption";
            this._labelIPAddressSetCaption.Size = new System.Drawing.Size(60, 13);
            this._labelIPAddressSetCaption.TabIndex = 0;
            this._labelIPAddressSetCaption.Text = "IP address:";
            // 
            // _labelSubnetManualCaption
            // 
            this._labelSubnetManualCaption.AutoSize = true;
            this._labelSubnetManualCaption.Location = new System.Drawing.Point(8, 97);
            this._labelSubnetManualCaption.Name = "_labelSubnetManualCaption";
            this._labelSubnetManualCaption.Size = new System.Drawing.Size(72, 13);
            this._labelSubnetManualCaption.TabIndex = 0;
            this._labelSubnetManualCaption.Text = "Subnet mask:";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(469, 259);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 10;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _groupBoxInfo
            // 
            this._groupBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxInfo.Controls.Add(this._labelDeviceName);
            this._groupBoxInfo.Controls.Add(this._labelDeviceNameCaption);
            this._groupBoxInfo.Controls.Add(this._labelMacAddress);
            this._groupBoxInfo.Controls.Add(this._labelDHCPMode);
            this._groupBoxInfo.Controls.Add(this._labelMacAddressCaption);
            this._groupBoxInfo.Controls.Add(this._labelDHCPModeCaption);
            this._groupBoxInfo.Controls.Add(this._labelSubnetMask);
            this._groupBoxInfo.Controls.Add(this._labelSerialNumber);
            this._groupBoxInfo.Controls.Add(this._labelSerialNumberCaption);
            this._groupBoxInfo.Controls.Add(this._labelSubnetMaskCaption);
            this._groupBoxInfo.Controls.Add(this._labelHardware);
            this._groupBoxInfo.Controls.Add(this._labelIpAddressCaption);
            this._groupBoxInfo.Controls.Add(this._labelHardwareCaption);
            this._groupBoxInfo.Controls.Add(this._labelIpAddress);
            this._groupBoxInfo.Controls.Add(this._labelFirmware);
            this._groupBoxInfo.Controls.Add(this._labelFirmwareCaption);
            this._groupBoxInfo.Controls.Add(this._labelDeviceType);
            this._groupBoxInfo.Controls.Add(this._labelDeviceTypeCaption);
            this._groupBoxInfo.Location = new System.Drawing.Point(12, 12);
            this._groupBoxInfo.Name = "_groupBoxInfo";
            this._groupBoxInfo.Size = new System.Drawing.Size(287, 241);
            this._groupBoxInfo.TabIndex = 0;
            this._groupBoxInfo.TabStop = false;
            this._groupBoxInfo.Text = "Info";
            // 
            // _labelDeviceName
            // 
            this._labelDeviceName.AutoSize = true;
            this._labelDeviceName.Location = new System.Drawing.Point(105, 73);
            this._labelDeviceName.Name = "_labelDeviceName";
            this._labelDeviceName.Size = new System.Drawing.Size(50, 13);
            this._labelDeviceName.TabIndex = 0;
            this._labelDeviceName.Text = "<NONE>";
            // 
            // _labelDeviceNameCaption
            // 
            this._labelDeviceNameCaption.AutoSize = true;
            this._labelDeviceNameCaption.Location = new System.Drawing.Point(8, 73);
            this._labelDeviceNameCaption.Name = "_labelDeviceNameCaption";
            this._labelDeviceNameCaption.Size = new System.Drawing.Size(73, 13);
            this._labelDeviceNameCaption.TabIndex = 0;
            this._labelDeviceNameCaption.Text = "Device name:";
            // 
            // _labelMacAddress
            // 
            this._labelMacAddress.AutoSize = true;
            this._labelMacAddress.Location = new System.Drawing.Point(105, 157);
            this._labelMacAddress.Name = "_labelMacAddress";
            this._labelMacAddress.Size = new System.Drawing.Size(50, 13);
            this._labelMacAddress.TabIndex = 0;
            this._labelMacAddress.Text = "<NONE>";
            // 
            // _labelDHCPMode
            // 
            this._labelDHCPMode.AutoSize = true;
            this._labelDHCPMode.Location = new System.Drawing.Point(105, 23);
            this._labelDHCPMode.Name = "_labelDHCPMode";
            this._labelDHCPMode.Size = new System.Drawing.Size(50, 13);
            this._labelDHCPMode.TabIndex = 0;
            this._labelDHCPMode.Text = "<NONE>";
            // 
            // _labelMacAddressCaption
            // 
            this._labelMacAddressCaption.AutoSize = true;
            this._labelMacAddressCaption.Location = new System.Drawing.Point(8, 157);
            this._labelMacAddressCaption.Name = "_labelMacAddressCaption";
            this._labelMacAddressCaption.Size = new System.Drawing.Size(73, 13);
            this._labelMacAddressCaption.TabIndex = 0;
            this._labelMacAddressCaption.Text = "MAC address:";
            // 
            // _labelDHCPModeCaption
            // 
            this._labelDHCPModeCaption.AutoSize = true;
            this._labelDHCPModeCaption.Location = new System.Drawing.Point(8, 23);
            this._labelDHCPModeCaption.Name = "_labelDHCPModeCaption";
            this._labelDHCPModeCaption.Size = new System.Drawing.Size(69, 13);
            this._labelDHCPModeCaption.TabIndex = 0;
            this._labelDHCPModeCaption.Text = "DHCP mode:";
            // 
            // _labelSubnetMask
            // 
            this._labelSubnetMask.AutoSize = true;
            this._labelSubnetMask.Location = new System.Drawing.Point(105, 199);
            this._labelSubnetMask.Name = "_labelSubnetMask";
            this._labelSubnetMask.Size = new System.Drawing.Size(50, 13);
            this._labelSubnetMask.TabIndex = 0;
            this._labelSubnetMask.Text = "<NONE>";
            // 
            // _labelSerialNumber
            // 
            this._labelSerialNumber.AutoSize = true;
            this._labelSerialNumber.Location = new System.Drawing.Point(105, 136);
            this._labelSerialNumber.Name = "_labelSerialNumber";
            this._labelSerialNumber.Size = new System.Drawing.Size(50, 13);
            this._labelSerialNumber.TabIndex = 0;
            this._labelSerialNumber.Text = "<NONE>";
            // 
            // _labelSerialNumberCaption
            // 
            this._labelSerialNumberCaption.AutoSize = true;
            this._labelSerialNumberCaption.Location = new System.Drawing.Point(8, 136);
            this._labelSerialNumberCaption.Name = "_labelSerialNumberCaption";
            this._labelSerialNumberCaption.Size = new System.Drawing.Size(74, 13);
            this._labelSerialNumberCaption.TabIndex = 0;
            this._labelSerialNumberCaption.Text = "Serial number:";
            // 
            // _labelSubnetMaskCaption
            // 
            this._labelSubnetMaskCaption.AutoSize = true;
            this._labelSubnetMaskCaption.Location = new System.Drawing.Point(10, 199);
            this._labelSubnetMaskCaption.Name = "_labelSubnetMaskCaption";
            this._labelSubnetMaskCaption.Size = new System.Drawing.Size(72, 13);
            this._labelSubnetMaskCaption.TabIndex = 0;
            this._labelSubnetMaskCaption.Text = "Subnet mask:";
            // 
            // _labelHardware
            // 
            this._labelHardware.AutoSize = true;
            this._labelHardware.Location = new System.Drawing.Point(105, 115);
            this._labelHardware.Name = "_labelHardware";
            this._labelHardware.Size = new System.Drawing.Size(50, 13);
            this._labelHardware.TabIndex = 0;
            this._labelHardware.Text = "<NONE>";
            // 
            // _labelIpAddressCaption
            // 
            this._labelIpAddressCaption.AutoSize = true;
            this._labelIpAddressCaption.Location = new System.Drawing.Point(10, 178);
            this._labelIpAddressCaption.Name = "_labelIpAddressCaption";
            this._labelIpAddressCaption.Size = new System.Drawing.Size(60, 13);
            this._labelIpAddressCaption.TabIndex = 0;
            this._labelIpAddressCaption.Text = "IP address:";
            // 
            // _labelHardwareCaption
            // 
            this._labelHardwareCaption.AutoSize = true;
            this._labelHardwareCaption.Location = new System.Drawing.Point(8, 115);
            this._labelHardwareCaption.Name = "_labelHardwareCaption";
            this._labelHardwareCaption.Size = new System.Drawing.Size(56, 13);
            this._labelHardwareCaption.TabIndex = 0;
            this._labelHardwareCaption.Text = "Hardware:";
            // 
            // _labelIpAddress
            // 
            this._labelIpAddress.AutoSize = true;
            this._labelIpAddress.Location = new System.Drawing.Point(105, 178);
            this._labelIpAddress.Name = "_labelIpAddress";
            this._labelIpAddress.Size = new System.Drawing.Size(50, 13);
            this._labelIpAddress.TabIndex = 0;
            this._labelIpAddress.Text = "<NONE>";
            // 
            // _labelFirmware
            // 
            this._labelFirmware.AutoSize = true;
            this._labelFirmware.Location = new System.Drawing.Point(105, 94);
            this._labelFirmware.Name = "_labelFirmware";
            this._labelFirmware.Size = new System.Drawing.Size(50, 13);
            this._labelFirmware.TabIndex = 0;
            this._labelFirmware.Text = "<NONE>";
            // 
            // _labelFirmwareCaption
            // 
            this._labelFirmwareCaption.AutoSize = true;
            this._labelFirmwareCaption.Location = new System.Drawing.Point(8, 94);
            this._labelFirmwareCaption.Name = "_labelFirmwareCaption";
            this._labelFirmwareCaption.Size = new System.Drawing.Size(52, 13);
            this._labelFirmwareCaption.TabIndex = 0;
            this._labelFirmwareCaption.Text = "Firmware:";
            // 
            // _labelDeviceType
            // 
            this._labelDeviceType.AutoSize = true;
            this._labelDeviceType.Location = new System.Drawing.Point(105, 52);
            this._labelDeviceType.Name = "_labelDeviceType";
            this._labelDeviceType.Size = new System.Drawing.Size(50, 13);
            this._labelDeviceType.TabIndex = 0;
            this._labelDeviceType.Text = "<NONE>";
            // 
            // _labelDeviceTypeCaption
            // 
            this._labelDeviceTypeCaption.AutoSize = true;
            this._labelDeviceTypeCaption.Location = new System.Drawing.Point(8, 52);
            this._labelDeviceTypeCaption.Name = "_labelDeviceTypeCaption";
            this._labelDeviceTypeCaption.Size = new System.Drawing.Size(67, 13);
            this._labelDeviceTypeCaption.TabIndex = 0;
            this._labelDeviceTypeCaption.Text = "Device type:";
            // 
            // _buttonOk
            // 
            this._buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOk.Location = new System.Drawing.Point(388, 259);
            this._buttonOk.Name = "_buttonOk";
            this._buttonOk.Size = new System.Drawing.Size(75, 23);
            this._buttonOk.TabIndex = 11;
            this._buttonOk.Text = "Ok";
            this._buttonOk.UseVisualStyleBackColor = true;
            this._buttonOk.Click += new System.EventHandler(this._buttonOk_Click);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _labelIpAddressOwnCaption
            // 
            this._labelIpAddressOwnCaption.AutoSize = true;
            this._labelIpAddressOwnCaption.Location = new System.Drawing.Point(6, 21);
            this._labelIpAddressOwnCaption.Name = "_labelIpAddressOwnCaption";
            this._labelIpAddressOwnCaption.Size = new System.Drawing.Size(60, 13);
            this._labelIpAddressOwnCaption.TabIndex = 11;
            this._labelIpAddressOwnCaption.Text = "IP address:";
            // 
            // _labelSubnetMaskOwnCaption
            // 
            this._labelSubnetMaskOwnCaption.AutoSize = true;
            this._labelSubnetMaskOwnCaption.Location = new System.Drawing.Point(6, 42);
            this._labelSubnetMaskOwnCaption.Name = "_labelSubnetMaskOwnCaption";
            this._labelSubnetMaskOwnCaption.Size = new System.Drawing.Size(72, 13);
            this._labelSubnetMaskOwnCaption.TabIndex = 12;
            this._labelSubnetMaskOwnCaption.Text = "Subnet mask:";
            // 
            // _labelSubnetMaskOwn
            // 
            this._labelSubnetMaskOwn.AutoSize = true;
            this._labelSubnetMaskOwn.Location = new System.Drawing.Point(100, 42);
            this._labelSubnetMaskOwn.Name = "_labelSubnetMaskOwn";
            this._labelSubnetMaskOwn.Size = new System.Drawing.Size(50, 13);
            this._labelSubnetMaskOwn.TabIndex = 2;
            this._labelSubnetMaskOwn.Text = "<NONE>";
            // 
            // _labelIpAddressOwn
            // 
            this._labelIpAddressOwn.AutoSize = true;
            this._labelIpAddressOwn.Location = new System.Drawing.Point(100, 21);
            this._labelIpAddressOwn.Name = "_labelIpAddressOwn";
            this._labelIpAddressOwn.Size = new System.Drawing.Size(50, 13);
            this._labelIpAddressOwn.TabIndex = 1;
            this._labelIpAddressOwn.Text = "<NONE>";
            // 
            // _groupBoxOwnComputer
            // 
            this._groupBoxOwnComputer.Controls.Add(this._labelSubnetMaskOwn);
            this._groupBoxOwnComputer.Controls.Add(this._labelIpAddressOwnCaption);
            this._groupBoxOwnComputer.Controls.Add(this._labelSubnetMaskOwnCaption);
            this._groupBoxOwnComputer.Controls.Add(this._labelIpAddressOwn);
            this._groupBoxOwnComputer.Location = new System.Drawing.Point(14, 157);
            this._groupBoxOwnComputer.Name = "_groupBoxOwnComputer";
            this._groupBoxOwnComputer.Size = new System.Drawing.Size(200, 66);
            this._groupBoxOwnComputer.TabIndex = 11;
            this._groupBoxOwnComputer.TabStop = false;
            this._groupBoxOwnComputer.Text = "Own computer settings";
            // 
            // DlgConfigOne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 294);
            this.Controls.Add(this._buttonOk);
            this.Controls.Add(this._groupBoxSettings);
            this.Controls.Add(this._groupBoxInfo);
            this.Controls.Add(this._buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgConfigOne";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure one module";
            this.Load += new System.EventHandler(this.DlgConfigOne_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgConfigOne_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgConfigOne_KeyDown);
            this._groupBoxSettings.ResumeLayout(false);
            this._groupBoxSettings.PerformLayout();
            this._groupBoxInfo.ResumeLayout(false);
            this._groupBoxInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._groupBoxOwnComputer.ResumeLayout(false);
            this._groupBoxOwnComputer.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
