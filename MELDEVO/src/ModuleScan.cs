/*
 * Drives a modal scan dialog by answering its events: the dialog calls back here to pick a network
 * adapter, scan, manage a stored list of external IP addresses, open configuration dialogs and
 * close. A scan first resolves an adapter (the one stored under Nic_MacAddress, else one the user
 * picks), then runs three UDP scan passes through it and merges the replies into _moduleData by
 * key. AnalyseModules turns those replies into a ListModuleInfo, flags unassigned, duplicate or
 * unreachable IP addresses as invalid, and sorts the entries by IP string. ConfigOne indexes that
 * list, so a scan must come first, and on close the entries with a valid IP and current firmware
 * are written to the stored Modules list. Storage.Instance holds every persisted value: the
 * adapter MAC, ExternalModules and Modules.
 */
using System;
using System.Collections.Generic;
using MELDEVO.Network;
using MELDEVO.Network.UDP;
using MELDEVO.Dialogs;
using MELDEVO.Persistence;
using MELDEVO.Language;
using MELDEVO.Network.UDP.ServiceMessages;
using NorraVo.Dialogs;

namespace MELDEVO
{
    /// <summary>
    /// Holds the state the dialog handlers share: the adapter chosen by FindNIC or ChangeNIC, the
    /// raw replies from the last ScanUDP, and the list AnalyseModules builds from them.
    /// </summary>
    public class ModuleScan
    {
        #region private members

        DlgScanModules _dlgScanModules;
        NicInfo _currentNIC;
        /// <summary>
        /// Scan replies keyed by the string ScanModules returns, which AnalyseModules uses as the
        /// MAC address; cleared at the start of every ScanUDP.
        /// </summary>
        Dictionary<string, MessageData> _moduleData;
        /// <summary>
        /// Null until the first ScanAndAnalyse; replaced by a new list on each scan.
        /// </summary>
        ListModuleInfo _listModuleInfos;

        #endregion
        #region ctor

        /// <summary>
        /// Every dialog event is wired here before Run shows the dialog, so the dialog gets all its
        /// data through these callbacks.
        /// </summary>
        public ModuleScan()
            : base()
        {
            _dlgScanModules = new DlgScanModules();
            _moduleData = new Dictionary<string, MessageData>();


            _dlgScanModules.FindNIC += new DlgScanModules.FindNICEventHandler(_dlgScanModules_FindNIC);
            _dlgScanModules.ChangeNIC += new DlgScanModules.ChangeNICEventHandler(_dlgScanModules_ChangeNIC);
            _dlgScanModules.ScanAndAnalyse += new DlgScanModules.ScanAndAnalyseEventHandler(_dlgScanModules_ScanAndAnalyse);
            _dlgScanModules.ExtIPAddresses += new DlgScanModules.ExtIPAddressesEventHandler(_dlgScanModules_ExtIPAddresses);
            _dlgScanModules.AddExtIPAddress += new DlgScanModules.AddExtIPAddressEventHandler(_dlgScanModules_AddExtIPAddress);
            _dlgScanModules.RemoveExtIPAddress += new DlgScanModules.RemoveExtIPAddressEventHandler(_dlgScanModules_RemoveExtIPAddress);
            _dlgScanModules.ConfigAll += new DlgScanModules.ConfigAllEventHandler(_dlgScanModules_ConfigAll);
            _dlgScanModules.ConfigOne += new DlgScanModules.ConfigOneEventHandler(_dlgScanModules_ConfigOne);
            _dlgScanModules.CloseScanDlg += new DlgScanModules.CloseScanDlgEventHandler(_dlgScanModules_CloseScanDlg);



        }

        #endregion

        #region public interface


        public void Run()
        {
            // ShowDialog is modal, so Run returns only after the dialog closes and CloseScanDlg
            // has had its chance to store the module list.
            _dlgScanModules.ShowDialog();
        }

        #endregion

        #region dlgScanModuleEvents

        /// <summary>
        /// The returned list is also kept in _listModuleInfos so that later ConfigOne and
        /// CloseScanDlg calls see the same entries the dialog shows.
        /// </summary>
        ListModuleInfo _dlgScanModules_ScanAndAnalyse()
        {
            ScanUDP();
            AnalyseModules();
            return _listModuleInfos;
        }

