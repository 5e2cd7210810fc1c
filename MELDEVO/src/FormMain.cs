/*
 * Runs the main window of the MELDEVO600 configuration tool. It builds two settings trees, one for
 * a connected device and one for a loaded configuration file, and connects over TcpIp to the
 * address picked in the combobox. It then routes every answer from the TcpIp queue into the tree,
 * the large value display, the status LEDs and an optional recording. Picking an address starts
 * ConnectToDeviceThreadProc on a background thread, which connects and calls ReadDevice to queue
 * one query per tree item followed by MsgEndQuery. When that marker comes back through
 * EventTcpIpMessagePerformed, GlobalInfo.Mode becomes Connected, and GlobalInfo_EventModeChanged
 * and ShowDlgItems reconfigure the controls. Idle ticks of the queue keep polling the device,
 * handlers raised on other threads marshal onto the UI thread before touching controls, and
 * display mode, digits, column widths and language persist through Storage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Diagnostics;
using System.Xml;

using MELDEVO.ThreadedQueue;
using MELDEVO.Dialogs;
using MELDEVO.ListItems;
using MELDEVO.Controls.Tree;
using MELDEVO.Persistence;
using MELDEVO.Language;
using MELDEVO.Network;
using NorraVo.Dialogs;

namespace MELDEVO
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// These delegates let the marshalling methods below call themselves again through Invoke
        /// or BeginInvoke, with the same arguments, once they run on the UI thread.
        /// </summary>
        delegate void VoidCallback();

        private delegate void DisplayValueCallback(string val);

        private delegate void GlobalInfo_EventModeChangedCallback(eMode oldMode, eMode newMode);

        private delegate void SetLedCallback(eLED led, bool on);

        private delegate void TcpIpMessageCallback(ThreadObject data);

        /// <summary>
        /// The status LEDs of the measurement group
        /// </summary>
        private enum eLED
        {
            G1 = 0,
            G2 = 1,
            E = 2,
            A1 = 3,
            A2 = 4,
            PS1 = 5,
            PS2 = 6
        }

        /// <summary>
        /// Created once in the constructor and only shown or hidden afterwards by the Show
        /// Communication menu item; being static, one instance serves the whole process.
        /// </summary>
        static DlgCommunication _dlgCommunication;
        /// <summary>
        /// Replaced by a new dialog each time the measuring chain button is pressed; it lives for
        /// one modal ShowDialog.
        /// </summary>
        DlgMeasuringChain _dlgMeasuringChain;

        /// <summary>
        /// Tree shown while connected, built with ConstructTree(true) and filled by the answers
        /// handled in EventTcpIpMessagePerformed; most methods reach its content through Nodes[0].
        /// </summary>
        private TreeModel _modelConnected;
        /// <summary>
        /// Tree shown in FileOpen mode, built with ConstructTree(false); openDeviceFile fills it
        /// and SendFileInfoToDevice pushes its values to the connected device.
        /// </summary>
        private TreeModel _modelFile;

        /// <summary>
        /// Last number shown in the large display, kept so DigitsChange can redraw it with a new
        /// number of decimals without waiting for the next answer.
        /// </summary>
        private double _lastDisplayValue = 0;
        /// <summary>
        /// Decimal places for the display. DigitsChange keeps it between 0 and 4, and Form1_Load
        /// replaces this initial 4 with the stored NumberOfDigits.
        /// </summary>
        private int _NoDigits = 4;
        /// <summary>
        /// Last non-zero ChannelValueOutputUnit reading; the Loaded step of the measuring chain
        /// hands it to MeasuringChain.Charge. The start value 1 keeps it non-zero before any
        /// reading arrives.
        /// </summary>
        private float _lastChargeValue = 1;

        /// <summary>
        /// Path of the last file loaded or saved; ShowDlgItems puts its file name into the large
        /// display while in FileOpen mode.
        /// </summary>
        private string _currentDoc = string.Empty;
        
        /// <summary>
        /// Large value display; besides numbers it carries the Offline, Connecting, Off, Overload
        /// and reset texts, always written from the UI thread.
        /// </summary>
        private Label _EditMesswert;

        /// <summary>
        /// Record indicator; ShowDlgItems makes it visible only while _record has a file open.
        /// </summary>
        private PictureBox _pictureBoxRecord;

        /// <summary>
        /// Measurement recorder. menuItemRecord_Click starts and stops it, each
        /// ChannelValueOutputUnit answer is logged while it is open, and switching to mode Nothing
        /// stops it.
        /// </summary>
        private FileWriter _record = new FileWriter();

        /// <summary>
        /// Mirrors the device's last Reset answer. While true, DisplayValue shows the reset text
        /// instead of numbers, and ToggleResetOperate sends the opposite value.
        /// </summary>
        private bool _resetMode = false;

        /// <summary>
        /// Set while code itself changes the IP combobox items or selection, so
        /// _comboBoxIPAddresses_SelectedIndexChanged ignores those changes and starts no connection
        /// thread.
        /// </summary>
        private bool _comboBoxIPAddressesInProgramChange = false;

        // parameter set; 0 no meldevo; 1 or 2: parameterset
        private int _parameterSet = 0;
        /// <summary>
        /// Set when the device reports a parameter set different from a known one; ThreadsafeSetLed
        /// clears it and re-reads the device when it handles the PS2 LED.
        /// </summary>
        private bool _updateParameterSet = false;

        /// <summary>
        /// DisplayMode to support the necessary measure values
        /// </summary>
        enum DisplayMode
        {
            /// <summary>
            /// Undefined mode
            /// </summary>
            ShowNothing = 0, 
            /// <summary>
            /// Show the current measured value
            /// </summary>
            MessWert = 1, 
            /// <summary>
            /// Show the min. peak value
            /// </summary>
            MinWert = 2, 
            /// <summary>
            /// Show the max. peak value
            /// </summary>
            MaxWert = 3, 
            /// <summary>
            /// Calculate the peak value range (max. - min. peak value)
            /// </summary>
            Bereich = 4 
        };

        /// <summary>
        /// the current display mode (readed from meldevo device)
        /// </summary>
        DisplayMode _displayMode = DisplayMode.MessWert;

        /// <summary>
        /// measuring chain object
        /// </summary>
        MeasuringChain _MeasuringChain;

        /// <summary>
        /// Lineschreiber object
        /// </summary>
        static LineRecorder _lineRecorder;

        /// <summary>
        /// Toggled by the identify menu item; while set, EventTcpIpThreadIdle sends a new RGB LED
        /// colour code to the device on every idle tick.
        /// </summary>
        bool _SwitchLEDColors = false;
        /// <summary>
        /// Last colour code sent with MsgSetRGBLED: 0 when identification is off, otherwise cycling
        /// through 1, 2, 3 and 5.
        /// </summary>
        int _ColorValue = 0;

        /// <summary>
        /// Initialized a new FormMian instance.
        /// </summary>
        public FormMain()
        {
            // KeyPreview lets FormMain_KeyDown see Space and F1 before the focused control does.
            this.KeyPreview = true;

            // The models are created here, and their root nodes are added further down, before
            // UpdateLanguage walks Nodes[0] of both.
            _modelConnected = new TreeModel();
            _modelFile = new TreeModel();

            // The record picture is added to Controls before InitializeComponent, like the large
            // display below; ShowDlgItems switches its visibility.
            _pictureBoxRecord = new PictureBox();
            _pictureBoxRecord.BackgroundImage = MELDEVO.Properties.Resources.File1;
            _pictureBoxRecord.BackgroundImageLayout = ImageLayout.Stretch;
            _pictureBoxRecord.Location = new System.Drawing.Point(166, 169);
            _pictureBoxRecord.Name = "_pictureBoxRecord";
            _pictureBoxRecord.Size = new System.Drawing.Size(24, 24);
            _pictureBoxRecord.TabIndex = 13;
            _pictureBoxRecord.TabStop = false;
            this.Controls.Add(_pictureBoxRecord);

            // label headline on plot
            _EditMesswert = new Label();
            // Anchored left and right so the display stretches with the window, like the group
            // boxes around it.
            _EditMesswert.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _EditMesswert.BackColor = System.Drawing.Color.Black;
            _EditMesswert.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Green on black is the normal colour. An overload answer turns the text red, and
            // ShowDlgItems, comboDisplayMode_SelectedIndexChanged and ThreadsafeDisplayValue set
            // it back to green.
            _EditMesswert.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            _EditMesswert.Location = new System.Drawing.Point(165, 172);
            _EditMesswert.Name = "_EditMesswert";
            _EditMesswert.Size = new System.Drawing.Size(420, 34);
            _EditMesswert.TabIndex = 3;
            _EditMesswert.TextAlign = ContentAlignment.MiddleRight;
            this.Controls.Add(_EditMesswert);

            // initializes all userinterface componemts
            InitializeComponent();

            // Grid lines without tree lines suit the three columns for attribute, value and unit.
            _treeCtrl.ShowLines = false;
            _treeCtrl.ShowGrid = true;

            // subscribe the mode change event (defined in globalinfo.cs)
            GlobalInfo.EventModeChanged += new GlobalInfo.ModeChangedEventHandler(GlobalInfo_EventModeChanged);

            // Set TcpIp events (performed events and idle events)
            TcpIp.ClassInit();
            // These events may be raised on a thread other than the UI thread.
            // EventTcpIpMessagePerformed therefore marshals itself, and the idle handler only
            // queues messages.
            TcpIp.Inst.EventMessagePerformed += new MELDEVO.ThreadedQueue.ThreadQueue.MessagePerformedEventHandler(EventTcpIpMessagePerformed);
            TcpIp.Inst.EventThreadIdle += new MELDEVO.ThreadedQueue.ThreadQueue.ThreadIdleEventHandler(EventTcpIpThreadIdle);
            TcpIp.Inst.EventThreadDead += new ThreadQueue.ThreadDeadEventHandler(Inst_EventThreadDead);

            // 4 seconds is the preselected recording interval; menuItemIterval_Click later keeps
            // exactly one interval item checked.
            _menuItemIterval4sec.Checked = true;

            // Initialize the persistence layer
            // Read user settings
            Storage.Init(Application.ProductName,false);

            // Storage must be initialised before any Read. The saved window placement is applied
            // here, and again at the end of the constructor.
            Storage.Instance.ReadFormSettings(this);

            // The stored language is read before LangMan.Init, which looks in the startup
            // directory for files matching lang_??.xml.
            string language = Storage.Instance.Read("ActiveLanguage");
            // Find format files
            LangMan.Init("SELDAVIK_MELDEVO600", language, Application.StartupPath, "lang_??.xml");

            // The connected tree gets the online-only items (identification, MAC and IP address,
            // step buttons, peak values, reset and Set items); the file tree leaves them out.
            _modelConnected.Nodes.Add(ConstructTree(true));
            _modelFile.Nodes.Add(ConstructTree(false));

            // dlg for tcp/ip communication
            _dlgCommunication = new MELDEVO.Dialogs.DlgCommunication();
            // Show followed by Hide creates the dialog's window but leaves it hidden until the
            // Show Communication menu item opens it.
            _dlgCommunication.Show();
            _dlgCommunication.Hide();

            // initialze linerecorder object
            _lineRecorder = new LineRecorder();
            // The line recorder calls back into this form to prepare and switch streaming and to
            // toggle reset/operate. It must exist before UpdateLanguage, which calls its
            // UpdateLanguage.
            _lineRecorder.PrepareStreaming += new LineRecorder.EventHandlerPrepareStreaming(PrepareStreaming);
            _lineRecorder.SetStreaming += new LineRecorder.EventHandlerSetStreaming(SetStreaming);
            _lineRecorder.ToggleResetOperate += new LineRecorder.EventHandlerToggleResetOperate(ToggleResetOperate);

            // Runs only now because it walks both tree models and translates the line recorder,
            // all created above.
            UpdateLanguage();

            // Read column width from settings
            foreach (TreeColumn col in _treeCtrl.Columns)
            {
                // The keys are written by _treeCtrl_ColumnWidthChanged; an empty or non-numeric
                // value keeps the width set in InitializeComponent.
                string cw = Storage.Instance.Read("ColumnWidthName_" + col.Name);
                int intVal;
                if (cw != "" && Int32.TryParse(cw, out intVal))
                {
                    col.AbsoluteWidth = intVal;
                }
            }
            string val = Storage.Instance.Read("ColumnWidthOverlapFixed");
            int iVal;
            if (val != "" && Int32.TryParse(val, out iVal))
            {
                _treeCtrl.ColOverlapFixed = iVal;
            }
            val = Storage.Instance.Read("ColumnWidthOverlapVariable");
            if (val != "" && Int32.TryParse(val, out iVal))
            {
                _treeCtrl.ColOverlapVariable = iVal;
            }
            // Recomputes the column layout once, after all stored widths and overlap values are in
            // place.
            _treeCtrl.UpdateColumnWidth();

            // Hooked only after the stored widths are applied, so any event raised while restoring
            // them does not write them straight back.
            _treeCtrl.ColumnWidthChanged += new EventHandler<TreeColumnEventArgs>(_treeCtrl_ColumnWidthChanged);
            Storage.Instance.ReadFormSettings(this);
            // SizeChanged is hooked last, so size changes made by ReadFormSettings just above do
            // not trigger WriteFormSettings.
            this.SizeChanged += new EventHandler(FormMain_SizeChanged);
        }

        /// <summary>
        /// Handles the Size changed event for this form. 
        /// </summary>
        /// <param name="sender">The control that performed the sizes change.</param>
        /// <param name="e">The event arguments.</param>
        void FormMain_SizeChanged(object sender, EventArgs e)
        {
            // Writes the window settings on every size change; FormMain_FormClosed writes them
            // once more and persists the storage.
            Storage.Instance.WriteFormSettings(this);
        }

        /// <summary>
        /// Perform updates when the active language changes. 
        /// </summary>
        private void UpdateLanguage()
        {
            // Falls back to English when no language is stored. DlgLanguage stores the choice
            // through LanguageInSettings before menuItemLanguage_Click calls this method.
            LangMan.LoadLanguageFile(Storage.Instance.Read("ActiveLanguage", "English"));
            LangMan.Attach(this);
            LangMan.TranslateAllOpenForms();

            _lineRecorder.UpdateLanguage();

            // update combobox spinner text
            ListItemBase item = null;
            // GetNextItem steps through the whole tree from the root and returns null after the
            // last item, so every item of both trees refreshes its translated texts.
            ListItemBase rootItem = (ListItemBase)_modelConnected.Nodes[0];
            while ((item = rootItem.GetNextItem(ref item)) != null)
            {
                item.UpdateLanguage();
            }
            item = null;
            rootItem = (ListItemBase)_modelFile.Nodes[0];
            while ((item = rootItem.GetNextItem(ref item)) != null)
            {
                item.UpdateLanguage();
            }

            // Rewrites mode-dependent texts such as Offline, Off or the menu captions in the new
            // language.
            ShowDlgItems(GlobalInfo.Mode);

            // Set window title
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Each AssemblyFileVersionAttribute found appends its version string to the window
            // title.
            object[] attributes = assembly.GetCustomAttributes(false);
            foreach (object attribute in attributes)
            {
                AssemblyFileVersionAttribute assAttr = (attribute as AssemblyFileVersionAttribute);
                if (null != assAttr)
                {
                    this.Text = this.Text + " " + assAttr.Version;
                }
            }

            // Entry 0 holds the translated Not connected text. It is rebuilt, and the old
            // selection restored, with the guard flag set so no connection thread starts; in
            // FileOpen mode the list is left alone.
            if (_comboBoxIPAddresses.Items.Count > 0 && GlobalInfo.Mode != eMode.FileOpen)
            {
                int index = _comboBoxIPAddresses.SelectedIndex;
                _comboBoxIPAddressesInProgramChange = true;
                _comboBoxIPAddresses.Items.RemoveAt(0);
                _comboBoxIPAddresses.Items.Insert(0, ModuleDescription("", ""));
                _comboBoxIPAddresses.SelectedIndex = index;
                _comboBoxIPAddressesInProgramChange = false;
            }
        }

        /// <summary>
        /// Handles the Load event for this form. 
        /// </summary>
        /// <param name="sender">The control that performed the modification.</param>
        /// <param name="e">The event arguments.</param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Fills the IP combobox from storage. It selects entry 0 with the guard flag set, so
            // loading does not start a connection.
            ReadPossibleConnections();

            // Replaces the default of 4 decimals with the stored count, which DigitsChange writes
            // under the same key.
            _NoDigits = Storage.Instance.ReadInteger("NumberOfDigits");
            // The display and the record picture are added before the designer's controls; on
            // Mono they only come above the measurement group once their windows exist.
            _EditMesswert.BringToFront();
            _pictureBoxRecord.BringToFront();
        }

        /// <summary>
        /// Fills the treecontrol with the root objects
        /// </summary>
        /// <param name="forOnline">TRUE if we want to show the tree when connected with the device. </param>
        /// <returns>Returns the new root node.</returns>
        /// <remarks>
        /// When reading the device we need also elements if Ethernet and TCP/IP modes.
        /// </remarks>
        private ListItemBase ConstructTree(bool forOnline)
        {
            // generate tree for treeview control
            //
            ListItemBase rootItem = new ListItemRoot();
            // The locals are reused group by group. AddChild returns the item it added, so a group
            // is created and then filled through the returned reference.
            ListItemBase groupItem;
            ListItemBase groupSubItem;
            ListItemBase groupItemCompound;
            ListItemCombo comboItem;
            ListItemComboFilter comboItemFilter;
            ListItemComboStepsize comboItemStepSize;
            ListItemButtonStep stepButtonItem;

            // The identification group exists only in the connected tree.
            if (forOnline)
            {
                groupItem = rootItem.AddChild(
                    new ListItemBase("Identification", HelpTopic.HelpTopic_Identification));

                groupItem.AddChild(
                    new ListItemText("Devicetype", "", HelpTopic.HelpTopic_Identification,
                    Identifier.DeviceType, false));

                groupItem.AddChild(
                    new ListItemText("SerialNumber", "", HelpTopic.HelpTopic_Identification,
                    Identifier.SerialNumber, false));

                // The device name is editable. Its answer, like the MAC address answer, makes
                // EventTcpIpMessagePerformed call AdjustDeviceName.
                groupItem.AddChild(
                    new ListItemEdit("Devicename", "", HelpTopic.HelpTopic_Identification,
                    Identifier.DeviceName, eType.stringVal, false, new MsgDeviceName()));

                groupItem.AddChild(
                    new ListItemText("Manufacturer", "", HelpTopic.HelpTopic_Identification,
                    Identifier.Manufacturer, false));

                groupItem.AddChild(
                    new ListItemText("HardwareVersion", "", HelpTopic.HelpTopic_Identification,
                    Identifier.HardwareRevision, true));

                groupItem.AddChild(
                    new ListItemText("FirmwareVersion", "", HelpTopic.HelpTopic_Identification,
                    Identifier.FirmwareRevision, true));
            }

            groupItem = rootItem.AddChild(
                new ListItemBase("Communication", HelpTopic.HelpTopic_Communication));

            // DHCP mode, and every other item added without a forOnline check, appears in both
            // trees, so it can be loaded from and saved to a file.
            groupItem.AddChild(
                new ListItemCheck("DHCPMode", HelpTopic.HelpTopic_Communication,
                Identifier.DHCPMode, true));

            if (forOnline)
            {
                groupItem.AddChild(
                    new ListItemText("EthernetAddress", "", HelpTopic.HelpTopic_Communication,
                    Identifier.MACAddress, false, new MsgEthernetAddress()));
            }

            // The IP address item exists only online; SendFileInfoToDevice reads it from the
            // connected tree as the target for a file's values.
            if (forOnline)
            {
                // writeable only if in static mode
                groupItem.AddChild(
                    new ListItemEdit("TcpIpAddress", "", HelpTopic.HelpTopic_Communication,
                    Identifier.IPAddress, eType.stringVal, false));
            }

            groupItem.AddChild(
                new ListItemText("TelnetPort", "", HelpTopic.HelpTopic_Communication,
                Identifier.TelnetPort, true));

            // writeable only if in static mode, but also on a active/passive connection we support them
            groupItem.AddChild(
                new ListItemEdit("SubnetMask", "", HelpTopic.HelpTopic_Communication,
                Identifier.SubnetMask, eType.stringVal, true));
            // writeable only if in static mode
            groupItem.AddChild(
                new ListItemEdit("DefaultGateway", "", HelpTopic.HelpTopic_Communication,
                Identifier.DefaultGateway, eType.stringVal, true));

            groupItem = rootItem.AddChild(
                new ListItemBase("Scaling", HelpTopic.HelpTopic_Scaling));

            groupSubItem = groupItem.AddChild(
                new ListItemBase("ManualScaling", HelpTopic.HelpTopic_Scaling));

            // all writeable
            groupSubItem.AddChild(
                new ListItemEdit("Sensitivity", "pC/{0}", HelpTopic.HelpTopic_Scaling,
                Identifier.ChannelSensorSensitivity, eType.floatVal, true, new MsgChannelSensorSensitivity()));
            // The system gain is read-only here; EventTcpIpMessagePerformed queries it again
            // whenever a new gain or sensitivity is set.
            if (forOnline)
            {
                groupSubItem.AddChild(
                    new ListItemText("SystemGain", "V/{0}", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelSysGainActual, eType.floatVal, false, new MsgChannelSysGain()));
            }

            groupItemCompound = groupSubItem.AddChild(
                new ListItemBase("Gain", HelpTopic.HelpTopic_Scaling));

            groupItemCompound.AddChild(
                new ListItemEdit("GainValue", "pC", HelpTopic.HelpTopic_Scaling,
                Identifier.ChannelGainActual, eType.floatVal, true, new MsgChannelGain()));
            if (forOnline)
            {
                // The step-size combo and the two step buttons work together:
                // listItemButtonStep_EventButtonPressed reads the chosen step (1 to 10000) and
                // adds it to or subtracts it from the gain.
                comboItemStepSize = (ListItemComboStepsize)groupItemCompound.AddChild(
                    new ListItemComboStepsize("GainStepSize", "pC", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelGainActualStepsize, true, null, true));

                comboItemStepSize.InputTypeCol1 = inputType.DropDown;

                comboItemStepSize.DropdownItems = new string[] { "1", "10", "100", "1000", "10000" };

                groupItemCompound.AddChild(comboItemStepSize);

                // Across the four step buttons the two flags distinguish actual from physical gain
                // and up from down; they arrive as the actual and up parameters of
                // listItemButtonStep_EventButtonPressed.
                stepButtonItem = new ListItemButtonStep("GainStepUp", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelGainActualStepUp, true, true);
                stepButtonItem.EventButtonPressed += new ListItemButtonStep.ButtonPressedEventHandler(
                    listItemButtonStep_EventButtonPressed);

                groupItemCompound.AddChild(stepButtonItem);

                stepButtonItem = new ListItemButtonStep("GainStepDown", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelGainActualStepDown, true, false);
                stepButtonItem.EventButtonPressed += new ListItemButtonStep.ButtonPressedEventHandler(
                    listItemButtonStep_EventButtonPressed);
                groupItemCompound.AddChild(stepButtonItem);
            }

            // physical
            groupItemCompound = groupSubItem.AddChild(
                new ListItemBase("PhysicalGain", HelpTopic.HelpTopic_Scaling));

            // all writeable, event Step buttons and combobox with steps 1, 10, 100, 1000, 10000
            groupItemCompound.AddChild(
                new ListItemEdit("PhysicalGainValue", "{0}", HelpTopic.HelpTopic_Scaling,
                Identifier.ChannelGainPhysical, eType.floatVal, true));
            if (forOnline)
            {
                comboItemStepSize = (ListItemComboStepsize)groupItemCompound.AddChild(
                    new ListItemComboStepsize("PhysicalGainStepSize", "{0}", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelGainPhysicalStepsize, true, null, false));

                comboItemStepSize.InputTypeCol1 = inputType.DropDown;

                comboItemStepSize.DropdownItems = new string[] { "1", "10", "100", "1000", "10000" };

                groupItemCompound.AddChild(comboItemStepSize);

                // Same layout for the physical gain. For these buttons the handler only rewrites
                // the tree value and sends no command.
                stepButtonItem = new ListItemButtonStep("PhysicalGainStepUp", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelGainPhysicalStepUp, false, true);

                stepButtonItem.EventButtonPressed += new ListItemButtonStep.ButtonPressedEventHandler(
                    listItemButtonStep_EventButtonPressed);

                groupItemCompound.AddChild(stepButtonItem);

                stepButtonItem = new ListItemButtonStep("PhysicalGainStepDown", HelpTopic.HelpTopic_Scaling,
                    Identifier.ChannelGainPhysicalStepDown, false, false);

                stepButtonItem.EventButtonPressed += new ListItemButtonStep.ButtonPressedEventHandler(
                    listItemButtonStep_EventButtonPressed);
                groupItemCompound.AddChild(stepButtonItem);
            }

            groupSubItem = groupItem.AddChild(
                new ListItemBase("Sensor_Teach", HelpTopic.HelpTopic_Scaling));

            // all writeable
            groupSubItem.AddChild(
                new ListItemCheck("Allow", HelpTopic.HelpTopic_Scaling,
                Identifier.AutoScaleAllowed, true, new MsgAutoScaleAllow())); 
            groupSubItem.AddChild(new ListItemEdit("OverloadReserve", "V",
                HelpTopic.HelpTopic_Scaling, Identifier.ChannelOverloadReserve, eType.floatVal, true, new MsgChannelOverloadReserve()));
            if (forOnline)
            {
                // The Apply button opens DlgAutoScale through
                // listItem_EventAutoscaleButtonPressed; AutoScaleAllowed answers enable or disable
                // it.
                ListItemButtonAutoscale autoscaleButton = new ListItemButtonAutoscale("Apply", HelpTopic.HelpTopic_Scaling,
                    Identifier.AutoScalePerform);
                autoscaleButton.EventButtonPressed += new ListItemButtonAutoscale.ButtonPressedEventHandler(
                    listItem_EventAutoscaleButtonPressed);
                groupSubItem.AddChild(autoscaleButton);
            }

            //---------------------
            groupSubItem = groupItem.AddChild(
                new ListItemBase("CalibrateMeasuringChain", 
                HelpTopic.HelpTopic_Scaling));
     
            // only on startup
            if (forOnline)
            {
                // The calibrate button starts the measuring chain dialog handled by
                // listItem_EventMeasuringChainButtonPressed.
                ListItemButtonMeasuringChain chainButton = new ListItemButtonMeasuringChain("ApplyMeasuringChain", 
                    HelpTopic.HelpTopic_Scaling, Identifier.CalibrateMeasuringChain);
                chainButton.EventButtonPressed += new ListItemButtonMeasuringChain.ButtonPressedEventHandler(
                    listItem_EventMeasuringChainButtonPressed);
                groupSubItem.AddChild(chainButton);
            }
            //---------------------
            groupItem = rootItem.AddChild(
                new ListItemBase("Display", HelpTopic.HelpTopic_Display));

            // writeable
            groupItem.AddChild(new ListItemEdit("DisplayUnit", "", HelpTopic.HelpTopic_Display,
                Identifier.EngineeringUnit, eType.stringVal, true, new MsgEngineeringUnit()));

            groupItem = rootItem.AddChild(
                    new ListItemBase("SignalProcessing", HelpTopic.HelpTopic_SignalProcessing));

            // all writeable
            groupItem.AddChild(
                new ListItemCheck("Reset Operate", HelpTopic.HelpTopic_SignalProcessing,
                Identifier.Reset, true, new MsgReset()));

            comboItem = (ListItemCombo)groupItem.AddChild(
                new ListItemCombo("Polarity", "", HelpTopic.HelpTopic_SignalProcessing,
                Identifier.ResetPolarity, true, new MsgResetPolarity()));

            comboItem.DropdownItems = new string[] { "LogicalLowLevel", "LogicalHighLevel" };

            // The filter lists given here are defaults. ChannelLPFList and ChannelHPFList answers
            // from the device replace them with its own semicolon-separated lists.
            comboItemFilter = (ListItemComboFilter)groupItem.AddChild(
                new ListItemComboFilter("LowPassFilter", "Hz", HelpTopic.HelpTopic_SignalProcessing,
                Identifier.ChannelLPF, true, new MsgChannelLPF()));

            comboItemFilter.InputTypeCol1 = inputType.DropDown;

            comboItemFilter.DropdownItems = new string[] { "1", "10", "100", "1000", "10000", "20000", "30000" };

            comboItemFilter = (ListItemComboFilter)groupItem.AddChild(
                new ListItemComboFilter("HighPassFilter", "Hz", HelpTopic.HelpTopic_SignalProcessing,
                Identifier.ChannelHPF, true, new MsgChannelHPF()));

            comboItemFilter.DropdownItems = new string[] {
                "Off",
                "0.15",
                "1.5"
             };

            groupItem = rootItem.AddChild(
                new ListItemBase("SignalOutput", HelpTopic.HelpTopic_SignalOutput));

            groupSubItem = groupItem.AddChild(
                new ListItemBase("Analog", HelpTopic.HelpTopic_SignalOutput));

            // all writeable
            comboItem = (ListItemCombo)groupSubItem.AddChild(
                new ListItemCombo("Mode", "", HelpTopic.HelpTopic_SignalOutput,
                Identifier.ChannelAnalogOutMode, true, new MsgChannelAnalogOutMode()));

            comboItem.DropdownItems = new string[] { "MeasuredValue", "MinPeak", "MaxPeak", "PeakPeak" };

            groupSubItem.AddChild(
                new ListItemEdit("Offset", "V", HelpTopic.HelpTopic_SignalOutput,
                Identifier.OutOffsetVoltage, eType.floatVal, true, new MsgChannelOutOffset()));

            groupSubItem = groupItem.AddChild(
                new ListItemBase("Digital", HelpTopic.HelpTopic_SignalOutput));

            // all writeable
            comboItem = (ListItemCombo)groupSubItem.AddChild(
                new ListItemCombo("Aktivate", "", HelpTopic.HelpTopic_SignalOutput,
                Identifier.DataStreamEnable, true, new MsgDataStreamEnable()));

            comboItem.DropdownItems = new string[] { "StreamingDisabled", "StreamingEnabled", "StreamingEnabledPermanently" };

            groupSubItem.AddChild(
                new ListItemEdit("Rate", "Hz", HelpTopic.HelpTopic_SignalOutput,
                Identifier.DataStreamRate, eType.floatVal, true, new MsgDataStreamRate()));

            groupSubItem.AddChild(
                new ListItemEdit("Address", "", HelpTopic.HelpTopic_SignalOutput,
                Identifier.DataStreamAddress, eType.stringVal, true));

            groupSubItem.AddChild(
                new ListItemEdit("Port", "", HelpTopic.HelpTopic_SignalOutput,
                Identifier.DataStreamPort, eType.intVal, true));

            if (forOnline)
            {
                // Peak values and their reset buttons exist only online. Min, Max and Diff also
                // feed the large display when the matching display mode is chosen.
                groupItem = rootItem.AddChild(
                    new ListItemBase("PeakValues", HelpTopic.HelpTopic_PeakValues));

                // writeable
                groupItem.AddChild(new ListItemText("MinVal", "{0}", HelpTopic.HelpTopic_PeakValues,
                    Identifier.ChannelPeakValueUnitMin, eType.floatVal, false));

                groupItem.AddChild(new ListItemButton("MinReset",
                    HelpTopic.HelpTopic_PeakValues, Identifier.Unknown,
                    new MsgResetPeakValues(MsgResetPeakValues.eMode.MinVal)));


                // writeable
                groupItem.AddChild(new ListItemText("MaxVal", "{0}", HelpTopic.HelpTopic_PeakValues,
                    Identifier.ChannelPeakValueUnitMax, eType.floatVal, false));

                groupItem.AddChild(new ListItemButton("MaxReset",
                        HelpTopic.HelpTopic_PeakValues, Identifier.Unknown, new MsgResetPeakValues(MsgResetPeakValues.eMode.MaxVal)));

                // all writeable
                groupItem.AddChild(new ListItemText("DiffVal", "{0}", HelpTopic.HelpTopic_PeakValues,
                    Identifier.ChannelPeakValueUnitDiff, eType.floatVal, false));
            }
            groupItem = rootItem.AddChild(
                new ListItemBase("Thresholds", HelpTopic.HelpTopic_Thresholds));

            // threshold 1
            for (int i = 1; i <= 2; ++i)
            {
                 
                // i runs 1 to 2 for the group names while the identifiers count from 0, so
                // Threshold1 maps to the ChannelLimitSwitch0 identifiers.
                groupSubItem = groupItem.AddChild(
                    new ListItemBase("Threshold" + i.ToString(), HelpTopic.HelpTopic_Thresholds));

                // all writeable
                groupSubItem.AddChild(
                    new ListItemEdit("Level", "{0}", HelpTopic.HelpTopic_Thresholds,
                    (i == 1 ? Identifier.ChannelLimitSwitch0Threshold : Identifier.ChannelLimitSwitch1Threshold),
                    eType.floatVal, true));

                groupSubItem.AddChild(
                    new ListItemEdit("Hysteresis", "{0}", HelpTopic.HelpTopic_Thresholds,
                    (i == 1 ? Identifier.ChannelLimitSwitch0Hysteresis : Identifier.ChannelLimitSwitch1Hysteresis),
                    eType.floatVal, true));

                comboItem = (ListItemCombo)groupSubItem.AddChild(
                    new ListItemCombo("Mode", "", HelpTopic.HelpTopic_Thresholds,
                    (i == 1 ? Identifier.ChannelLimitSwitch0Polarity : Identifier.ChannelLimitSwitch1Polarity), true));

                comboItem.DropdownItems = new string[] { "Bigger", "Smaller" };

                if (forOnline)
                {
                    // MsgChannelClearLimitSwitch gets the 1-based index i, not the 0-based
                    // identifier number.
                    groupSubItem.AddChild(new ListItemButton("Reset",
                        HelpTopic.HelpTopic_Thresholds, Identifier.Unknown,
                        new MsgChannelClearLimitSwitch(i)));
                }
            }

            groupItem = rootItem.AddChild(
                new ListItemBase("DigitalInputsAndOutputs",
                HelpTopic.HelpTopic_DigitalIO));

            groupSubItem = groupItem.AddChild(
                new ListItemBase("DigitalInput", HelpTopic.HelpTopic_DigitalIO));

            // all writeable
            groupSubItem.AddChild(new ListItemCheck("Aktivate", HelpTopic.HelpTopic_DigitalIO,
                Identifier.DigitalInputEnable, true));

            groupSubItem.AddChild(
                new ListItemCheck("Invert", HelpTopic.HelpTopic_DigitalIO,
                Identifier.DigitalInputInverted, true));

            comboItem = (ListItemCombo)groupSubItem.AddChild(
                new ListItemCombo("Mode", "", HelpTopic.HelpTopic_DigitalIO,
                Identifier.DigitalInputMode, true));

            comboItem.DropdownItems = new string[] { "ResetPeak", "HoldOutput", "CallParameterSet" };

            // Here i runs 0 to 1 and the name adds 1, so DigitalOutput1 maps to the identifiers
            // ending in 0.
            for (int i = 0; i < 2; ++i)
            {
                groupSubItem = groupItem.AddChild(
                    new ListItemBase("DigitalOutput" + (i + 1).ToString(), HelpTopic.HelpTopic_DigitalIO));

                // all writeable
                groupSubItem.AddChild(
                    new ListItemCheck("Aktivate", HelpTopic.HelpTopic_DigitalIO,
                    (i == 0 ? Identifier.DigitalOutputEnable0 : Identifier.DigitalOutputEnable1), true));

                comboItem = (ListItemCombo)groupSubItem.AddChild(
                    new ListItemCombo("Mode", "", HelpTopic.HelpTopic_DigitalIO, (i == 0 ? Identifier.DigitalOutputMode0 : Identifier.DigitalOutputMode1), true));


                // Only the second output offers SwitchParameterSet as a mode.
                if (i == 0)
                {
                    comboItem.DropdownItems = new string[] { "LimitSwitch" + (i + 1).ToString(), "Overload", "SWControlled", "SystemError" };
                }
                else
                {
                    comboItem.DropdownItems = new string[] { "LimitSwitch" + (i + 1).ToString(), "Overload", "SWControlled", "SystemError", "SwitchParameterSet" };
                }


                groupSubItem.AddChild(
                    new ListItemCheck("Invert", HelpTopic.HelpTopic_DigitalIO,
                    (i == 0 ? Identifier.DigitalOutputInverted0 : Identifier.DigitalOutputInverted1),
                    true));

                if (forOnline)
                {
                    // The Set check is enabled only while its output's mode answer is 2 and its
                    // enable answer is 1; EventTcpIpMessagePerformed re-evaluates this on each
                    // mode or enable answer.
                    groupSubItem.AddChild(
                        new ListItemCheck("Set", HelpTopic.HelpTopic_DigitalIO,
                        (i == 0 ? Identifier.DigitalOutput0Set : Identifier.DigitalOutput1Set), true));
                }
            }
            return rootItem;
        }

        /// <summary>
        /// Handles the EventAutoscaleButtonPressed event of a ListViewItem. 
        /// </summary>
        void listItem_EventAutoscaleButtonPressed()
        {
            // The dialog is modal. After it closes, ReadScale queries the sensitivity, gain and
            // system gain that autoscaling may have changed.
            DlgAutoScale dlgAS = new DlgAutoScale();
            dlgAS.ShowDialog();
            ReadScale();
        }

        /// <summary>
        /// Handles the step up/down buttons of the actual and the physical gain. 
        /// </summary>
        void listItemButtonStep_EventButtonPressed(bool actual, bool up)
        {
            // Both values come from the connected tree in local format, so the new value is
            // computed from what the tree shows.
            ListItemBase parentListItem = _modelConnected.Nodes[0] as ListItemBase;

            // Starts with the physical pair; a press for the actual gain switches to the
            // identifiers of the gain held by the device.
            Identifier identGainValue = Identifier.ChannelGainPhysical;
            Identifier identStepSizeValue = Identifier.ChannelGainPhysicalStepsize;

            if (actual)
            {
                identGainValue = Identifier.ChannelGainActual;
                identStepSizeValue = Identifier.ChannelGainActualStepsize;
            }

            string GainText = parentListItem.FindItem(identGainValue).GetColValue(1,
                FormatHint.Local);
            string StepText = parentListItem.FindItem(identStepSizeValue).GetColValue(1,
                 FormatHint.Local);

            // If either field is empty the step becomes 10.
            if (String.IsNullOrEmpty(GainText) || String.IsNullOrEmpty(StepText))
                StepText = "10";

            float GainValue, StepValue;

            // If either value fails to parse, the press is dropped without any change.
            if (!Transmute.StringToFloat(GainText, out GainValue, true) ||
                !Transmute.StringToFloat(StepText, out StepValue, true))
                return;

            // Example: gain 250 with step 100 gives 350 for up and 150 for down.
            float newGain = (up ? GainValue + StepValue : GainValue - StepValue);

            if (actual)
            {
                // The actual gain goes to the device as MsgChannelGain. The tree changes only when
                // the answer arrives; EventTcpIpMessagePerformed then recomputes the physical gain
                // and re-queries the system gain.
                string gain = Transmute.FloatToString(newGain, false);

                MsgChannelGain msg = new MsgChannelGain();
                msg.SetMessage(gain, Identifier.ChannelGainActual);

                TcpIp.EnqueueMessage(msg);
            }
            else
            {
                // we change only the physical value, no command to the device
                string gain = Transmute.FloatToString(newGain, true);
                parentListItem.FindItem(Identifier.ChannelGainPhysical).SetColValue(1, gain,
                    FormatHint.Local);
            }
        }

        /// <summary>
        /// change measuring chain
        /// </summary>
        void listItem_EventMeasuringChainButtonPressed()
        {
            // A fresh MeasuringChain holds the saved settings and computed results for this one
            // dialog run; the step handler below reads and writes it.
            _MeasuringChain = new MeasuringChain();

            _dlgMeasuringChain = new MELDEVO.Dialogs.DlgMeasuringChain();
            _dlgMeasuringChain.SetMeasuringChainInputInterface(_MeasuringChain);
            // The step handler is attached only while the modal dialog is open and is removed as
            // soon as ShowDialog returns.
            _dlgMeasuringChain.ChainStepEvent +=new MELDEVO.Dialogs.DlgMeasuringChain.ChainStepEventHandler(_dlgMeasuringChain_ChainStepEvent);
            _dlgMeasuringChain.ShowDialog();
            _dlgMeasuringChain.ChainStepEvent -=new MELDEVO.Dialogs.DlgMeasuringChain.ChainStepEventHandler(_dlgMeasuringChain_ChainStepEvent);
        }

        void _dlgMeasuringChain_ChainStepEvent(MELDEVO.Dialogs.EChainStep eChainStep)
        {
            // Each step reads from or writes to the connected tree, and changes for the device go
            // out through the TcpIp queue.
            ListItemBase treeModel = _modelConnected.Nodes[0] as ListItemBase;
            string sensText;
            float sensVal;
            MsgChannelGain msgGain;
            MsgEngineeringUnit msgUnit;
            MsgChannelSensorSensitivity msgSens;
            MsgReset msgRes;

            switch (eChainStep)
            {
                // Intro saves the unit, sensitivity, actual gain and low-pass filter, so
                // SuccessfullFinished and Canceled can restore them.
                case MELDEVO.Dialogs.EChainStep.Intro:
                    _MeasuringChain.OriginalUnit = treeModel.FindItem(Identifier.EngineeringUnit).GetColValue(1, FormatHint.Local);
                    _MeasuringChain.OriginalSensitivity = treeModel.FindItem(Identifier.ChannelSensorSensitivity).GetColValue(1, FormatHint.Device);
                    _MeasuringChain.OriginalActualGain = treeModel.FindItem(Identifier.ChannelGainActual).GetColValue(1, FormatHint.Local);
                    _MeasuringChain.OriginalLowPassFilter = treeModel.FindItem(Identifier.ChannelLPF).GetColValue(1, FormatHint.Local);
                    break;
                case MELDEVO.Dialogs.EChainStep.Started:
                    // we change the gain because otherwise we get an overflow by connectiong the supply cylinder
                    sensText = treeModel.FindItem(Identifier.ChannelSensorSensitivity).GetColValue(1, FormatHint.Device);
                    // Without a parseable sensitivity the step ends here, and nothing is sent.
                    if (String.IsNullOrEmpty(sensText) || !Transmute.StringToFloat(sensText, out sensVal, false))
                        return;
                    
                    msgGain = new MsgChannelGain();
                    // MeasuringChain derives the new actual gain from the current sensitivity.
                    msgGain.SetMessage(_MeasuringChain.NewGainStringFromSensitivity(sensVal), Identifier.ChannelGainActual);
                    TcpIp.EnqueueMessage(msgGain);

                    //set gcontent of the fields
                    CalcPhysicalScale();

                    msgUnit = new MsgEngineeringUnit();
                    msgUnit.SetMessage("pC", Identifier.EngineeringUnit); // to diplay was for secondary side
                    msgSens = new MsgChannelSensorSensitivity();
                    msgSens.SetMessage("1", Identifier.ChannelSensorSensitivity);  // secondary side is 1 always
                    TcpIp.EnqueueMessage(msgUnit);
                    TcpIp.EnqueueMessage(msgSens);

                    // The low-pass item is set to 2 through the tree; SuccessfullFinished and
                    // Canceled put back the value saved at Intro.
                    treeModel.FindItem(Identifier.ChannelLPF).SetColValue(1, "2", FormatHint.Local);

                    break;

                // Sends Reset 0 to the device.
                case MELDEVO.Dialogs.EChainStep.Unloaded:
                    msgRes = new MsgReset();
                    msgRes.SetMessage("0", Identifier.Reset);
                    TcpIp.EnqueueMessage(msgRes);
                    break;

                case MELDEVO.Dialogs.EChainStep.Loaded:
                    // Hands over the last non-zero measured value that EventTcpIpMessagePerformed
                    // kept in _lastChargeValue.
                    _MeasuringChain.Charge = _lastChargeValue;
                    break;

                case MELDEVO.Dialogs.EChainStep.NewGain:
                    break;

                // Restores the saved unit, sends the sensitivity and actual gain computed by
                // MeasuringChain, and then puts back the saved low-pass value.
                case MELDEVO.Dialogs.EChainStep.SuccessfullFinished:
                    msgUnit = new MsgEngineeringUnit();
                    msgUnit.SetMessage(_MeasuringChain.OriginalUnit, Identifier.EngineeringUnit);
                    TcpIp.EnqueueMessage(msgUnit);

                    msgSens = new MsgChannelSensorSensitivity();
                    msgSens.SetMessage(_MeasuringChain.NewSensitivityString, Identifier.ChannelSensorSensitivity);
                    TcpIp.EnqueueMessage(msgSens);

                    msgGain = new MsgChannelGain();
                    msgGain.SetMessage(_MeasuringChain.GainActualString, Identifier.ChannelGainActual);
                    TcpIp.EnqueueMessage(msgGain);

                    treeModel.FindItem(Identifier.ChannelLPF).SetColValue(1, _MeasuringChain.OriginalLowPassFilter, FormatHint.Local);

                    break;
                case MELDEVO.Dialogs.EChainStep.Canceled:
                    //reset field to original content
                    msgUnit = new MsgEngineeringUnit();
                    msgUnit.SetMessage(_MeasuringChain.OriginalUnit, Identifier.EngineeringUnit);
                    TcpIp.EnqueueMessage(msgUnit);

                    msgSens = new MsgChannelSensorSensitivity();
                    msgSens.SetMessage(_MeasuringChain.OriginalSensitivity, Identifier.ChannelSensorSensitivity);
                    TcpIp.EnqueueMessage(msgSens);

                    // Unit and sensitivity were sent as messages above, while the actual gain and
                    // low-pass filter are restored through their tree items.
                    treeModel.FindItem(Identifier.ChannelGainActual).SetColValue(1, _MeasuringChain.OriginalActualGain, FormatHint.Local);
                    treeModel.FindItem(Identifier.ChannelLPF).SetColValue(1, _MeasuringChain.OriginalLowPassFilter, FormatHint.Local);
                    break;
            }
        }

        /// <summary>
        /// Handles the GlobalInfo's EventModeChanged event. 
        /// </summary>
        /// <param name="oldMode">The original mode for this communications. </param>
        /// <param name="newMode">The new mode for this communications. </param>
        void GlobalInfo_EventModeChanged(eMode oldMode, eMode newMode)
        {
            // Mode changes also come from ConnectToDeviceThreadProc on a background thread; Invoke
            // blocks that thread until the UI thread has applied the change.
            if (InvokeRequired)
            {
                GlobalInfo_EventModeChangedCallback d = new GlobalInfo_EventModeChangedCallback(GlobalInfo_EventModeChanged);
                Invoke(d, new object[] { oldMode, newMode });
            }
            else
            {
                // teardown old mode
                switch (oldMode)
                {
                    // Leaving Connected detaches the line recorder and closes the TcpIp connection
                    // before the new mode is set up.
                    case eMode.Connected:
                        _lineRecorder.SetDisconnected();
                        TcpIp.Disconnect();
                        break;

                    case eMode.FileOpen:
                        break;
                }

                // set up new mode
                switch (newMode)
                {
                    case eMode.Connected:
                        // A missing or invalid stored value makes Enum.Parse throw, and the
                        // display falls back to ShowNothing. Setting SelectedIndex raises
                        // comboDisplayMode_SelectedIndexChanged, which stores the mode again.
                        string displayModeText = Storage.Instance.Read("DisplayMode");
                        try
                        {
                            _displayMode = (DisplayMode)Enum.Parse(typeof(DisplayMode), displayModeText);
                        }
                        catch (Exception)
                        {
                            _displayMode = DisplayMode.ShowNothing;
                        }
                        comboDisplayMode.SelectedIndex = (int)_displayMode;

                        byte[] ip;
                        // The line recorder is connected only when NicByteHandler accepts the
                        // connected address and yields its bytes.
                        if (NicByteHandler.IsIpAddressString(GlobalInfo.ConnectedIPAddress, out ip))
                        {
                            _lineRecorder.SetConnected(GetSelectedModuleName(), ip);
                        }
                        break;

                    case eMode.Nothing:
                        // Entering Nothing stops an open recording and selects entry 0 without the
                        // guard flag, so _comboBoxIPAddresses_SelectedIndexChanged clears
                        // ConnectedIPAddress. The index check skips this when entry 0 is already
                        // selected.
                        if (_record.IsOpen())
                        {
                            _record.StopRecord();
                        }
                        if (_comboBoxIPAddresses.SelectedIndex != 0)
                        {
                            _comboBoxIPAddresses.SelectedIndex = 0;
                        }
                        // preperations for disconnect
                        break;
                }

                // Every mode other than Connected forgets the parameter set, so the first
                // ParPacketSwitch answer after reconnecting is not treated as a switch.
                if (newMode != eMode.Connected)
                {
                    _parameterSet = 0;
                    ThreadsafeSetLed(eLED.PS1, false);
                    ThreadsafeSetLed(eLED.PS2, false);
                }
                ShowDlgItems(newMode);
            }
        }

        /// <summary>
        /// Shuts the application down. 
        /// </summary>
        public void ExitApplication()
        {
            // Only a Yes answer disconnects, detaches the form from LangMan and closes it.
            DialogResult res = MsgBox.Show("Exit Application", "",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);

            if (DialogResult.Yes == res)
            {
                TcpIp.Disconnect();

                LangMan.Detach(this);

                Close();
            }
        }

        /// <summary>
        /// Gets the configuration files filter. 
        /// </summary>
        private string ConfigFilesFilter
        {
            get
            {
                string txtDeviceFile = LangMan.TranslateText("Config files", "Text"); // Device file
                string txtCfgSuffix = LangMan.TranslateText("cfg", "Text"); // cfg
                string txtAllFiles = LangMan.TranslateText("All files", "Text"); // All files

                // With translated texts T, S and A, the filter reads 'T (*.S)|*.S|A (*.*)|*.*',
                // which gives two filter entries in the open and save dialogs.
                string fileFilter = String.Format("{0} (*.{1})|*.{1}|{2} (*.*)|*.*",
                    txtDeviceFile, txtCfgSuffix, txtAllFiles);

                return fileFilter;
            }
        }

        /// <summary>
        /// Opens a local configuration file. 
        /// </summary>
        /// <returns>Returns TRUE if the file was opened. </returns>
        private bool openDeviceFile()
        {
            _openFileDialog.Filter = ConfigFilesFilter;
            _openFileDialog.FilterIndex = 0;
            _openFileDialog.FileName = "";
            DialogResult res = _openFileDialog.ShowDialog();

            // FileOpenDialog returns OK if an existing file is selected
            // open the configuration file
            //
            if (res == DialogResult.OK)
            {
                // The file only fills the file tree here; menuItemFileOpen_Click then decides
                // whether it is shown or sent to the device.
                ListItemBase treeModel = _modelFile.Nodes[0] as ListItemBase;
                if (null == treeModel) return false;
                try
                {
                    XmlDocument domDoc = new XmlDocument();
                    // With no resolver, XmlDocument fetches no external resources, such as a DTD,
                    // that the file refers to.
                    domDoc.XmlResolver = null;
                    domDoc.Load(_openFileDialog.FileName);

                    // Expects the layout saveDeviceFile writes: an XML declaration, then a root
                    // element whose children are read one by one. A document of another shape
                    // throws, and the method returns false.
                    XmlNode parentNode = domDoc.FirstChild.NextSibling.FirstChild;
                    while (parentNode != null)
                    {
                        try
                        {
                            // Each element name must be an Identifier name; otherwise Enum.Parse
                            // throws ArgumentException, and that element alone is skipped.
                            Identifier ident =
                                (Identifier)Enum.Parse(typeof(Identifier), parentNode.Name);
                            if (Identifier.Unknown != ident)
                            {
                                // The unit is also copied into ListItemBase.DeviceUnit, the suffix
                                // DisplayValue appends to shown numbers.
                                if (Identifier.EngineeringUnit == ident)
                                    ListItemBase.DeviceUnit = parentNode.InnerText;
                                ListItemBase item = treeModel.FindItem(ident);
                                if (null != item)
                                {
                                    // Values are taken in device format.
                                    item.SetColValue(1, parentNode.InnerText,
                                        FormatHint.Device);
                                }
                                else
                                    System.Diagnostics.Trace.TraceInformation("loadDeviceConfiguration: Item not found: " +
                                        ident.ToString() + " Value: " + parentNode.InnerText + " not set!");
                            }
                        }
                        catch (ArgumentException)
                        {
                        }
                        parentNode = parentNode.NextSibling;
                    }
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (NullReferenceException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
                // _currentDoc changes only after a complete load; every failure path above returns
                // false first.
                _currentDoc = _openFileDialog.FileName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves a configuration file locally. 
        /// </summary>
        /// <param name="fileName">The name of the file. </param>
        /// <param name="rootItem">The root item for this file. </param>
        private void saveDeviceFile(string fileName, ListItemBase rootItem)
        {
            if (null == rootItem) return;

            // An empty name asks the user through the save dialog, and cancelling ends without
            // writing.
            if (fileName == "")
            {
                _saveFileDialog.Filter = ConfigFilesFilter;
                _saveFileDialog.FilterIndex = 0;

                DialogResult res = _saveFileDialog.ShowDialog();
                if (res != DialogResult.OK)
                {
                    return;
                }
                fileName = _saveFileDialog.FileName;
            }
            XmlDocument domDoc = new XmlDocument();
            XmlDeclaration xmldecl;

            // The declaration names UTF-16 through the web name of Encoding.Unicode;
            // openDeviceFile skips this first node to reach the root.
            xmldecl = domDoc.CreateXmlDeclaration("1.0", Encoding.Unicode.WebName, null);
            domDoc.AppendChild(xmldecl);

            XmlElement root = domDoc.CreateElement("Elements");
            domDoc.AppendChild(root);

            ListItemBase item = null;
            // Each item writes its own content under the Elements root; openDeviceFile expects
            // each child element's name to be an Identifier name.
            while ((item = rootItem.GetNextItem(ref item)) != null)
            {
                // fills any children in the tree (root items do not have children)
                item.WriteToXML(domDoc, root);
            }

            // A failed save returns silently and leaves _currentDoc as it was.
            try
            {
                domDoc.Save(_saveFileDialog.FileName);
            }
            catch (Exception)
            {
                return;
            }
            _currentDoc = _saveFileDialog.FileName;
        }

        /// <summary>
        /// Sends and writes the device content of a configuration file locally (provided by
        /// the FormMain constructor) to the currently connected device.
        /// </summary>
        private void SendFileInfoToDevice()
        {
            // Nothing is sent unless the user confirms.
            DialogResult res = MsgBox.Show("Overwrite Device Settings", "Question",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (res != DialogResult.Yes)
                return;

            // The target address comes from the connected tree's IPAddress item, and every item of
            // the file tree then writes its value to that device.
            string ipAddress = ((ListItemRoot)_modelConnected.Root.Nodes[0]).GetItemValue(
                Identifier.IPAddress, Identifier.Unknown, "");

            ListItemBase item = null;
            ListItemRoot rootItem = (ListItemRoot)_modelFile.Nodes[0];
            while ((item = rootItem.GetNextItem(ref item)) != null)
            {
                item.SetValueInDevice(ipAddress);
            }
        }

        /// <summary>
        /// Exit ThE Application WHEN THE EXIT MENU item is clicked.
        /// </summary>
        /// <param name="sender">The control that triggered the event. </param>
        /// <param name="e">The event arguments.</param>
        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExitApplication();
        }

        /// <summary>
        /// Issues a query to read and display all settings from the device (this also happens
        /// automatically when a connection is established.)
        /// </summary>
        /// <param name="sender">The control that triggered the event. </param>
        /// <param name="e">The event arguments.</param>
        private void _menuItemDeviceReread_Click(object sender, EventArgs e)
        {
            ReadDevice();
        }

        /// <summary>
        /// Reads the device's current settings (ip address, gain level, etc.)
        /// </summary>
        /// <returns>Returns TRUE if succeeded. </returns>
        private bool ReadDevice()
        {
            ListItemBase item = null;
            ListItemBase rootItem = (ListItemBase)_modelConnected.Nodes[0];
            // Each item of the connected tree queues its own query through QueryValueFromDevice.
            while ((item = rootItem.GetNextItem(ref item)) != null)
            {
                item.QueryValueFromDevice();
            }

            // MsgEndQuery is queued behind all queries. When it comes back through
            // EventTcpIpMessagePerformed, the mode becomes Connected and the display mode is
            // restored. The method always returns true.
            TcpIp.EnqueueMessage(new MsgEndQuery());

            return true;
        }

        /// <summary>
        /// query only some settings
        /// </summary>
        void ReadScale()
        {
            // Queries sensitivity, gain and system gain without the end marker, so the mode stays
            // as it is; the answers update the tree and the physical gain.
            TcpIp.EnqueueMessage(new MsgChannelSensorSensitivity());
            TcpIp.EnqueueMessage(new MsgChannelGain());
            TcpIp.EnqueueMessage(new MsgChannelSysGain());
        }

        /// <summary>
        /// Responds to the message performed events generated by TcpIp.
        /// </summary>
        /// <remarks>
        /// In most cases, the DataArrivedEvent is called as a result of data being available
        /// in the tcp/ip stream either in response to a command, or as the value changes.
        /// </remarks>
        /// <param name="data">An object that encapsulates an incoming message from the meldevo. </param>
        void EventTcpIpMessagePerformed(ThreadObject data)
        {
            // the following code may be executed by an arbitrary thread; we need marshalling

            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so the TcpIp
                // thread is not held up while the UI handles the answer.
                TcpIpMessageCallback d = new TcpIpMessageCallback(EventTcpIpMessagePerformed);
                BeginInvoke(d, new object[] { data });
            }
            else
            {
                try
                {
                    // The end marker closes a full read-out. The display mode is restored here as
                    // well, after GlobalInfo.Mode has been set.
                    if (data.GetType() == typeof(MsgEndQuery))
                    {
                        // end: read parameters from device
                        GlobalInfo.Mode = eMode.Connected;

                        // Get display mode from persistent storage;
                        // a missing or invalid value switches the display off.
                        //
                        string displayModeText = Storage.Instance.Read("DisplayMode");
                        try
                        {
                            _displayMode = (DisplayMode)Enum.Parse(typeof(DisplayMode), displayModeText);
                        }
                        catch (Exception)
                        {
                            _displayMode = DisplayMode.ShowNothing;
                        }
                        comboDisplayMode.SelectedIndex = (int)_displayMode;
                        ShowDlgItems(GlobalInfo.Mode);
                        return;
                    }

                    // Anything that is neither the end marker nor a TcpIpMessage is ignored.
                    TcpIpMessage msgMELDEVO = data as TcpIpMessage;
                    if (null == msgMELDEVO) return;

                    // A negative answer is reported in a message box, and none of its values are
                    // applied.
                    if (!msgMELDEVO.Success)
                    {
                        System.Windows.Forms.MessageBox.Show("Received negative response to command: " + msgMELDEVO.ToString());
                        return;
                    }

                    // Once the device accepts factory defaults or a restart, the connection is
                    // dropped by switching to Nothing.
                    if (data is MsgFactoryDefault || data is MsgRestart)
                    {
                        GlobalInfo.Mode = eMode.Nothing;
                        return;
                    }

                    ListItemBase treeModel = _modelConnected.Nodes[0] as ListItemBase;
                    // identDisplayGet names the answer that feeds the large display: measured
                    // value, min peak, max peak or peak difference. For ShowNothing it stays
                    // Unknown.
                    Identifier identDisplayGet = Identifier.Unknown;

                    switch (_displayMode)
                    {
                        case DisplayMode.MessWert:
                            identDisplayGet = Identifier.ChannelValueOutputUnit;
                            break;
                        case DisplayMode.MinWert:
                            identDisplayGet = Identifier.ChannelPeakValueUnitMin;
                            break;
                        case DisplayMode.MaxWert:
                            identDisplayGet = Identifier.ChannelPeakValueUnitMax;
                            break;
                        case DisplayMode.Bereich:
                            identDisplayGet = Identifier.ChannelPeakValueUnitDiff;
                            break;
                    }

                    // single commands from query process
                    //
                    foreach (KeyValuePair<Identifier, string> ret in
                        msgMELDEVO._mapAnswers)
                    {
                        // Each measured value is logged first while a recording is open, whatever
                        // the display mode.
                        if (ret.Key == Identifier.ChannelValueOutputUnit)
                        {
                            if (_record.IsOpen())
                            {
                                _record.Log(ret.Value);
                            }
                        }

                        // An overload value of 1 replaces the display with the red Overload text,
                        // unless the display is off. An overload answer skips all the handling in
                        // the else branch below.
                        if (ret.Key == Identifier.ChannelValueOverload)
                        {
                            if ("1" == ret.Value &&
                                _displayMode != DisplayMode.ShowNothing)
                            {
                                _EditMesswert.ForeColor = Color.FromArgb(255, 0, 0);

                                _EditMesswert.Text = LangMan.TranslateText("Overload","Text");
                            }
                        }
                        else
                        {
                            if (ret.Key == Identifier.Reset)
                            {
                                // Reset 1 shows the reset text through DisplayValue. Reset 0 in
                                // answer to a set command blanks the display until the next value
                                // arrives.
                                _resetMode = ("1" == ret.Value);
                                if (_resetMode)
                                {
                                    DisplayValue(0);
                                }
                                else
                                {
                                    if (msgMELDEVO.Set)
                                    {
                                        // clear reset displayed after writing parameter
                                        ThreadsafeDisplayValue("");
                                    }
                                }
                            }

                            if( ret.Key == Identifier.ChannelValueOutputUnit ) // save current value if it is not 0.0
                            {
                                // Device numbers use '.' as the decimal separator, so they are
                                // parsed with en-US culture and not the user's culture.
                                CultureInfo english = new CultureInfo("en-US", true);
                                float val = (float)double.Parse(ret.Value, english);
                                // Zero readings are skipped, so the measuring chain never receives
                                // 0 as its charge.
                                if (val != 0.0f)
                                {
                                    _lastChargeValue = val;
                                }
                            }

                            // In MessWert mode the measured value only feeds the display and does
                            // not reach the tree. Peak values in the other modes still go on to
                            // their tree items below.
                            if (ret.Key == identDisplayGet)
                            {
                                CultureInfo english = new CultureInfo("en-US", true);
                                _lastDisplayValue = double.Parse(ret.Value, english);
                                DisplayValue(_lastDisplayValue);
                                if( _displayMode == DisplayMode.MessWert )
                                        continue;
                            }

                            if (ret.Key == Identifier.EngineeringUnit)
                            {
                                // DeviceUnit is the suffix DisplayValue appends to every shown
                                // number.
                                ListItemBase.DeviceUnit = ret.Value;
                            }

                            if (ret.Key == Identifier.ChannelHPFList)
                            {
                                // The device's semicolon-separated list replaces the default
                                // choices; for example 'Off;0.15;1.5' becomes three entries.
                                ListItemCombo item = treeModel.FindItem(Identifier.ChannelHPF) as ListItemCombo;
                                if (null != item)
                                    item.DropdownItems = ret.Value.Split(new char[] { ';' });
                            }
                            else if (ret.Key == Identifier.ChannelLPFList)
                            {
                                ListItemCombo item = treeModel.FindItem(Identifier.ChannelLPF) as ListItemCombo;
                                if (null != item)
                                    item.DropdownItems = ret.Value.Split(new char[] { ';' });
                            }
                            else if (ret.Key == Identifier.ChannelGetLimitSwitchFirst)
                            {
                                // Limit switch and digital input answers only drive their LEDs and
                                // are not written to the tree, like the filter lists above.
                                ThreadsafeSetLed(eLED.G1, ("1" == ret.Value));
                            }
                            else if (ret.Key == Identifier.ChannelGetLimitSwitchSecond)
                            {
                                ThreadsafeSetLed(eLED.G2, ("1" == ret.Value));
                            }
                            else if (ret.Key == Identifier.DigitalInput)
                            {
                                ThreadsafeSetLed(eLED.E, ("1" == ret.Value));
                            }
                            else
                            {
                                // All remaining answers end up here: output LEDs and the parameter
                                // set first, then the tree update and the states that depend on
                                // it.
                                if (Identifier.DigitalOutput0Set == ret.Key)
                                {
                                    ThreadsafeSetLed(eLED.A1, ("1" == ret.Value));
                                }
                                if (Identifier.DigitalOutput1Set == ret.Key)
                                {
                                    ThreadsafeSetLed(eLED.A2, ("1" == ret.Value));
                                }
                                // Handled only once connected. During the read-out the mode is
                                // still Connecting, so _parameterSet stays 0 until a later poll
                                // answers.
                                if (Identifier.ParPacketSwitch == ret.Key &&  GlobalInfo.Mode == eMode.Connected)
                                {
                                    int PsVal = int.Parse(ret.Value);
                                    // A switch away from a known set, for example from 1 to 2,
                                    // raises _updateParameterSet. The PS2 LED call just below
                                    // clears it and re-reads the device, so the tree shows the new
                                    // set's values. A first answer after 0 only records the set.
                                    if (_parameterSet != 0 && _parameterSet != PsVal)
                                    {
                                        // no change of the values immediat
                                        // Needed: new packet exchange
                                        _updateParameterSet = true;
                                    }
                                    _parameterSet = PsVal;
                                    ThreadsafeSetLed(eLED.PS1, (ret.Value == "1"));
                                    ThreadsafeSetLed(eLED.PS2, (ret.Value == "2"));
                                }

                                // A confirmed streaming disable that did not come from the line
                                // recorder stops the line recorder. SetStreaming marks its own
                                // messages with _FromLineRec so they do not.
                                if (ret.Key == Identifier.DataStreamEnable && msgMELDEVO.Set)
                                {
                                    MsgDataStreamEnable edit = msgMELDEVO as MsgDataStreamEnable;
                                    if (edit != null && !edit._FromLineRec)
                                    {
                                        int iEnable = int.Parse(ret.Value);
                                        if (0 == iEnable)
                                        {
                                            _lineRecorder.Stop();
                                        }
                                    }
                                }

                                // An answer without a matching tree item is only traced.
                                ListItemBase item = treeModel.FindItem(ret.Key);
                                if (null == item)
                                {
                                    System.Diagnostics.Trace.TraceInformation("Item not found: " + ret.Key + " Value: " + ret.Value + " not set!");
                                }
                                else
                                {
                                    item.SetColValue(1, ret.Value, FormatHint.Device);
                                }

                                // conditional display
                                // 

                                // HoldOutput
                                if (Identifier.DigitalOutputMode0 == ret.Key || Identifier.DigitalOutputEnable0 == ret.Key)
                                {
                                    // Output 1's Set check is enabled only for mode 2 with enable
                                    // 1; it is re-evaluated when either value arrives. Output 2
                                    // follows below.
                                    string mode= treeModel.FindItem(Identifier.DigitalOutputMode0).GetColValue(1, FormatHint.Device);
                                    string enable = treeModel.FindItem(Identifier.DigitalOutputEnable0).GetColValue(1, FormatHint.Device);
                                    bool switchOn = (mode == "2" && enable == "1");
                                    treeModel.FindItem(Identifier.DigitalOutput0Set).Enable = switchOn;
                                }
                                if (Identifier.DigitalOutputMode1 == ret.Key || Identifier.DigitalOutputEnable1 == ret.Key)
                                {
                                    string mode = treeModel.FindItem(Identifier.DigitalOutputMode1).GetColValue(1, FormatHint.Device);
                                    string enable = treeModel.FindItem(Identifier.DigitalOutputEnable1).GetColValue(1, FormatHint.Device);
                                    bool switchOn = (mode == "2" && enable == "1");
                                    treeModel.FindItem(Identifier.DigitalOutput1Set).Enable = switchOn;
                                }

                                // autoscale
                                if (Identifier.AutoScaleAllowed== ret.Key)
                                {
                                    // Apply is enabled exactly when the device reports that
                                    // autoscaling is allowed.
                                    treeModel.FindItem(Identifier.AutoScalePerform).Enable = ("1" == ret.Value);
                                }

                                if (Identifier.DeviceName == ret.Key || Identifier.MACAddress == ret.Key)
                                {
                                    // A name or MAC answer updates the combobox entry, which
                                    // AdjustDeviceName does once both are known.
                                    AdjustDeviceName();
                                }

                                // calculate physical Value
                                if (Identifier.ChannelGainActual == ret.Key || Identifier.ChannelSensorSensitivity == ret.Key)
                                {
                                    // The physical gain is recomputed whenever gain or sensitivity
                                    // changes.
                                    CalcPhysicalScale();
                                }

                                // new system gain
                                if (msgMELDEVO.Set)
                                {
                                    // After the device accepts a new sensitivity or gain, the
                                    // resulting system gain is queried.
                                    if (Identifier.ChannelSensorSensitivity == ret.Key || Identifier.ChannelGainActual == ret.Key)
                                    {
                                        TcpIp.EnqueueMessage(new MsgChannelSysGain());
                                    }
                                }

                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception, such as a value that fails to parse, silently drops the rest
                    // of this message's answers.
                    return;
                }
            }
        }

        /// <summary>
        /// Physical gain is the actual gain divided by the sensor sensitivity: gain 100 with
        /// sensitivity 20 gives 5. An empty, unparsable or zero sensitivity, or an unparsable gain,
        /// leaves the item unchanged; the result is written in device format.
        /// </summary>
        void CalcPhysicalScale()
        {
            ListItemBase treeModel = _modelConnected.Nodes[0] as ListItemBase;
            string sensText = treeModel.FindItem(Identifier.ChannelSensorSensitivity).GetColValue(1, FormatHint.Device);
            string gainText = treeModel.FindItem(Identifier.ChannelGainActual).GetColValue(1, FormatHint.Device);

            if (sensText == "")
                return;
            float sens, gain;
            bool sensParsed = Transmute.StringToFloat(sensText, out sens, false);
            bool gainParsed = Transmute.StringToFloat(gainText, out gain, false);
            if (!sensParsed || !gainParsed || sens == 0.0f)
                return;
            float physGain = gain / sens;
            string physGainText = Transmute.FloatToString(physGain, false);
            treeModel.FindItem(Identifier.ChannelGainPhysical).SetColValue(1, physGainText, FormatHint.Device);
        }

        /// <summary>
        /// Raised when the TcpIp queue runs empty. Each tick queues one poll: extended status while
        /// the display is on, otherwise the parameter set for the PS LEDs.
        /// </summary>
        void EventTcpIpThreadIdle()
        {
            // every n'th second we get the complete tcp input data queue is empty
            // unless there was never any TCP data queued.

            if (_displayMode != DisplayMode.ShowNothing)
            {
                // this message will keep the connection
                // alive and update the display
                TcpIp.EnqueueMessage(new MsgChannelExtendedStatus());
            }
            else
            {
                // get new LED values
                TcpIp.EnqueueMessage(new MsgParPacketSwitch());
            }

            // if in serach mode for device we switch the colors of the LEDs
            if (_SwitchLEDColors)
            {
                // The code counts up, jumps from 4 to 5 and wraps from 6 to 1, so the codes sent
                // are 1, 2, 3, 5, 1, 2 and so on.
                _ColorValue++;
                if (_ColorValue == 4)
                {
                    _ColorValue = 5;
                }
                if (_ColorValue > 5)
                {
                    _ColorValue = 1;
                }
                TcpIp.EnqueueMessage(new MsgSetRGBLED(_ColorValue.ToString()));
            }
            else  // end mode and switch colors again back to black
            {
                // When identification ends, one final 0 is sent; after that, idle ticks send no
                // colour.
                if( _ColorValue != 0)
                {
                    _ColorValue = 0;
                    TcpIp.EnqueueMessage(new MsgSetRGBLED(_ColorValue.ToString()));
                }
            }
        }

        /// <summary>
        /// Show the comminucations list box
        /// </summary>
        /// <param name="sender">The control that provided the event </param>
        /// <param name="e">The event arguments.</param>
        private void showCommunicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the one dialog created in the constructor instead of creating a new one.
            if (_dlgCommunication.Visible)
            {
                _dlgCommunication.Hide();
            }
            else
            {
                _dlgCommunication.Show();
            }
        }

        /// <summary>
        /// Changes to a new display mode
        /// </summary>
        /// <param name="sender">The control that triggered the event.</param>
        /// <param name="e">The event arguments.</param>
        /// <remarks>
        /// Updates the persistent object and the display.
        /// </remarks>
        private void comboDisplayMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is cast straight to DisplayMode, so the combobox items must follow enum
            // order, with ShowNothing at index 0.
            _displayMode = (DisplayMode)comboDisplayMode.SelectedIndex;
            // GlobalInfo_EventModeChanged and the end-of-query handling read this key back.
            Storage.Instance.Write("DisplayMode", _displayMode.ToString());

            _EditMesswert.ForeColor = Color.FromArgb(0, 255, 0);
            if (DisplayMode.ShowNothing == _displayMode)
            {
                _EditMesswert.Text = LangMan.TranslateText("Off","Text");
            }
            else
            {
                _EditMesswert.Text = "";
            }
        }

        /// <summary>
        /// Switches a status LED on or off. 
        /// </summary>
        /// <param name="led">The identifier for the led to display. </param>
        /// <param name="on">Turns the led OFF/ON (true=ON)</param>
        /// <remarks>
        /// By default all controls are created by the main (form) thread, so calls from
        /// other threads are marshalled with Invoke.
        /// </remarks>
        void ThreadsafeSetLed(eLED led, bool on)
        {
            // Uses synchronous Invoke, so a caller on another thread waits until the LED is
            // switched.
            if (this.InvokeRequired)
            {
                SetLedCallback d = new SetLedCallback(ThreadsafeSetLed);
                Invoke(d, new object[] { led, on });
            }
            else
            {
                switch (led)
                {
                    // Each LED is two pictures at the same position, an on image and an off image,
                    // and exactly one of them is made visible.
                    case eLED.G1:
                        _LEDG1On.Visible = on;
                        _LEDG1Off.Visible = !on;
                        break;
                    case eLED.G2:
                        _LEDG2On.Visible = on;
                        _LEDG2Off.Visible = !on;
                        break;
                    case eLED.E:
                        _LEDEOn.Visible = on;
                        _LEDEOff.Visible = !on;
                        break;
                    case eLED.A1:
                        _LEDA1On.Visible = on;
                        _LEDA1Off.Visible = !on;
                        break;
                    case eLED.A2:
                        _LEDA2On.Visible = on;
                        _LEDA2Off.Visible = !on;
                        break;

                    case eLED.PS1:
                        _LEDPS1On.Visible = on;
                        _LEDPS1Off.Visible = !on;
                        break;
                    case eLED.PS2:
                        _LEDPS2On.Visible = on;
                        _LEDPS2Off.Visible = !on;
                        // The PS2 branch also consumes _updateParameterSet and re-reads the device
                        // after a parameter set switch reported by EventTcpIpMessagePerformed.
                        if (_updateParameterSet)
                        {
                            _updateParameterSet = false;
                            ReadDevice();
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Displays a value in processing or physical units. 
        /// </summary>
        /// <param name="val">The value to display. </param>
        /// <remarks>
        /// By default all controls are created by the main (form) thread, so calls from
        /// other threads are marshalled with Invoke.
        /// </remarks>
        void ThreadsafeDisplayValue(string val)
        {
            if (this.InvokeRequired)
            {
                DisplayValueCallback d = new DisplayValueCallback(ThreadsafeDisplayValue);
                Invoke(d, new object[] { val });
            }
            else
            {
                // Writes only while the display is on and a device address is set; otherwise the
                // current text stays.
                if (_displayMode != DisplayMode.ShowNothing && !String.IsNullOrEmpty(GlobalInfo.ConnectedIPAddress))
                {
                    _EditMesswert.ForeColor = Color.FromArgb(0, 255, 0);
                    _EditMesswert.Text = val; // "" is Reset = No info
                }
            }
        }

        /// <summary>
        /// Displays a value in either processing or physical units
        /// </summary>
        /// <param name="val">The value to display. </param>
        void DisplayValue(double val)
        {
            string format = "";
            string text = "";
            // In reset mode the reset text replaces any value.
            if (_resetMode)
            {
                ThreadsafeDisplayValue(LangMan.TranslateText("ResetMode","Text"));
                return;
            }
            // Fixed-point with _NoDigits decimals first; for example 12.3456 with 2 digits gives
            // '12.35'.
            format = "N" + _NoDigits.ToString();
            text = val.ToString(format); // for comparison

            // check for exponential notation
            if( val > 100000.0 || 0.0 == double.Parse(text) )
            {
                // Reached for values above 100000 or values that round to zero at this precision.
                // minus adds the sign character to the position check below.
                int minus = val < 0 ? 1 : 0;
                // General format with one more significant digit. With 4 digits, 123456.7 gives
                // '1.2346E+05'; E sits at index 6, which is not below 4 + 2, so the text stays as
                // it is.
                format = "G" + ( _NoDigits + 1).ToString();
                string generalText = val.ToString(format);
                int indexE = generalText.IndexOf("E");
                // If the part before E is shorter than _NoDigits + 2 characters (plus the sign),
                // zeros are inserted before E. With 4 digits, 0.000001234 gives '1.234E-06' with E
                // at 5, so one zero is added: '1.2340E-06'. With 0 digits no padding happens.
                if( indexE != -1 && _NoDigits > 0 && indexE < (_NoDigits + 2 + minus) )
                {
                    string sTemp = generalText.Substring(0, indexE);
                    for (int i = indexE; i < _NoDigits + 2 + minus; ++i)
                        sTemp += "0";
                    sTemp += generalText.Substring(indexE);
                    text = sTemp;
                }
            }
            // The number and the device unit are joined by one space.
            ThreadsafeDisplayValue(text + " " + ListItemBase.DeviceUnit);
            return;
        }

        /// <summary>
        /// Changes the display format for a value. 
        /// </summary>
        /// <param name="up">More or less decimal places. </param>
        void DigitsChange(bool up)
        {
            // The range is 0 to 4 decimals; a press past either end returns before anything is
            // stored.
            if (up && _NoDigits < 4)
            {
                _NoDigits++;
            }
            else if (!up && _NoDigits > 0) 
            {
                _NoDigits--;
            }
            else
            {
                return;
            }
            Storage.Instance.Write("NumberOfDigits", _NoDigits.ToString());
            // The last value is redrawn at once when connected with the display on.
            if (GlobalInfo.Mode == eMode.Connected && _displayMode != DisplayMode.ShowNothing)
            {
                DisplayValue(_lastDisplayValue);
            }
        }

        /// <summary>
        /// Handles the MouseClick event for the '+' button under display. (Custom behavior)
        /// </summary>
        /// <param name="sender">The control that generated the event. </param>
        /// <param name="e">The event arguments.</param>
        private void _btnDigitsPlus_MouseClick(object sender, MouseEventArgs e)
        {
            DigitsChange(true);
        }

        /// <summary>
        /// Handles the KeyDown event for the '+' button under display. (Custom behavior)
        /// </summary>
        /// <param name="sender">The control that generated the event. </param>
        /// <param name="e">The event arguments.</param>
        private void _btnDigitsPlus_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter and 32 is Space. Enter acts like a click, and Space toggles
            // reset/operate as it does on the form.
            if (13 == e.KeyValue)
            {
                DigitsChange(true);
            }
            else if (32 == e.KeyValue)
            {
                ToggleResetOperate();
            }
        }

        /// <summary>
        /// Handles the MouseClick event for the '-' button under display. (Custom behavior)
        /// </summary>
        /// <param name="sender">The control that generated the event. </param>
        /// <param name="e">The event arguments.</param>
        private void _btnDigitsMinus_MouseClick(object sender, MouseEventArgs e)
        {
            DigitsChange(false);
        }

        /// <summary>
        /// Handles the KeyDown event for the '-' button under display. (Custom behavior)
        /// </summary>
        /// <param name="sender">The control that generated the event. </param>
        /// <param name="e">The event arguments.</param>
        private void _btnDigitsMinus_KeyDown(object sender, KeyEventArgs e)
        {
            // Same key handling as the plus button: Enter removes a decimal, Space toggles
            // reset/operate.
            if (13 == e.KeyValue)
            {
                DigitsChange(false);
            }
            else if (32 == e.KeyValue)
            {
                ToggleResetOperate();
            }
        }

        /// <summary>
        /// Enables/disables UI elements based on the current mode. (Custom behavior)
        /// </summary>
        /// <param name="newMode">The current mode..</param>
        private void ShowDlgItems(eMode newMode)
        {
            // Every device-only menu item starts disabled, and each mode below enables its own
            // set.
            _menuItemDeviceIdentify.Enabled = false;
            _menuItemDeviceFactoryDefaults.Enabled = false;
            _menuItemDeviceReread.Enabled = false;
            _menuItemDeviceRestart.Enabled = false;
            _menuItemChangeParameterSet.Enabled = false;
            _menuItemDeviceRecordInterval.Enabled = false;
            _menuItemRecord.Enabled = false;

            _menuItemUDPNetworkConfig.Enabled = false;
            // The record picture follows the recorder's state in every mode.
            _pictureBoxRecord.Visible = _record.IsOpen();

            _EditMesswert.ForeColor = Color.FromArgb(0, 255, 0);

            switch (newMode)
            {
                case eMode.Nothing:
                    _groupBoxMeasurement.Enabled = false;
                    // Clearing the model empties the tree while there is neither device nor file.
                    _treeCtrl.Model = null;
                    _treeCtrl.Enabled = false;
                    _comboBoxIPAddresses.Enabled = true;
                    _menuItemFileOpen.Enabled = true;
                    _menuItemFileSaveAs.Enabled = false;
                    _menuItemUDPNetworkConfig.Enabled = true;

                    _EditMesswert.Text = LangMan.TranslateText("Offline", "Text");

                    // All seven LEDs are switched off when offline.
                    ThreadsafeSetLed(eLED.G1, false);
                    ThreadsafeSetLed(eLED.G2, false);
                    ThreadsafeSetLed(eLED.E, false);
                    ThreadsafeSetLed(eLED.A1, false);
                    ThreadsafeSetLed(eLED.A2, false);
                    ThreadsafeSetLed(eLED.PS1, false);
                    ThreadsafeSetLed(eLED.PS2, false);

                    break;

                // During Connecting the combobox is locked so no second connection can be started;
                // only the device items above change here.
                case eMode.Connecting:

                    _EditMesswert.Text = LangMan.TranslateText("Connecting", "Text");

                    _groupBoxMeasurement.Enabled = false;
                    _treeCtrl.Model = null;
                    _treeCtrl.Enabled = false;
                    _comboBoxIPAddresses.Enabled = false;
                    break;

                case eMode.Connected:
                    if (DisplayMode.ShowNothing == _displayMode)
                    {
                        _EditMesswert.Text = LangMan.TranslateText("Off", "Text");
                    }
                    else
                    {
                        _EditMesswert.Text = "";
                    }
                    _comboBoxIPAddresses.Enabled = true;
                    _groupBoxMeasurement.Enabled = true;
                    _treeCtrl.Model = _modelConnected;
                    _treeCtrl.Enabled = true;
                    _menuItemDeviceIdentify.Enabled = true;
                    // The identify and record captions show the current toggles, because this
                    // method runs again after each mode change and after each start or stop of
                    // recording.
                    _menuItemDeviceIdentify.Text = LangMan.GetMessageText(_SwitchLEDColors ? "End identify device" : "Begin identify device");
                    _menuItemDeviceFactoryDefaults.Enabled = true;
                    _menuItemDeviceReread.Enabled = true;
                    _menuItemDeviceRestart.Enabled = true;
                    _menuItemChangeParameterSet.Enabled = true;
                    _menuItemDeviceRecordInterval.Enabled = true;
                    _menuItemRecord.Enabled = true;
                    _menuItemFileOpen.Enabled = true;
                    _menuItemFileSaveAs.Enabled = true;
                    _menuItemRecord.Text = LangMan.GetMessageText(_record.IsOpen() ? "Stop record" : "Start record");

                    break;

                case eMode.FileOpen:

                    // The display shows the loaded file's name, and the measurement group stays
                    // disabled without a device.
                    _EditMesswert.Text = Path.GetFileName(_currentDoc);

                    _groupBoxMeasurement.Enabled = false;
                    _treeCtrl.Model = _modelFile;
                    _treeCtrl.Enabled = true;
                    _menuItemFileOpen.Enabled = true;
                    _menuItemFileSaveAs.Enabled = true;
                    _menuItemUDPNetworkConfig.Enabled = true;
                    _comboBoxIPAddresses.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Handles the _menuItemUDPNetworkConfig Button Click event. (Custom behavior)
        /// </summary>
        /// <param name="sender">The control that generated the event. </param>
        /// <param name="e">The event arguments.</param>
        private void _menuItemUDPNetworkConfig_Click(object sender, EventArgs e)
        {
            // After the scan, the combobox is rebuilt from storage and reset to entry 0 without
            // connecting.
            ModuleScan ms = new ModuleScan();
            ms.Run();
            ReadPossibleConnections();
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            DlgAbout aboutBox = new DlgAbout();
            aboutBox.ShowDialog();
        }

        private void menuItemMeasurementPath_Click(object sender, EventArgs e)
        {
            string txt = LangMan.TranslateText("Measurement Path","Text");
            FileUser.ChooseDirectory("MeasurementPath", txt );
        }

        /// <summary>
        /// Starts and/or stop measurement reading from the device.
        /// </summary>
        /// <param name="sender">The event that triggered the event.</param>
        /// <param name="e">The event arguments.</param>
        /// <remarks>
        /// Just like other software, when a recording opens, the UI only lets the user close it
        /// normally. The user has other pathways available to close a recording.
        /// </remarks>
        private void menuItemRecord_Click(object sender, EventArgs e)
        {
            // An open recording is stopped, and the menu item returns to the record icon and the
            // Start record text.
            if (_record.IsOpen()) // its open
            {
                _record.StopRecord();
                _menuItemRecord.Image = MELDEVO.Properties.Resources.RecordHS;
                _menuItemRecord.Text = LangMan.GetMessageText("Start record");
            }
            else
            {
                // Get a comment from the user.
                DlgComment commentDlg = new DlgComment();
                // Cancelling the comment dialog returns without refreshing the menu.
                DialogResult result = commentDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // read data from Device Name, Device Type and Serial-Number
                    string deviceName = ( _modelConnected.Nodes[0] as ListItemBase ).FindItem(Identifier.DeviceName).GetColValue(1, FormatHint.Local );
                    string measureUnit = (_modelConnected.Nodes[0] as ListItemBase).FindItem(Identifier.EngineeringUnit).GetColValue(1, FormatHint.Local);
                    string serialNumber = (_modelConnected.Nodes[0] as ListItemBase).FindItem(Identifier.SerialNumber).GetColValue(1, FormatHint.Local);
                    // The interval defaults to 1 second, which covers the 1 sec item; otherwise
                    // the checked item decides, for example 30 sec gives 30.0.
                    double interval = 1.0;
                    if (_menuItemIterval2sec.Checked)
                        interval = 2.0;
                    else if (_menuItemIterval4sec.Checked)
                        interval = 4.0;
                    else if (_menuItemIterval8sec.Checked)
                        interval = 8.0;
                    else if (_menuItemIterval30sec.Checked)
                        interval = 30.0;
                    else if (_menuItemIterval60sec.Checked)
                        interval = 60.0;
                    else if (_menuItemIterval120sec.Checked)
                        interval = 120.0;

                    // Icon and caption change only if StartRecord reports success.
                    if (_record.StartRecord(deviceName, measureUnit, serialNumber, commentDlg._textBoxComment.Text, interval))
                    {
                        _menuItemRecord.Image = MELDEVO.Properties.Resources.PauseHS;
                        _menuItemRecord.Text = LangMan.GetMessageText("Stop record");
                    }
                }
                else
                {
                    return;
                }
            }

            // Refreshes the record picture and the menu captions for the current mode.
            ShowDlgItems(GlobalInfo.Mode);
        }

        /// <summary>
        /// Written by DlgLanguage (shared with NorraVo); UpdateLanguage reads it back.
        /// </summary>
        public static string LanguageInSettings
        {
            set { Storage.Instance.Write("ActiveLanguage", value); }
        }

        /// <summary>
        /// F1 in the dialogs shared with NorraVo.
        /// </summary>
        public static void OnOpenHelp()
        {
            GlobalInfo.ShowHelp("HelpTopic_Unknown", true);
        }

        private void menuItemLanguage_Click(object sender, EventArgs e)
        {
            DlgLanguage dlgLanguage = new DlgLanguage();
            dlgLanguage.ShowDialog();

            // Runs whatever the dialog's result, reloading the language stored through
            // LanguageInSettings.
            UpdateLanguage();
        }

        /// <summary>
        /// Handles the menu item for opening a file
        /// </summary>
        private void menuItemFileOpen_Click(object sender, EventArgs e)
        {
            // The file tree is filled first, and the current mode then decides what happens with
            // it.
            if (openDeviceFile())
            {
                switch (GlobalInfo.Mode)
                {
                    case eMode.Nothing:
                        GlobalInfo.Mode = eMode.FileOpen;
                        break;

                    case eMode.Connecting:
                        // Not possible while a device is being contacted.
                        break;

                    case eMode.Connected:
                        // Update settings found in file
                        SendFileInfoToDevice();
                        break;

                    case eMode.FileOpen:
                        GlobalInfo.Mode = eMode.FileOpen;
                        break;
                }
            }
        }

        private void menuItemFileSaveAs_Click(object sender, EventArgs e)
        {
            // Saves the tree currently on screen; in Nothing or Connecting mode the menu item does
            // nothing here.
            switch (GlobalInfo.Mode)
            {
                case eMode.Connected:
                    saveDeviceFile("", _modelConnected.Nodes[0] as ListItemBase);
                    break;

                case eMode.FileOpen:
                    saveDeviceFile("", _modelFile.Nodes[0] as ListItemBase);
                    break;
            }
        }

        private void menuItemDeviceFactoryDefaults_Click(object sender, EventArgs e)
        {
            // ask question: very bad response when no new ip address
            DialogResult res = MsgBox.Show("Communication will close", "Question",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (res == DialogResult.Yes)
            {
                // Once the device accepts the command, EventTcpIpMessagePerformed switches to mode
                // Nothing.
                TcpIp.EnqueueMessage(new MsgFactoryDefault());
            }
        }

        private void menuItemDeviceRestart_Click(object sender, EventArgs e)
        {
            // ask question: very bad response when no new ip address
            DialogResult res = MsgBox.Show("Communication will close", "Question",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (res == DialogResult.Yes)
            {
                // As with factory defaults, an accepted restart drops the connection through
                // EventTcpIpMessagePerformed.
                TcpIp.EnqueueMessage(new MsgRestart());
            }
        }

        private void _menuItemHelpTrack_Click(object sender, EventArgs e)
        {
            // Toggles help tracking and shows the state as the menu check mark.
            GlobalInfo.TrackHelp = !GlobalInfo.TrackHelp;
            _menuItemHelpTrack.Checked = GlobalInfo.TrackHelp;
        }

        private void _menuItemHelpOpen_Click(object sender, EventArgs e)
        {
            GlobalInfo.ShowHelp("HelpTopic_OpenHelp", true);
        }

        private void _menuItemHelpFirstSteps_Click(object sender, EventArgs e)
        {
            GlobalInfo.ShowHelp("HelpTopic_FirstSteps", true);
        }

        /// <summary>
        /// Runs on the background thread started by _comboBoxIPAddresses_SelectedIndexChanged, so
        /// the UI keeps responding while the connection is made.
        /// </summary>
        private void ConnectToDeviceThreadProc()
        {
            // An empty address, from entry 0, just switches to offline.
            if (String.IsNullOrEmpty(GlobalInfo.ConnectedIPAddress))
            {
                GlobalInfo.Mode = eMode.Nothing;
            }
            else
            {
                // Only Connecting here; Connected follows when the MsgEndQuery queued by
                // ReadDevice comes back.
                GlobalInfo.Mode = eMode.Connecting;

                // Establish the connection
                // 
                if (TcpIp.Connect(GlobalInfo.ConnectedIPAddress, 23))
                {
                    // read data from device
                    ReadDevice();
                }
                else
                {
                    // On failure the address is cleared before the message box, and the mode
                    // returns to Nothing.
                    GlobalInfo.ConnectedIPAddress = String.Empty;
                    MsgBox.Show("Failed to connect!", "Error");
                    GlobalInfo.Mode = eMode.Nothing;
                }
            }
        }

        /// <summary>
        /// Create a string representation of the IP address and module name
        /// </summary>
        /// <param name="ipAddress">The IP (or Nic) address of interest.</param>
        /// <param name="deviceName">The streinig devicename </param>
        /// <returns>Combined string, IP address and module name</returns>
        private string ModuleDescription(string ipAddress, string deviceName)
        {
            // Joins address and name with five spaces and brackets.
            // _comboBoxIPAddresses_SelectedIndexChanged takes the text before the first space as
            // the address, and GetSelectedModuleName takes the text inside the brackets. Both
            // empty gives the translated Not connected text.
            if (ipAddress == "" && deviceName == "")
            {
                return LangMan.TranslateText("Not connected", "Text");
            }
            else
            {
                if (ipAddress != "")
                {
                    if (deviceName == "")
                    {
                        return ipAddress + "     [" + LangMan.TranslateText("Unknown device", "Text") + "]";
                    }
                    else
                    {
                        return ipAddress + "     [" + deviceName + "]";
                    }
                }
                else if (deviceName != "")
                {
                    // A name without an address uses the currently connected address, which is how
                    // AdjustDeviceName calls it.
                    return GlobalInfo.ConnectedIPAddress + "     [" + deviceName + "]";
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Reads Nics with a MELDEVO device connected to the Network
        /// </summary>
        private void ReadPossibleConnections()
        {
            // Scan results are stored as ';'-separated entries whose second and third fields are
            // address and name.
            List<String> modules = Storage.Instance.GetList( "Modules" );
            List<String> ips = new List<String>();

            // The guard flag stays set until entry 0 is selected at the end, so rebuilding the
            // list starts no connection.
            _comboBoxIPAddressesInProgramChange = true;
            _comboBoxIPAddresses.Items.Clear();
            _comboBoxIPAddresses.Items.Add(ModuleDescription("", ""));

            // read MELDEVO devices of scan operation
            foreach (String module in modules)
            {
                try
                {
                    String ip, name;
                    // An entry with fewer than three fields throws here and is skipped.
                    ip = module.Split(';')[1];
                    name = module.Split(';')[2];
                    _comboBoxIPAddresses.Items.Add(ModuleDescription(ip, name));
                    ips.Add(ip);
                }
                catch
                {
                }

            }

            // read device added manualy
            List<String> ExternalModules = Storage.Instance.GetList("ExternalModules");
            foreach (String ip in ExternalModules)
            {
                try
                {
                    // Manually added addresses appear once, and not at all if the scan list
                    // already has them; they show as unknown device.
                    if( !ips.Contains(ip ))
                    {
                        ips.Add(ip);
                        _comboBoxIPAddresses.Items.Add(ModuleDescription(ip, ""));
                    }
                }
                catch
                {
                }

            }

            _comboBoxIPAddresses.SelectedIndex = 0;
            _comboBoxIPAddressesInProgramChange = false;
        }

        /// <summary>
        /// Updates the display in the combobox spinner with the current MELDEVO device name
        /// </summary>
        private void AdjustDeviceName()
        {
            // Calls from other threads are marshalled with Invoke, and an exception from that call
            // is swallowed.
            if (this.InvokeRequired)
            {
                VoidCallback d = new VoidCallback(AdjustDeviceName);
                try
                {
                    Invoke(d);
                }
                catch (Exception)
                {
                    // Catch exception occurring if exiting from the Linienschreiber
                }
            }
            else
            {
                ListItemBase treeModel = _modelConnected.Nodes[0] as ListItemBase;
                string deviceName = treeModel.FindItem(Identifier.DeviceName).GetColValue(1, FormatHint.Device);
                string mac = treeModel.FindItem(Identifier.MACAddress).GetColValue(1, FormatHint.Device);

                // Waits until both the name and the MAC address are known.
                if (deviceName == "" || mac == "")
                    return;
                
                _comboBoxIPAddressesInProgramChange = true;

                // change ip description text with module name
                int index = _comboBoxIPAddresses.SelectedIndex;
                _comboBoxIPAddresses.Items.RemoveAt(index);
                _comboBoxIPAddresses.Items.Insert(index, ModuleDescription("", deviceName));
                _comboBoxIPAddresses.SelectedIndex = index;

                _comboBoxIPAddressesInProgramChange = false;
            }
        }

        /// <summary>
        /// Finds the module name in the combobox spinner
        /// </summary>
        /// <returns>Module name</returns>
        private string GetSelectedModuleName()
        {
            int index = _comboBoxIPAddresses.SelectedIndex;
            // Entry 0 and no selection both give an empty name.
            if (index == -1 || index == 0)
                return "";
            string text = _comboBoxIPAddresses.Items[index].ToString();
            string deviceName = "";
            Int32 end = text.IndexOf('[');
            // Example: for 'X     [AB]' the '[' is at index 6 and the text is 10 long, so
            // Substring(7, 2) gives 'AB' without the closing bracket. Entries without a bracket
            // give an empty name.
            if (end > -1 && end < text.Length-2)
                deviceName = text.Substring(end + 1, text.Length - end - 2);
            return deviceName;
        }

        private void _comboBoxIPAddresses_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made by code carry the guard flag and are ignored here.
            if (_comboBoxIPAddressesInProgramChange)
                return;

            Int32 index = _comboBoxIPAddresses.SelectedIndex; // not connected
            if (index == -1 || index == 0)
            {
                GlobalInfo.ConnectedIPAddress = string.Empty;
            }
            else
            {
                // extract only IP string
                string text = _comboBoxIPAddresses.Items[index].ToString();
                // Entries start with the address followed by spaces, so the first word is the
                // address.
                char[] spc = { ' ' };
                String[]  words = text.Split(spc, StringSplitOptions.RemoveEmptyEntries);
                GlobalInfo.ConnectedIPAddress = words[0];
            }

            // Every user selection, entry 0 included, starts a new background thread; IsBackground
            // lets the application exit without waiting for it.
            Thread cthread = new Thread(ConnectToDeviceThreadProc);
            cthread.Name = "ConnectToDevice";
            cthread.IsBackground = true;
            cthread.Start();
        }

        void Inst_EventThreadDead()
        {
            // A dead TcpIp thread ends a live connection by switching to Nothing; in other modes
            // it changes nothing.
            if (GlobalInfo.Mode == eMode.Connected)
            {
                GlobalInfo.Mode = eMode.Nothing;
            }
        }

        /// <summary>
        /// Switch between reset and operate mode
        /// </summary>
        public void ToggleResetOperate()
        {
            // Only while connected and not editing a tree cell, so Space typed into an editor does
            // not toggle. It sends the opposite of the last Reset answer; _resetMode changes only
            // when the device answers.
            if (GlobalInfo.Mode == eMode.Connected &&
                !_treeCtrl.InEditMode)
            {
                MsgReset msg = new MsgReset();
                msg.SetMessage(_resetMode ? "0" : "1", Identifier.Reset);
                TcpIp.EnqueueMessage(msg);
            }
        }

        /// <summary>
        /// Reads keyboard settings: spacebar (start stop), f1 (help)
        /// </summary>
        /// <param name="sender">The control the event was activated on. </param>
        /// <param name="e">The event arguments.</param>
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            // With KeyPreview set, Space and F1 reach this handler before the focused control
            // handles them.
            if (Keys.Space == e.KeyData)
            {
                ToggleResetOperate();
            }
            else if (Keys.F1 == e.KeyData)
            {
                GlobalInfo.ShowHelp("HelpTopic_OnF1", true);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void menuItemIterval_Click(object sender, EventArgs e)
        {
            // Each interval item is checked only if it is the sender, so the items act as a radio
            // group; menuItemRecord_Click reads the check marks.
            _menuItemIterval1sec.Checked = _menuItemIterval1sec == sender;
            _menuItemIterval2sec.Checked = _menuItemIterval2sec == sender;
            _menuItemIterval4sec.Checked = _menuItemIterval4sec == sender;
            _menuItemIterval8sec.Checked = _menuItemIterval8sec == sender;
            _menuItemIterval30sec.Checked = _menuItemIterval30sec == sender;
            _menuItemIterval60sec.Checked = _menuItemIterval60sec == sender;
            _menuItemIterval120sec.Checked = _menuItemIterval120sec == sender;
        }

        void _treeCtrl_ColumnWidthChanged(object sender, TreeColumnEventArgs e)
        {
            // Stores the changed column's width and both overlap values under the keys the
            // constructor reads back.
            Storage.Instance.Write("ColumnWidthName_" + e.Column.Name, e.Column.AbsoluteWidth.ToString());
            Storage.Instance.Write("ColumnWidthOverlapFixed", _treeCtrl.ColOverlapFixed.ToString());
            Storage.Instance.Write("ColumnWidthOverlapVariable", _treeCtrl.ColOverlapVariable.ToString());
        }

        private void _groupBoxDevice_Enter(object sender, EventArgs e)
        {

        }

        private void _labelAddress_Click(object sender, EventArgs e)
        {

        }

        private void _labelLimits_Click(object sender, EventArgs e)
        {

        }

        private void FormMain_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Called by the line recorder before streaming. It fills the ref parameters with module
        /// name, own port and address, unit and rate, and returns false when no stored adapter is
        /// found or the user keeps the current stream.
        /// </summary>
        public bool PrepareStreaming(ref string moduleName, ref int p_portOwn, ref byte[] p_ipAddressOwn, ref string p_engineeringUnit, ref float p_streamingRate)
        {
            moduleName = GetSelectedModuleName();
            ListItemRoot RootItem = _modelConnected.Root.Nodes[0] as ListItemRoot;
            MELDEVO.Network.INicInfo nic =GetCurrentNic();
            // Without the stored adapter there is no own address for the stream to go to.
            if (nic == null) return false;
            // Port and enable state come from the connected tree.
            string port = RootItem.GetItemValue(Identifier.DataStreamPort, Identifier.Unknown, "");
            string Enable = RootItem.GetItemValue(Identifier.DataStreamEnable, Identifier.Unknown, "");

            // Any enable value other than 0, an empty one included, means the device may be
            // streaming; the user is asked before it is interrupted.
            if (Enable != "0") // expection when software is already connected
            {
                string DestAddr = RootItem.GetItemValue(Identifier.DataStreamAddress, Identifier.Unknown, "");
                string warning = "";
                string caption = LangMan.TranslateText("Interrupt streaming?", "Text");
                // The wording depends on whether the stream already targets this computer's
                // adapter address.
                if (DestAddr == nic.IpAddressString)
                {
                    string s = LangMan.TranslateText("The MELDEVO600 device is currently streaming to the port ", "Text");
                    string e = LangMan.TranslateText(". Do you want to interrupt streaming?", "Text");
                    warning = s + port + e;
                }
                else
                {
                    string s = LangMan.TranslateText("The MELDEVO600 device is currently streaming to a computer with the IP address ", "Text");
                    string e = LangMan.TranslateText(". Do you want to interrupt streaming?", "Text");
                    warning = s + DestAddr + e;
                }

                if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(warning, caption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                {
                    return false;
                }
            }
            // get ownp ip address and port and start streaming

            SetStreaming(false);

            // Streaming is switched off first, and then the device is pointed at this computer's
            // address on the configured port.
            TcpIp.EnqueueMessage(new MsgDataStreamTarget(nic.IpAddressString, port));

            // A non-numeric port leaves p_portOwn at 0.
            int.TryParse(port, out p_portOwn);
            p_ipAddressOwn = nic.IpAddress;

            // engineering unit
            p_engineeringUnit = (_modelConnected.Nodes[0] as ListItemBase).FindItem(Identifier.EngineeringUnit).GetColValue(1, FormatHint.Local);

            
            // update rate
            string rate = RootItem.GetItemValue(Identifier.DataStreamRate, Identifier.Unknown, "");
            // The rate is parsed as a device-format string into p_streamingRate.
            Transmute.StringToFloat(rate, out p_streamingRate, ConversionHint.StringIsDevice);
            return true;
        }

        /// <summary>
        /// Activates of diactivates streaming from the device to the target
        /// </summary>
        /// <param name="bOn"></param>
        public void SetStreaming( bool bOn )
        {
            // _FromLineRec marks the message, so EventTcpIpMessagePerformed does not stop the line
            // recorder when this change is confirmed.
            string val = "1";
            if( !bOn )
                val = "0";
            MsgDataStreamEnable s = new MsgDataStreamEnable();
            s._FromLineRec = true;
            s.SetMessage(val, Identifier.DataStreamEnable);
            TcpIp.EnqueueMessage(s);
        }

        MELDEVO.Network.INicInfo GetCurrentNic()
        {
            // The adapter is looked up by the MAC address stored under Nic_MacAddress; when no
            // adapter matches, the result is null.
            string MacAddress = MELDEVO.Persistence.Storage.Instance.Read("Nic_MacAddress", String.Empty);
            MELDEVO.Network.NicInfo info = null;

            NetworkDetection nd = new NetworkDetection();
            if (nd.GetNICInfo(MacAddress, out info))
                return info;
            return null;
        }

        private void _linienschreiberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _lineRecorder.MenueClicked();
        }
        /// <summary>
        /// Change Parameterset
        /// </summary>
        /// <param name="sender">Original sender</param>
        /// <param name="e">Event reason</param>
        private void _menuItemChangeParameterSet_Click(object sender, EventArgs e)
        {
            // Switches between sets 1 and 2. With set 0, meaning none reported yet, nothing is
            // sent.
            if (_parameterSet == 1)
                _parameterSet = 2;
            else if (_parameterSet == 2)
                _parameterSet = 1;
            else 
                return;
            MsgParPacketSwitch s = new MsgParPacketSwitch( _parameterSet.ToString() );
            // ReadDevice is queued behind the switch message. Because _parameterSet already holds
            // the new set, the next ParPacketSwitch answer does not trigger another re-read.
            TcpIp.EnqueueMessage(s);

            // read all new parameters from the current selected Parameterset
            ReadDevice();
        }

        /// <summary>
        /// Switches flashing  of the LEDs on/off if in search mode for this device
        /// </summary>
        /// <param name="sender">Original sender</param>
        /// <param name="e">Event reason</param>
        private void _menuItemDeviceIdentify_Click(object sender, EventArgs e)
        {
            // The idle handler reads this flag on every tick, and the caption shows what the next
            // click will do.
            _SwitchLEDColors = !_SwitchLEDColors;
            _menuItemDeviceIdentify.Text = LangMan.GetMessageText(_SwitchLEDColors ? "End identify device" : "Begin identify device");
        }

        /// <summary>
        /// Save user information when closing
        /// </summary>
        /// <param name="sender">Original sender</param>
        /// <param name="e">Event reason</param>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Writes the window settings, then calls Persist on the storage at every close.
            Storage.Instance.WriteFormSettings(this);
            Storage.Instance.Persist();
        }


    }
}
