/*
 * A dialog where the user picks the start and end of an address range for the scanned modules. The
 * constructor fills the start and end fields from the NIC info after widening its range.
 * UpdateConfigInformation runs on load and whenever either field loses focus; it calls
 * ValidateAddressSpace, which records problems as ErrorProvider errors on the fields and on the
 * count label. The OK handler reads those errors back to choose focus or a message, and only on
 * success writes the range into the NIC info. _prohibitClosing links OK, Cancel and FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELDEVO.Controls.IpAddress;
using MELDEVO.Language;
using MELDEVO.Network;
using MELDEVO.Network.UDP.ServiceMessages;

namespace MELDEVO.Dialogs
{
	/// <summary>
	/// Dialog for choosing the start and end address of the range for the scanned modules.
	/// </summary>
	public class DlgAddressRange : Form
	{
		/// <summary>
		/// Only the module dictionary's Count is used, as the number of addresses the range must
		/// provide.
		/// </summary>
		public DlgAddressRange(NicInfo p_currentNIC, Dictionary<string, MessageData> p_moduleData)
		{
			InitializeComponent();

			// The subnet mask is shown but cannot be edited.
			_usrCtrlSubnetMask.ControlEnabled = false;

			this._currentNIC = p_currentNIC;

			_labelIpAddressOwn.Text = _currentNIC.IpAddressString;
			_labelSubnetMaskOwn.Text = _currentNIC.SubnetMaskString;

			// Called before the start and end addresses are read below, which fill the two input
			// fields.
			_currentNIC.ExpandStartAndEndAddressRange();

			_usrCtrlIpAddressStart.IpAddressAsByteArray = _currentNIC.StartIPAddress;
			_usrCtrlIpAddressEnd.IpAddressAsByteArray = _currentNIC.EndIPAddress;
			_usrCtrlSubnetMask.IpAddressAsByteArray = _currentNIC.SubnetMask;

			// This first value is recomputed from the two fields by UpdateConfigInformation in the
			// Load handler.
			_labelNumberIPs.Text = _currentNIC.NumberIPs.ToString();
			_moduleData = p_moduleData;
		}

		private Dictionary<string, MessageData> _failedModules;
		/// <summary>
		/// While true, FormClosing cancels any close whose reason is not UserClosing.
		/// </summary>
		private bool _prohibitClosing;
		private NicInfo _currentNIC;
		private Dictionary<string, MessageData> _moduleData;

		private IContainer components;
		private Button _buttonOk;
		private Label _labelInfoText;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private UsrCtrlIpAddress _usrCtrlSubnetMask;
		private UsrCtrlIpAddress _usrCtrlIpAddressEnd;
		private UsrCtrlIpAddress _usrCtrlIpAddressStart;
		private Label _labelStartIp;
		private Label _labelSubnetAuto;
		private Label _labelNumberIPs;
		private Label _labelNumberModulesCaption;
		private Label _labelEndIp;
		private Label _labelNumberModules;
		private Label _labelNumberIPsCaption;
		private Button _buttonCancel;
		private ErrorProvider _errorProvider;
		private GroupBox _groupBoxOwnComputer;
		private Label _labelSubnetMaskOwn;
		private Label _labelIpAddressOwnCaption;
		private Label _labelSubnetMaskOwnCaption;
		private Label _labelIpAddressOwn;


		#region FormEvents

		private void _buttonOk_Click(object sender, EventArgs e)
		{
			// Only the last step closes the form with OK, so the flag is set first and each early
			// return keeps the dialog open; the last step clears it.
			_prohibitClosing = true;

			// If either field fails its own validation, the method returns before any range check
			// and the flag stays set.
			if (!_usrCtrlIpAddressStart.ValidateControl() || !_usrCtrlIpAddressEnd.ValidateControl())
				return;

			if (!UpdateConfigInformation())
			{
				// If both fields carry an error, the start field gets focus first. A shortfall of
				// addresses sets neither field's error and goes on to its message below.
				if (String.IsNullOrEmpty(_errorProvider.GetError(_usrCtrlIpAddressStart)) == false)
				{
					_usrCtrlIpAddressStart.Focus();
					return;
				}
				if (String.IsNullOrEmpty(_errorProvider.GetError(_usrCtrlIpAddressEnd)) == false)
				{
					_usrCtrlIpAddressEnd.Focus();
					return;
				}
				// Reached when the check failed but no field error is recorded, for example a
				// range of zero addresses. The dialog then stays open with no message.
				if (String.IsNullOrEmpty(_errorProvider.GetError(_labelNumberIPs)))
					return;
			}
			// A successful UpdateConfigInformation has cleared this error, so only a shortfall
			// recorded on the failure path gets here.
			if (String.IsNullOrEmpty(_errorProvider.GetError(_labelNumberIPs)) == false)
			{
				MsgBox.Show("Not enough IP addresses to reconfigure all modules!");
				return;
			}
			// With no modules the shortfall check passes for any non-empty range, so the empty
			// case is caught here instead.
			if (_moduleData.Count == 0)
			{
				MsgBox.Show("Please perform a scan first!");
				return;
			}

			_failedModules = new Dictionary<string, MessageData>();
			int numberModules;
			// The count is read back from the label filled in UpdateConfigInformation.
			if (!Int32.TryParse(_labelNumberModules.Text, out numberModules))
			{
				MsgBox.Show("Number of modules could not be determined!");
				return;
			}

			// The range goes back as the controls' text form, not the byte arrays used for
			// validation.
			this._currentNIC.StartIPAddressString = this._usrCtrlIpAddressStart.IpAddress;
			this._currentNIC.EndIPAddressString = this._usrCtrlIpAddressEnd.IpAddress;
			this._prohibitClosing = false;
			this.DialogResult = DialogResult.OK;
		}

		private void DlgAddressRange_Load(object sender, EventArgs e)
		{
			LangMan.Attach(this);
			LangMan.TranslateForm(this);
			// Runs after translation, so any error texts set during this first check come out
			// translated.
			UpdateConfigInformation();
		}


		private void DlgAddressRange_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The flag blocks a close after a failed OK, but not the user's own close (title bar,
			// Alt+F4).
			if (this._prohibitClosing && e.CloseReason != CloseReason.UserClosing)
			{
				e.Cancel = true;
				return;
			}
			// A cancelled close returns early, so the form stays attached to the language manager.
			LangMan.Detach(this);
		}

		/// <summary>
		/// NicInfo counts the addresses between the two byte arrays and sets one flag for each end
		/// that falls outside its limits. Each flag maps to an error on its own field, with the
		/// lowest or highest allowed address appended.
		/// </summary>
		private bool ValidateAddressSpace(out int numberIps)
		{
			bool lowerAddressLowerSubnetMask;
			bool higherAddressHigherSubnetMask;

			numberIps = this._currentNIC.GetNumberIpsInAddressSpace(this._usrCtrlIpAddressStart.IpAddressAsByteArray, this._usrCtrlIpAddressEnd.IpAddressAsByteArray,
				out lowerAddressLowerSubnetMask, out higherAddressHigherSubnetMask);

			_errorProvider.SetError(this._usrCtrlIpAddressStart, String.Empty);
			_errorProvider.SetError(this._usrCtrlIpAddressEnd, String.Empty);

			if (lowerAddressLowerSubnetMask)
			{
				_errorProvider.SetError(this._usrCtrlIpAddressStart, LangMan.TranslateText("IP is not within the current network or higher than the end IP! Lowest IP address: ", "Text") + _currentNIC.MinIPAddressString);
			}
			if (higherAddressHigherSubnetMask)
			{
				_errorProvider.SetError(this._usrCtrlIpAddressEnd, LangMan.TranslateText("IP is not within the current network or lower than the start IP! Highest IP address: ", "Text") + _currentNIC.MaxIPAddressString);
			}

			// Both field errors are reset, then set on their own, so both can show at once. The
			// range counts as valid only when it holds at least one address.
			return numberIps > 0;
		}

		private void _buttonCancel_Click(object sender, EventArgs e)
		{
			// Clears the flag a failed OK left set, so Cancel still closes the dialog.
			_prohibitClosing = false;
			DialogResult = DialogResult.Cancel;
		}

		#endregion


		#region UIAnbindung

		/// <summary>
		/// Returns true only for a valid range holding at least as many addresses as there are
		/// modules. Example: a range of 10 with 3 modules sets the label to "10" and returns true.
		/// An empty range sets it to "0" and returns false.
		/// </summary>
		private bool UpdateConfigInformation()
		{
			_labelNumberModules.Text = _moduleData.Count.ToString();

			int numberIps;
			if (ValidateAddressSpace(out numberIps))
			{
				// The count label is only refreshed when neither address field has an error.
				if (String.IsNullOrEmpty(_errorProvider.GetError(_usrCtrlIpAddressEnd)) && String.IsNullOrEmpty(_errorProvider.GetError(_usrCtrlIpAddressStart)) )
					_labelNumberIPs.Text = numberIps.ToString();
				// Clears any shortfall left from an earlier check before testing again.
				_errorProvider.SetError(_labelNumberIPs, String.Empty);
				// Each module needs its own address, e.g. 5 modules with a 4-address range fails.
				if (numberIps < _moduleData.Count)
				{
					_errorProvider.SetError(_labelNumberIPs,
						LangMan.TranslateText(
							"There are not enough IP addresses available for all modules!", "Text"));
					return false;
				}
				return true;
			}
			// The label's own error is not touched on this path.
			_labelNumberIPs.Text = "0";
			return false;
		}

		/// <summary>
		/// Any exception from the recompute is discarded, so leaving the field never raises. Labels
		/// and errors keep whatever state they had reached.
		/// </summary>
		void _usrCtrlIpAddressStart_Leave(object sender, EventArgs e)
		{
			try
			{
				UpdateConfigInformation();
			}
			catch { }
		}

		void _usrCtrlIpAddressEnd_Leave(object sender, EventArgs e)
		{
			try
			{
				UpdateConfigInformation();
			}
			catch { }
		}
		#endregion

		private void DlgAddressRange_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set on the form, so F1 reaches this handler whichever control has
			// focus.
			if (e.KeyCode == Keys.F1)
			{
				GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
			}
		}

		/// <summary>
		/// The components container owns the ErrorProvider created in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the handlers: Click for both buttons, Leave for the start
		/// and end fields, and Load, FormClosing and KeyDown for the form. The subnet field gets no
		/// Leave handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgAddressRange));
			this._buttonOk = new Button();
			this._labelInfoText = new Label();
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this._groupBoxOwnComputer = new GroupBox();
			this._labelSubnetMaskOwn = new Label();
			this._labelIpAddressOwnCaption = new Label();
			this._labelSubnetMaskOwnCaption = new Label();
			this._labelIpAddressOwn = new Label();
			this._usrCtrlSubnetMask = new UsrCtrlIpAddress();
			this._usrCtrlIpAddressEnd = new UsrCtrlIpAddress();
			this._usrCtrlIpAddressStart = new UsrCtrlIpAddress();
			this._labelStartIp = new Label();
			this._labelSubnetAuto = new Label();
			this._labelNumberIPs = new Label();
			this._labelNumberModulesCaption = new Label();
			this._labelEndIp = new Label();
			this._labelNumberModules = new Label();
			this._labelNumberIPsCaption = new Label();
			this._buttonCancel = new Button();
			this._errorProvider = new ErrorProvider(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this._groupBoxOwnComputer.SuspendLayout();
			((ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _buttonOk
			// 
			this._buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._buttonOk.Location = new Point(446, 310);
			this._buttonOk.Name = "_buttonOk";
			this._buttonOk.Size = new Size(75, 23);
			this._buttonOk.TabIndex = 1;
			this._buttonOk.Text = "Ok";
			this._buttonOk.UseVisualStyleBackColor = true;
			this._buttonOk.Click += new EventHandler(this._buttonOk_Click);
			// 
			// _labelInfoText
			// 
			this._labelInfoText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._labelInfoText.Location = new Point(6, 22);
			this._labelInfoText.Name = "_labelInfoText";
			this._labelInfoText.Size = new Size(254, 262);
			this._labelInfoText.TabIndex = 2;
			this._labelInfoText.Text = resources.GetString("_labelInfoText.Text");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._labelInfoText);
			this.groupBox1.Location = new Point(336, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(266, 287);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Info";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._groupBoxOwnComputer);
			this.groupBox2.Controls.Add(this._usrCtrlSubnetMask);
			this.groupBox2.Controls.Add(this._usrCtrlIpAddressEnd);
			this.groupBox2.Controls.Add(this._usrCtrlIpAddressStart);
			this.groupBox2.Controls.Add(this._labelStartIp);
			this.groupBox2.Controls.Add(this._labelSubnetAuto);
			this.groupBox2.Controls.Add(this._labelNumberIPs);
			this.groupBox2.Controls.Add(this._labelNumberModulesCaption);
			this.groupBox2.Controls.Add(this._labelEndIp);
			this.groupBox2.Controls.Add(this._labelNumberModules);
			this.groupBox2.Controls.Add(this._labelNumberIPsCaption);
			this.groupBox2.Location = new Point(12, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(318, 287);
			this.groupBox2.TabIndex = 14;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Address range";
			// 
			// _groupBoxOwnComputer
			// 
			this._groupBoxOwnComputer.Controls.Add(this._labelSubnetMaskOwn);
			this._groupBoxOwnComputer.Controls.Add(this._labelIpAddressOwnCaption);
			this._groupBoxOwnComputer.Controls.Add(this._labelSubnetMaskOwnCaption);
			this._groupBoxOwnComputer.Controls.Add(this._labelIpAddressOwn);
			this._groupBoxOwnComputer.Location = new Point(6, 175);
			this._groupBoxOwnComputer.Name = "_groupBoxOwnComputer";
			this._groupBoxOwnComputer.Size = new Size(306, 66);
			this._groupBoxOwnComputer.TabIndex = 15;
			this._groupBoxOwnComputer.TabStop = false;
			this._groupBoxOwnComputer.Text = "Own computer settings";
			// 
			// _labelSubnetMaskOwn
			// 
			this._labelSubnetMaskOwn.AutoSize = true;
			this._labelSubnetMaskOwn.Location = new Point(173, 42);
			this._labelSubnetMaskOwn.Name = "_labelSubnetMaskOwn";
			this._labelSubnetMaskOwn.Size = new Size(50, 13);
			this._labelSubnetMaskOwn.TabIndex = 2;
			this._labelSubnetMaskOwn.Text = "<NONE>";
			// 
			// _labelIpAddressOwnCaption
			// 
			this._labelIpAddressOwnCaption.AutoSize = true;
			this._labelIpAddressOwnCaption.Location = new Point(6, 21);
			this._labelIpAddressOwnCaption.Name = "_labelIpAddressOwnCaption";
			this._labelIpAddressOwnCaption.Size = new Size(60, 13);
			this._labelIpAddressOwnCaption.TabIndex = 11;
			this._labelIpAddressOwnCaption.Text = "IP address:";
			// 
			// _labelSubnetMaskOwnCaption
			// 
			this._labelSubnetMaskOwnCaption.AutoSize = true;
			this._labelSubnetMaskOwnCaption.Location = new Point(6, 42);
			this._labelSubnetMaskOwnCaption.Name = "_labelSubnetMaskOwnCaption";
			this._labelSubnetMaskOwnCaption.Size = new Size(72, 13);
			this._labelSubnetMaskOwnCaption.TabIndex = 12;
			this._labelSubnetMaskOwnCaption.Text = "Subnet mask:";
			// 
			// _labelIpAddressOwn
			// 
			this._labelIpAddressOwn.AutoSize = true;
			this._labelIpAddressOwn.Location = new Point(173, 21);
			this._labelIpAddressOwn.Name = "_labelIpAddressOwn";
			this._labelIpAddressOwn.Size = new Size(50, 13);
			this._labelIpAddressOwn.TabIndex = 1;
			this._labelIpAddressOwn.Text = "<NONE>";
			// 
			// _usrCtrlSubnetMask
			// 
			this._usrCtrlSubnetMask.CancelClosing = false;
			this._usrCtrlSubnetMask.IpAddress = "0.0.0.0";
			this._usrCtrlSubnetMask.IpAddressAsByteArray = new byte[] { 0, 0, 0, 0 };
			this._usrCtrlSubnetMask.Location = new Point(176, 72);
			this._usrCtrlSubnetMask.Name = "_usrCtrlSubnetMask";
			this._usrCtrlSubnetMask.Size = new Size(115, 20);
			this._usrCtrlSubnetMask.TabIndex = 14;
			// 
			// _usrCtrlIpAddressEnd
			// 
			this._usrCtrlIpAddressEnd.CancelClosing = false;
			this._usrCtrlIpAddressEnd.IpAddress = "0.0.0.0";
			this._usrCtrlIpAddressEnd.IpAddressAsByteArray = new byte[] { 0, 0, 0, 0 };
			this._usrCtrlIpAddressEnd.Location = new Point(176, 46);
			this._usrCtrlIpAddressEnd.Name = "_usrCtrlIpAddressEnd";
			this._usrCtrlIpAddressEnd.Size = new Size(115, 20);
			this._usrCtrlIpAddressEnd.TabIndex = 13;
			this._usrCtrlIpAddressEnd.Leave += new EventHandler(this._usrCtrlIpAddressEnd_Leave);
			// 
			// _usrCtrlIpAddressStart
			// 
			this._usrCtrlIpAddressStart.CancelClosing = false;
			this._usrCtrlIpAddressStart.IpAddress = "0.0.0.0";
			this._usrCtrlIpAddressStart.IpAddressAsByteArray = new byte[] { 0, 0, 0, 0 };
			this._usrCtrlIpAddressStart.Location = new Point(176, 19);
			this._usrCtrlIpAddressStart.Name = "_usrCtrlIpAddressStart";
			this._usrCtrlIpAddressStart.Size = new Size(115, 20);
			this._usrCtrlIpAddressStart.TabIndex = 12;
			this._usrCtrlIpAddressStart.Leave += new EventHandler(this._usrCtrlIpAddressStart_Leave);
			// 
			// _labelStartIp
			// 
			this._labelStartIp.AutoSize = true;
			this._labelStartIp.Location = new Point(6, 22);
			this._labelStartIp.Name = "_labelStartIp";
			this._labelStartIp.Size = new Size(86, 13);
			this._labelStartIp.TabIndex = 0;
			this._labelStartIp.Text = "Start IP Adresse:";
			// 
			// _labelSubnetAuto
			// 
			this._labelSubnetAuto.AutoSize = true;
			this._labelSubnetAuto.Location = new Point(6, 74);
			this._labelSubnetAuto.Name = "_labelSubnetAuto";
			this._labelSubnetAuto.Size = new Size(72, 13);
			this._labelSubnetAuto.TabIndex = 0;
			this._labelSubnetAuto.Text = "Subnet mask:";
			// 
			// _labelNumberIPs
			// 
			this._labelNumberIPs.AutoSize = true;
			this._labelNumberIPs.Location = new Point(179, 145);
			this._labelNumberIPs.Name = "_labelNumberIPs";
			this._labelNumberIPs.Size = new Size(13, 13);
			this._labelNumberIPs.TabIndex = 11;
			this._labelNumberIPs.Text = "0";
			// 
			// _labelNumberModulesCaption
			// 
			this._labelNumberModulesCaption.AutoSize = true;
			this._labelNumberModulesCaption.Location = new Point(6, 119);
			this._labelNumberModulesCaption.Name = "_labelNumberModulesCaption";
			this._labelNumberModulesCaption.Size = new Size(109, 13);
			this._labelNumberModulesCaption.TabIndex = 11;
			this._labelNumberModulesCaption.Text = "Modules to configure:";
			// 
			// _labelEndIp
			// 
			this._labelEndIp.AutoSize = true;
			this._labelEndIp.Location = new Point(6, 48);
			this._labelEndIp.Name = "_labelEndIp";
			this._labelEndIp.Size = new Size(83, 13);
			this._labelEndIp.TabIndex = 0;
			this._labelEndIp.Text = "End IP Adresse:";
			// 
			// _labelNumberModules
			// 
			this._labelNumberModules.AutoSize = true;
			this._labelNumberModules.Location = new Point(179, 119);
			this._labelNumberModules.Name = "_labelNumberModules";
			this._labelNumberModules.Size = new Size(13, 13);
			this._labelNumberModules.TabIndex = 11;
			this._labelNumberModules.Text = "0";
			// 
			// _labelNumberIPsCaption
			// 
			this._labelNumberIPsCaption.AutoSize = true;
			this._labelNumberIPsCaption.Location = new Point(6, 145);
			this._labelNumberIPsCaption.Name = "_labelNumberIPsCaption";
			this._labelNumberIPsCaption.Size = new Size(164, 13);
			this._labelNumberIPsCaption.TabIndex = 11;
			this._labelNumberIPsCaption.Text = "Number of possible IP addresses:";
			// 
			// _buttonCancel
			// 
			this._buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._buttonCancel.DialogResult = DialogResult.Cancel;
			this._buttonCancel.Location = new Point(527, 310);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new Size(75, 23);
			this._buttonCancel.TabIndex = 15;
			this._buttonCancel.Text = "Cancel";
			this._buttonCancel.UseVisualStyleBackColor = true;
			this._buttonCancel.Click += new EventHandler(this._buttonCancel_Click);
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// DlgAddressRange
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(614, 345);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._buttonOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAddressRange";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Address range specification";
			this.Load += new EventHandler(this.DlgAddressRange_Load);
			this.FormClosing += new FormClosingEventHandler(this.DlgAddressRange_FormClosing);
			this.KeyDown += new KeyEventHandler(this.DlgAddressRange_KeyDown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this._groupBoxOwnComputer.ResumeLayout(false);
			this._groupBoxOwnComputer.PerformLayout();
			((ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