        void ScanUDP()
        {
            //use current NetworkAdapter
            _moduleData.Clear();
            string nicName = string.Empty;
            // The adapter is resolved again on each scan; if the stored one is gone this may open
            // the adapter dialog, and if no adapter results, _moduleData stays empty.
            if (_dlgScanModules_FindNIC(ref nicName))
            {
                UdpConfig udpConfig = new UdpConfig(_currentNIC.MacAddress, _currentNIC.IpAddress);
                udpConfig.Open();
                // In each pass a key already seen keeps its first data, so later replies for the
                // same module are ignored; passes returning {A}, {A,B} and {} leave {A,B}, with A
                // taken from pass one.
                for (int i = 0; i < 3; i++)
                {
                    //scan 3 times
                    Dictionary<string, MessageData> passData;
                    if (udpConfig.ScanModules(out passData))
                    {
                        foreach (string key in passData.Keys)
                        {
                            if (!_moduleData.ContainsKey(key))
                            {
                                _moduleData.Add(key, passData[key]);
                            }
                        }
                    }
                }
                udpConfig.Close();
            }
        }

        void AnalyseModules() 
        {
            // Rebuilt from scratch, so flags from an earlier scan do not carry over.
            _listModuleInfos = new ListModuleInfo();
            foreach (string mac in _moduleData.Keys)
            {
                if (!_listModuleInfos.MacExists(mac))
                {
                    string ip = _moduleData[mac].IpAddressString;
                    ModuleInfo mi = new ModuleInfo(
                        mac,
                        ip,
                        _moduleData[mac].DeviceName,
                        _moduleData[mac].SubnetMaskString,
                        _moduleData[mac].FirmwareStatus);
                    if (ip.Trim() == "0.0.0.0")
                    {
                        mi.IPAddressIsValid = false;
                    }
                    else
                    {
                        // A duplicate IP flags both the entry already listed and this one; a third
                        // module with the same IP also finds it present and is flagged too, so
                        // every holder of a shared address ends up invalid.
                        if (_listModuleInfos.IPAddressExists(ip))
                        {
                            _listModuleInfos.InvalidateIPaddress(ip);
                            mi.IPAddressIsValid = false;
                        }
                        else
                        {
                            // Only a unique, assigned address is tested against the current
                            // adapter for reachability.
                            mi.IPAddressIsValid = _currentNIC.IPAddressIsReachable(_moduleData[mac].IpAddress);
                        }
                    }
                    _listModuleInfos.Add(mi);
                }
            }
            _listModuleInfos.SortModules();
        }


