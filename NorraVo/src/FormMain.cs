/*
 * Main window of the updater: it scans the network for modules, lists the distinct hardware
 * versions found, shows the modules of the selected version in a tree grouped by firmware version,
 * and upgrades the checked modules. Scan disables the menu and scan button, clears both views and
 * calls _ModuleScan.Run. Results come back through the ScanStep and ScanReady events, which may
 * fire on another thread and are marshalled to the UI thread. ScanReady stores the list in
 * _moduleList, fills the list view and selects its first row, which drives
 * SelectedHardwareVersionChanged and FillTreeView. The upgrade reads its targets from the checked
 * nodes of the tree model, and the language and column widths are kept in Properties.Settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using MELDEVO.Controls.Tree;
using MELDEVO.Controls.Tree.NodeControls;
using MELDEVO.Language;
using MELDEVO.Network.UDP;
using MELDEVO.Persistence;
using NorraVo.Dialogs;
using NorraVo.HexFile;
using Timer=System.Timers.Timer;

namespace NorraVo
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Latest scan result, replaced only in _moduleScan_ScanReady; it stays null until the
        /// first scan completes, and FillTreeView leaves the tree empty while it is null.
        /// </summary>
        private ListModuleInfo _moduleList = null;

        /// <summary>
        /// Created once in the constructor; its events are subscribed in FormMain_Load and removed
        /// in FormMain_FormClosed, and its CurrentNic is handed to each Upgrade.
        /// </summary>
        private readonly ModuleScan _ModuleScan;

        /// <summary>
        /// Language files and the help file are both looked up in the executable's folder.
        /// </summary>
        private string LanguageAndHelpFilePath
        {
            get { return Application.StartupPath; }
        }

        public FormMain()
        {
            // Must run first, since every following call works on the form or on controls created
            // here.
            InitializeComponent();
            LangMan.Init(@"SELDAVIK_MELDEVO600_Updater", LanguageInSettings, LanguageAndHelpFilePath, @"lang_??.xml");
            Storage.Init(Application.ProductName, false);
            Storage.Instance.ReadFormSettings(this);

            _ModuleScan = new ModuleScan(String.Empty);

            UpdateLanguage();

            // Replaces the designer widths with the saved ones by column index; an index outside 0
            // to 2 keeps its designer width.
            foreach (TreeColumn column in treeViewModules.Columns)
            {
                switch (column.Index)
                {
                    case 0:
                        column.AbsoluteWidth = ColumnWidthFirmwareModule;
                        break;
                    case 1:
                        column.AbsoluteWidth = ColumnWidthMACAddress;
                        break;
                    case 2:
                        column.AbsoluteWidth = ColumnWidthUpgrade;
                        break;
                }
            }
            treeViewModules.UpdateColumnWidth();
            // Attached only after widths are restored, so the restore above is not routed through
            // the saving handler.
            treeViewModules.ColumnWidthChanged += treeViewModules_ColumnWidthChanged;
        }

        /// <summary>
        /// With nothing selected yet, SelectedHardwareVersionChanged leaves the tree untouched,
        /// disables the upgrade button and hides the version hint.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            _ModuleScan.ScanStep += _moduleScan_ScanStep;
            _ModuleScan.ScanReady += _moduleScan_ScanReady;

            SelectedHardwareVersionChanged();
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            treeViewModules.ColumnWidthChanged -= treeViewModules_ColumnWidthChanged;
            _ModuleScan.ScanStep -= _moduleScan_ScanStep;
            _ModuleScan.ScanReady -= _moduleScan_ScanReady;

            // Form settings are written and persisted only after the scan events are detached.
            Storage.Instance.WriteFormSettings(this);
            Storage.Instance.Persist();
        }

        /// <summary>
        /// Each access builds a fresh Settings object; a failing read falls back to "English", and
        /// a failing assignment is ignored but Save still runs. Being static, it is usable without
        /// a form instance.
        /// </summary>
        public static String LanguageInSettings
        {
            get
            {
                var mySettings = new Properties.Settings();
                try
                {
                    return mySettings.Language;
                }
                catch
                {
                    return @"English";
                }
            }
            set
            {
                var mySettings = new Properties.Settings();
                try
                {
                    mySettings.Language = value;
                }
                catch
                {
                }
                mySettings.Save();
            }
        }

        /// <summary>
        /// Same pattern as LanguageInSettings, with a fallback of 200 that matches the designer
        /// width; each assignment saves the settings at once.
        /// </summary>
        private int ColumnWidthFirmwareModule
        {
            get
            {
                var mySettings = new Properties.Settings();
                try
                {
                    return mySettings.ColumnWidthFirmwareModule;
                }
                catch
                {
                    return 200;
                }
            }
            set
            {
                var mySettings = new Properties.Settings();
                try
                {
                    mySettings.ColumnWidthFirmwareModule = value;
                }
                catch
                {
                }
                mySettings.Save();
            }
        }

        /// <summary>
        /// Same pattern, fallback 200.
        /// </summary>
        private int ColumnWidthMACAddress
        {
            get
            {
                var mySettings = new Properties.Settings();
                try
                {
                    return mySettings.ColumnWidthMACAddress;
                }
                catch
                {
                    return 200;
                }
            }
            set
            {
                var mySettings = new Properties.Settings();
                try
                {
                    mySettings.ColumnWidthMACAddress = value;
                }
                catch
                {
                }
                mySettings.Save();
            }
        }

        /// <summary>
        /// Same pattern, fallback 120.
        /// </summary>
        private int ColumnWidthUpgrade
        {
            get
            {
                var mySettings = new Properties.Settings();
                try
                {
                    return mySettings.ColumnWidthUpgrade;
                }
                catch
                {
                    return 120;
                }
            }
            set
            {
                var mySettings = new Properties.Settings();
                try
                {
                    mySettings.ColumnWidthUpgrade = value;
                }
                catch
                {
                }
                mySettings.Save();
            }
        }

        /// <summary>
        /// Uses the same index-to-setting mapping as the constructor loop, so every width change of
        /// the three columns is saved immediately.
        /// </summary>
        private void treeViewModules_ColumnWidthChanged(object sender, TreeColumnEventArgs e)
        {
            switch (e.Column.Index)
            {
                case 0:
                    ColumnWidthFirmwareModule = e.Column.AbsoluteWidth;
                    break;
                case 1:
                    ColumnWidthMACAddress = e.Column.AbsoluteWidth;
                    break;
                case 2:
                    ColumnWidthUpgrade = e.Column.AbsoluteWidth;
                    break;
            }
        }

        #region GUI methodes

        private void UpdateLanguage()
        {
            // Loads the language named in settings, then translates this and every other open
            // form.
            LangMan.LoadLanguageFile(LanguageInSettings);
            LangMan.Attach(this);
            LangMan.TranslateAllOpenForms();

            var assembly = Assembly.GetExecutingAssembly();
            foreach (object attribute in assembly.GetCustomAttributes(false))
            {
                var fileAttribute = attribute as AssemblyFileVersionAttribute;
                if (fileAttribute != null)
                {
                    Text += " V" + fileAttribute.Version;
                }
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlgAbout = new DlgAbout();
            dlgAbout.ShowDialog();
        }

        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlgLanguage = new DlgLanguage();
            // UpdateLanguage runs whatever the dialog returns, re-reading the language from
            // settings.
            dlgLanguage.ShowDialog();
            UpdateLanguage();
        }

        #endregion

        #region Scan

        private void buttonScan_Click(object sender, EventArgs e)
        {
            Scan();
        }

        private void scanForModulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Scan();
        }

        /// <summary>
        /// Runs on the UI thread; the controls disabled here are re-enabled only in
        /// _moduleScan_ScanReady.
        /// </summary>
        private void Scan()
        {
            EnableGUIMethods(false);
            progressBarScan.Visible = true;
            // Progress values must stay within 0 to 3, the designer Maximum.
            progressBarScan.Value = 0;

            // Clearing the list after EnableGUIMethods(false) means any tree refill triggered
            // there is discarded by the Model reset below.
            listViewHardwareVersions.Items.Clear();
            treeViewModules.Model = null;
            _ModuleScan.Run();
        }

        /// <summary>
        /// enables and disables all GUI elements which have to wait for results of ModuleScan
        /// </summary>
        /// <param name="enable"></param>
        private void EnableGUIMethods(bool enable)
        {
            menuStrip.Enabled = enable;
            buttonScan.Enabled = enable;

            // The upgrade button is not switched by enable; its state always follows the selected
            // hardware version.
            SelectedHardwareVersionChanged();
        }

        private void _moduleScan_ScanStep(int i)
        {
            // When raised off the UI thread, the handler re-posts itself with BeginInvoke, which
            // does not wait, and the posted call takes the else branch.
            if (InvokeRequired)
            {
                var d = new ModuleScan.ScanStepEventHandler(_moduleScan_ScanStep);
                BeginInvoke(d, new object[] {i});
            }
            else
            {
                progressBarScan.Value = i;
            }
        }

        private void _moduleScan_ScanReady(ListModuleInfo listModuleInfos)
        {
            // Same marshalling as _moduleScan_ScanStep, so the list view and tree are only touched
            // on the UI thread.
            if (InvokeRequired)
            {
                var d = new ModuleScan.ScanReadyEventHandler(_moduleScan_ScanReady);
                BeginInvoke(d, new object[] {listModuleInfos});
            }
            else
            {
                _moduleList = listModuleInfos;
                progressBarScan.Value = 0;

                // get all available hardware versions
                var availableHardwareVersions = new List<string>();
                // Keeps the order of first appearance without sorting; versions "3.1", "2.0",
                // "3.1" give the rows "3.1" and "2.0".
                foreach (ModuleInfo moduleInfo in listModuleInfos)
                {
                    if (!availableHardwareVersions.Contains(moduleInfo.HardwareVersion))
                    {
                        availableHardwareVersions.Add(moduleInfo.HardwareVersion);
                    }
                }
                listViewHardwareVersions.Items.Clear();

                // add all found hardware versions to the list view
                foreach (string hardwareVersion in availableHardwareVersions)
                {
                    listViewHardwareVersions.Items.Add(hardwareVersion);
                    // Index of the row just added, used to attach its second column.
                    int listItem = listViewHardwareVersions.Items.Count - 1;
                    string updatePossible = LangMan.TranslateText("No","Text");
                    if (HardwareVersionIsCompatible(hardwareVersion))
                    {
                        updatePossible = LangMan.TranslateText("Yes", "Text");
                        
                    }
                    // The second column shows the translated "Yes" or "No"; with the example
                    // above, "3.1" gets Yes and "2.0" gets No.
                    listViewHardwareVersions.Items[listItem].SubItems.Add(updatePossible);
                }
                listViewHardwareVersions.Focus();
                // Selecting the first row raises SelectedIndexChanged, which fills the tree; with
                // no modules found nothing is selected and the tree stays empty.
                if (listViewHardwareVersions.Items.Count > 0)
                    listViewHardwareVersions.Items[0].Selected = true;

                EnableGUIMethods(true);
            }
        }

        #endregion

        private void changeNetworkAdapterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string nic = String.Empty;
            // Only a true result clears the views; _moduleList keeps the previous scan.
            if (_ModuleScan.ChangeNIC(nic))
            {
                listViewHardwareVersions.Items.Clear();
                treeViewModules.Model = null;
            }
        }

        #region HardwareVersions

        private string SelectedHardwareVersion
        {
            get
            {
                // Only a single selection counts, since MultiSelect is off; otherwise callers get
                // an empty string meaning nothing selected.
                if (listViewHardwareVersions != null && listViewHardwareVersions.SelectedItems.Count == 1)
                {
                    return listViewHardwareVersions.SelectedItems[0].Text;
                }
                // else
                return String.Empty;
            }
        }

        private bool HardwareVersionIsCompatible(string hardwareVersion)
        {
            // Tests just the first character: "3.2" and "30" pass, "2.9" fails, and null or empty
            // fails before Substring is reached.
            return !String.IsNullOrEmpty(hardwareVersion) && ("3" == hardwareVersion.Substring(0, 1));
        }

        #endregion

        private void listViewHardwareVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedHardwareVersionChanged();
        }

        private void listBoxHardwareVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedHardwareVersionChanged();
        }

        /// <summary>
        /// Called on load, on each enable or disable and on each selection change; the hint label
        /// shows only for a selected, incompatible version.
        /// </summary>
        private void SelectedHardwareVersionChanged()
        {
            FillTreeView(SelectedHardwareVersion);
            buttonUpgrade.Enabled = HardwareVersionIsCompatible(SelectedHardwareVersion);
            labelVersionInformation.Visible = !String.IsNullOrEmpty(SelectedHardwareVersion) &&
                                              !(HardwareVersionIsCompatible(SelectedHardwareVersion));
        }

        #region FillTreeView

        private void FillTreeView(string hardwareVersion)
        {
            // Returns before the Model reset, so an empty selection leaves the current tree as it
            // is.
            if (String.IsNullOrEmpty(hardwareVersion))
            {
                return;
            }
            treeViewModules.Model = null;
            if (_moduleList == null)
            {
                return;
            }
            // add all found firmware versions with the selected hardware version to the tree view
            var firmwareVersions = new List<string>();
            foreach (ModuleInfo moduleInfo in _moduleList)
            {
                if ((moduleInfo.HardwareVersion == hardwareVersion) &&
                    (!firmwareVersions.Contains(moduleInfo.FirmwareVersion)))
                {
                    firmwareVersions.Add(moduleInfo.FirmwareVersion);
                }
            }
            // Sorted as strings with the default comparer, so "10.0" comes before "9.0".
            firmwareVersions.Sort();

        
            var model = new TreeModel();
            foreach (string firmwareVersion in firmwareVersions)
            {
                // A second pass per firmware version collects the modules matching both hardware
                // and firmware version as child nodes.
                var instances = new List<ListItem>();
                foreach (ModuleInfo moduleInfo in _moduleList)
                {
                    if ((moduleInfo.HardwareVersion == hardwareVersion) &&
                        (moduleInfo.FirmwareVersion == firmwareVersion))
                    {
                        instances.Add(new ListItem(moduleInfo.ModuleName, moduleInfo.MacAddress));
                    }
                }
                // The bool argument is true when exactly one module has this firmware version.
                var firmwareNode = new ListItem(firmwareVersion, instances.Count == 1);
                foreach (ListItem instance in instances)
                {
                    firmwareNode.Nodes.Add(instance);
                }
                // Each firmware node is expanded so its modules are visible without clicking.
                firmwareNode.Expanded = true;
                model.Nodes.Add(firmwareNode);
            }            

            treeViewModules.Model = model;
        }

        #endregion

        #region Upgrade

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            StartFirmwareUpgrade();
        }

        private void upgradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartFirmwareUpgrade();
        }

        /// <summary>
        /// the ListModuleUpgradeInfos class containg several ModuleUpgradeInfo instanced corresponding
        /// to the checked state of the modules in the treeview
        /// </summary>
        private ListModuleUpgradeInfo ListModuleUpgradeInfos
        {
            // Rebuilt on every access; it walks just two levels, firmware nodes and their module
            // children, and only a module's own Checked state counts.
            get
            {
                var listModuleUpgradeInfos = new ListModuleUpgradeInfo();
                foreach (ListItem firmwareItem in (treeViewModules.Model as TreeModel).Nodes)
                {
                    foreach (ListItem moduleItem in firmwareItem.Nodes)
                    {
                        if (moduleItem.Checked)
                        {
                            listModuleUpgradeInfos.Add(new ModuleUpgradeInfo(moduleItem.MAC, moduleItem.NodeName));
                        }
                    }
                }
                return listModuleUpgradeInfos;
            }
        }

        private void StartFirmwareUpgrade()
        {
            // Needs a selected hardware version and at least one checked module before any dialog
            // is shown.
            if (!String.IsNullOrEmpty(SelectedHardwareVersion) && ListModuleUpgradeInfos.Count > 0)
            {
                var chooseFirmware = new ChooseFirmware(SelectedHardwareVersion);
                // Everything after this only runs when a hex file was chosen and its content
                // loaded.
                if (chooseFirmware.HaveHexFileToUpgrade())
                {
                    var hexfile = new MELDEVOHexFile(chooseFirmware.MELDEVOHexfileToUpgrade);
                    if (hexfile.LoadContent())
                    {
                        var upgrade = new Upgrade(hexfile, _ModuleScan.CurrentNic);

                        // The target list is rebuilt here from the current checkboxes; only a true
                        // result shows the progress dialog and triggers a rescan.
                        if (upgrade.Run(ListModuleUpgradeInfos))
                        {
                            upgrade.ShowDialog(chooseFirmware.DesktopLocation);
                            upgrade.EndDialog();
                            Scan(); // rescan for updated firmware versions
                        }
                    }
                }
                // Disposed on every path inside the outer check, whether or not an upgrade ran.
                chooseFirmware.Dispose();
            }
        }

        #endregion

        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sees F1 before the focused control because KeyPreview is set in the
            // designer.
            if (e.KeyData == Keys.F1)
            {
                OnOpenHelp();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnOpenHelp();
        }

        public static void OnOpenHelp()
        {
            try
            {
                // The help file name comes from the translations, so each language can name its
                // own file; the path is joined with a backslash.
                string helpfile = Application.StartupPath + @"\" + LangMan.TranslateText(@"MELDEVO600Helpfile", @"HelpTopics");
                if (!File.Exists(helpfile))
                {
                    // A missing file only shows its path and returns; any exception below is
                    // swallowed.
                    MessageBox.Show(@"Helpfile not found:" + "\n\r" + helpfile);
                    return;
                }
                string helpTopic = LangMan.TranslateText(@"HelpTopic_OnF1", @"HelpTopics");

                Help.ShowHelp(null, helpfile, helpTopic);
            }
            catch (Exception)
            {
            }
        }
    }
}