        /// <summary>
        /// Tries the adapter whose MAC is stored under Nic_MacAddress first; only when GetNICInfo
        /// fails does it ask the user through ChangeNIC. NICname is set to the adapter name on
        /// success and left empty on failure.
        /// </summary>
        bool _dlgScanModules_FindNIC(ref string NICname)
        {
            NICname = string.Empty;
            _currentNIC = null;
            string prevMac = Storage.Instance.Read("Nic_MacAddress",string.Empty);
            NetworkDetection network = new NetworkDetection();
            if (network.GetNICInfo(prevMac, out _currentNIC))
            {
                NICname = _currentNIC.Name;
                return true;
            }
            else
            {
                // NICname is empty here, so the adapter dialog opens with an empty preselection.
                if (ChangeNIC(NICname))
                {
                    NICname = _currentNIC.Name;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Lets the user switch adapters; NICname comes in as the current text for the dialog and
        /// goes out as the new adapter name only when a change was made.
        /// </summary>
        bool _dlgScanModules_ChangeNIC(ref string NICname)
        {
            if (ChangeNIC(NICname))
            {
                NICname = _currentNIC.Name;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true only when the user presses OK and the chosen adapter's name differs from
        /// the current one; choosing the same adapter returns false and leaves _currentNIC and the
        /// stored setting untouched.
        /// </summary>
        bool ChangeNIC(string nicText)
        {
            DlgNetworkAdapter dlgNetworkAdapter = new DlgNetworkAdapter(nicText);
            System.Windows.Forms.DialogResult dlgNetworkAdapterStatus = dlgNetworkAdapter.ShowDialog();
            if (dlgNetworkAdapterStatus == System.Windows.Forms.DialogResult.OK &&
                (_currentNIC == null || _currentNIC.Name != dlgNetworkAdapter.NetworkSettings.Name))
            {
                _currentNIC = dlgNetworkAdapter.NetworkSettings;
                // An empty name clears the stored MAC; an adapter without a MAC stores the
                // translated NONE text, which the next FindNIC passes to GetNICInfo as the
                // previous MAC.
                if (string.IsNullOrEmpty(_currentNIC.Name))
                {
                    Storage.Instance.Write("Nic_MacAddress", string.Empty);
                }
                else
                {
                    if (string.IsNullOrEmpty(_currentNIC.MacAddressString))
                    {
                        Storage.Instance.Write("Nic_MacAddress", LangMan.TranslateText("<NONE>", "Text"));
                    }
                    else
                    {
                        //save as current NetwordAdapter
                        Storage.Instance.Write("Nic_MacAddress", _currentNIC.MacAddressString);
                    }
                }
                // The dialog is disposed on both paths, after NetworkSettings has already been
                // read.
                dlgNetworkAdapter.Dispose();
                return true;
            }
            else
            {
                dlgNetworkAdapter.Dispose();
                return false;
            }
        }


        /// <summary>
        /// Returns the index of the address in the sorted stored list, the existing index when it
        /// is already there, or -1 for blank input. The duplicate check is an exact string match,
        /// so the same address with surrounding spaces counts as new.
        /// </summary>
        public int _dlgScanModules_AddExtIPAddress(string newIPAddress)
        {
            List<string> extModules = Storage.Instance.GetList("ExternalModules");
            if (newIPAddress.Trim() == "")
            {
                return -1;
            }
            int index = extModules.IndexOf(newIPAddress);
            if (index != -1)
            {
                return index;
            }
            extModules.Add(newIPAddress);
            ListModuleInfo.SortIPAddresses(ref extModules, 0, (extModules.Count - 1));
            Storage.Instance.SetList("ExternalModules", extModules);
            return extModules.IndexOf(newIPAddress);
        }

        /// <summary>
        /// Returns the index the dialog should select next: the entry before the removed one, 0
        /// when the first entry was removed, or -1 once the list is empty. Removing index 2 from
        /// [a, b, c] leaves [a, b] and returns 1.
        /// </summary>
        public int _dlgScanModules_RemoveExtIPAddress(int index)
        {
            //only the parent function of the ScanModules dlg knows the inifile
            List<string> extModules = Storage.Instance.GetList("ExternalModules");
            if (index > -1 && extModules.Count > index)
            {
                extModules.RemoveAt(index);
                Storage.Instance.SetList("ExternalModules", extModules);
            }
            if (extModules.Count == 0)
            {
                return -1;
            }
            else if (index == 0)
            {
                return 0;
            }
            else
            {
                return (index - 1);
            }
        }

        public List<string> _dlgScanModules_ExtIPAddresses()
        {
            // Read fresh from storage on every call, so additions and removals show up at once.
            return Storage.Instance.GetList("ExternalModules");
        }

        /// <summary>
        /// True only when the dialog's FormLeaveStatus is the string Ok; the dialog gets the
        /// current adapter and the raw scan replies.
        /// </summary>
        bool _dlgScanModules_ConfigAll()
        {
            DlgConfigAll dlgConfigAll = new DlgConfigAll(_currentNIC, _moduleData);
            dlgConfigAll.ShowDialog();
            dlgConfigAll.Dispose();
            return (dlgConfigAll.FormLeaveStatus == "Ok");
        }

        /// <summary>
        /// index is a position in the sorted _listModuleInfos, so a scan must have run; the module
        /// is passed on by its MAC, and the using block disposes the dialog after its result is
        /// read.
        /// </summary>
        bool _dlgScanModules_ConfigOne(int index)
        { 
            using (DlgConfigOne dlgConfigOne = new DlgConfigOne(_listModuleInfos[index].MacAddress, _currentNIC, _moduleData))
                return (dlgConfigOne.ShowDialog() == System.Windows.Forms.DialogResult.OK);
        }

        void _dlgScanModules_CloseScanDlg()
        {
            // Before the first scan there is no list yet, and the stored one stays.
            if (_listModuleInfos == null)
            {
                return;
            }
            // Only modules with both a valid IP and current firmware are kept; if none qualify, an
            // empty list replaces the stored one.
            List<string> modules = new List<string>();
            foreach (ModuleInfo mi in _listModuleInfos)
            {
                if (mi.IPAddressIsValid && mi.FirmwareIsUptodate)
                {
                    modules.Add(mi.IniEntry);
                }
            }

            Storage.Instance.SetList("Modules", modules);

        }

        #endregion
    }

    /// <summary>
    /// One scanned module; every field except the IP validity flag is fixed when it is constructed.
    /// </summary>
    public class ModuleInfo
    {
        #region properties

        string _macAddress;
        /// <summary>
        /// MAC-Address as string with colon seperator
        /// </summary>
        public string MacAddress
        {
            get { return _macAddress; }
        }

        string _ipAddress;
        /// <summary>
        /// IP-Address as string with dot seperator
        /// </summary>
        public string IpAddress
        {
            get { return _ipAddress; }
        }

        string _moduleName;
        public string ModuleName
        {
            get { return _moduleName; }
        }

        string _subNetMask;
        public string SubNetMask
        {
            get { return _subNetMask; }
        }

        string _firmwareVersion;
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
        }
        bool _firmwareIsUptodate;
        /// <summary>
        /// returns true if Uptodate
        /// </summary>
        public bool FirmwareIsUptodate
        {
            get { return _firmwareIsUptodate; }
        }

        public string IniEntry
        {
            get
            {
                return this._macAddress + ";" + this._ipAddress + ";" + this._moduleName;
            }
        }
        public string ErrorInfo
        {
            get
            {
                string ip = IpAddress;
                if (ip == "0.0.0.0")
                {
                    ip = LangMan.TranslateText("Not assigned", "Text");
                }
                return this.MacAddress + ";" + this.ModuleName + ";" + ip + ";" + this.SubNetMask;
            }
        }
        bool _ipAddressIsValid;
        public bool IPAddressIsValid
        {
            get { return _ipAddressIsValid; }
            set { _ipAddressIsValid = value; }
        }
        #endregion

        #region ctor

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="p_macAddress">MAC-Address as string with colon seperator</param>
        /// <param name="p_ipAddress">IP-Address as string with dot seperator</param>
        /// <param name="p_moduleName">Module name string</param>
        /// <param name="p_subNetMask">Subnetmask as string with dot seperator</param>
        /// <param name="p_firmwareVersion">Firmware version</param>
        public ModuleInfo(
            string p_macAddress,
            string p_ipAddress,
            string p_moduleName,
            string p_subNetMask,
            string p_firmwareVersion)
            : base()
        {
            this._macAddress = p_macAddress;
            this._ipAddress = p_ipAddress;
            this._moduleName = p_moduleName;
            this._subNetMask = p_subNetMask;
            this._firmwareVersion = p_firmwareVersion;
            // Only the part before the first dot is compared with MainVersionNumber from settings:
            // 2.7.1 is up to date when the setting is 2, and a version with no dot is compared
            // whole.
            string[] fw = _firmwareVersion.Split('.');
            Properties.Settings st = new MELDEVO.Properties.Settings();
            _firmwareIsUptodate = (st.MainVersionNumber == fw[0]);
            // Every module starts valid; AnalyseModules clears the flag for unassigned, duplicate
            // or unreachable addresses.
            _ipAddressIsValid = true;

        }
        #endregion

    }

    /// <summary>
    /// The module list with lookups by MAC and IP and in-place sorting by IP string.
    /// </summary>
    public class ListModuleInfo : List<ModuleInfo>
    {

        #region properties

        /// <summary>
        /// Builds a new list of ErrorInfo strings on each read, in the list's current order.
        /// </summary>
        public List<string> ModulesWithInvalidIPAddress
        {
            get
            {
                List<string> invalidIPAddresses = new List<string>();
                foreach (ModuleInfo modInfo in this)
                {
                    if (!modInfo.IPAddressIsValid)
                    {
                        invalidIPAddresses.Add(modInfo.ErrorInfo);
                    }
                }
                return invalidIPAddresses;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Linear scan with an exact string match, so AnalyseModules' duplicate check costs one
        /// pass per added module.
        /// </summary>
        public bool IPAddressExists(string ipAddress)
        {
            foreach (ModuleInfo modInfo in this)
            {
                if (modInfo.IpAddress == ipAddress)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Flags every entry with this IP, not only the first, so all earlier holders of a
        /// duplicate address are marked.
        /// </summary>
        public void InvalidateIPaddress(string ipAddress)
        {
            foreach (ModuleInfo modInfo in this)
            {
                if (modInfo.IpAddress == ipAddress)
                {
                    modInfo.IPAddressIsValid = false;
                }
            }
        }

        /// <summary>
        /// Exact string match; AnalyseModules uses it to skip a MAC that is already listed.
        /// </summary>
        public bool MacExists(string mac)
        {
            foreach (ModuleInfo modInfo in this)
            {
                if (modInfo.MacAddress == mac)
                {
                    return true;
                }
            }
            return false;
        }


        #region sorting

        /// <summary>
        /// An in-place quicksort by ordinal-culture string compare, between p_left and p_right
        /// inclusive. The pivot value is read from the middle slot before any swap.
        /// </summary>
        public static void SortIPAddresses(ref List<string> listIPAddresses, int p_left, int p_right)
        {
            int i, j;
            string x, y;
            i = p_left;
            j = p_right;
            // Midpoint of the bounds: with bounds 0 and 4 the pivot is the value at index 2.
            x = listIPAddresses[(i + j) / 2];
            do
            {
                while (listIPAddresses[i].CompareTo(x) < 0) i++;
                while (listIPAddresses[j].CompareTo(x) > 0) j--;
                // After the two scans, i rests on a value not below x and j on one not above x;
                // swapping and stepping both keeps everything left of i at most x and everything
                // right of j at least x.
                if (i <= j)
                {
                    y = listIPAddresses[i];
                    listIPAddresses[i] = listIPAddresses[j];
                    listIPAddresses[j] = y;
                    i++;
                    j--;
                }
            } while (i <= j);
            // Recurses into each side of the crossing point; a side of a single element is not
            // recursed into.
            if (p_left < j) SortIPAddresses(ref listIPAddresses, p_left, j);
            if (p_right > i) SortIPAddresses(ref listIPAddresses, i, p_right);
        }


        /// <summary>
        /// Copies the entries into a separate list, sorts that list, then refills this one through
        /// base.Clear and base.Add. Lists of zero or one entry are left as they are, which also
        /// keeps QuickSort from reading index 0 of an empty list.
        /// </summary>
        public void SortModules()
        {
            if (this.Count > 1)
            {
                List<ModuleInfo> items = new List<ModuleInfo>();
                foreach (ModuleInfo mod in this)
                {
                    items.Add(mod);
                }
                QuickSort(ref  items, 0, items.Count - 1);
                base.Clear();
                foreach (ModuleInfo mod in items)
                {
                    base.Add(mod);
                }
            }
        }

        /// <summary>
        /// Same partition scheme as SortIPAddresses but keyed on each module's IpAddress string;
        /// modules with equal addresses end up in no fixed order.
        /// </summary>
        private void QuickSort(ref List<ModuleInfo> p_moduleInfo, int p_left, int p_right)
        {
            int i, j;
            string x;
            ModuleInfo y;
            i = p_left;
            j = p_right;
            x = p_moduleInfo[(i + j) / 2].IpAddress;
            do
            {
                while (p_moduleInfo[i].IpAddress.CompareTo(x) < 0) i++;
                while (p_moduleInfo[j].IpAddress.CompareTo(x) > 0) j--;
                if (i <= j)
                {
                    y = p_moduleInfo[i];
                    p_moduleInfo[i] = p_moduleInfo[j];
                    p_moduleInfo[j] = y;
                    i++;
                    j--;
                }
            } while (i <= j);
            if (p_left < j) QuickSort(ref p_moduleInfo, p_left, j);
            if (p_right > i) QuickSort(ref p_moduleInfo, i, p_right);
        } 
        #endregion

        #endregion
    }
}
