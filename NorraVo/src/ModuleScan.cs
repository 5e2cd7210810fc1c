/*
 * Finds modules on the network from a background thread and turns their replies into a sorted
 * list. Run starts a thread that first resolves the network adapter. If the stored adapter is not
 * found, it asks the user through a dialog on the thread that created this object. It then polls
 * modules over UDP three times and merges the replies by key. AnalyseModules builds a ModuleInfo
 * per entry and marks each IP address valid or not, and ScanReady hands the list over. ScanStep
 * and ScanReady are raised on the scan thread, so any handler that touches the UI must marshal
 * itself.
 */
using MELDEVO.Network;
using MELDEVO.Network.UDP;
using MELDEVO.Network.UDP.ServiceMessages;
using NorraVo.Dialogs;
using MELDEVO.Language;
using MELDEVO.Persistence;
using System.Collections.Generic;
using System.Threading;

namespace NorraVo
{
    public class ModuleScan
    {
        /// <summary>
        /// Set by FindNIC or ChangeNIC and read by ScanUDP and ValidateIPAddress; it is null until
        /// a scan has found or chosen an adapter.
        /// </summary>
        private NicInfo _currentNIC;
        private Dictionary<string, MessageData> _moduleData;
        private ListModuleInfo _listModuleInfos;
        private readonly SynchronizationContext _uiContext;

        public NicInfo CurrentNic
        {
            get { return _currentNIC; }
        }

        public delegate void ScanStepEventHandler(int i);

        public event ScanStepEventHandler ScanStep;

        public delegate void ScanReadyEventHandler(ListModuleInfo listModuleInfos);

        public event ScanReadyEventHandler ScanReady;

        private string MainVersionNumber { get; set; }

        private string NotAssignedString { get; set; }

        public ModuleScan(string mainVersionNumber)
        {
            MainVersionNumber = mainVersionNumber;
            NotAssignedString = LangMan.TranslateText("Not assigned", "Text");
            _moduleData = new Dictionary<string, MessageData>();
            // The adapter dialog of a scan is shown on the thread that created this object.
            _uiContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        /// <summary>
        /// Returns true at once; the results arrive only through ScanReady, after the scan thread
        /// has finished.
        /// </summary>
        public bool Run()
        {
            var thread = new Thread(ScanModules) { IsBackground = true };
            thread.Start();
            return true;
        }

        private void ScanModules()
        {
            SendReady(ScanAndAnalyse());
        }

        private ListModuleInfo ScanAndAnalyse()
        {
            ScanUDP();
            AnalyseModules();

            return _listModuleInfos;
        }

        private void ScanUDP()
        {
            // Cleared first so that a repeated scan does not keep modules from an earlier one. If
            // no adapter is found, the dictionary stays empty and an empty list is reported.
            _moduleData.Clear();

            var NICname = string.Empty;
            if (FindNIC(ref NICname))
            {
                var udp = new UdpConfig(_currentNIC.MacAddress, _currentNIC.IpAddress);
                udp.Open();

                Dictionary<string, MessageData> singlemoduleData;
                // Three polls catch modules that miss a single request. The first reply seen for a
                // key is kept and later ones are ignored. ScanStep reports 1, 2 and 3, one before
                // each poll.
                for (var i = 0; i < 3; i++)
                {
                    SendStep(i + 1);
                    if (udp.ScanModules(out singlemoduleData))
                    {
                        foreach (var moduleName in singlemoduleData.Keys)
                        {
                            if (!_moduleData.ContainsKey(moduleName))
                            {
                                _moduleData.Add(moduleName, singlemoduleData[moduleName]);
                            }
                        }
                    }
                }

                udp.Close();
            }
        }

        private void SendStep(int i)
        {
            if (ScanStep != null)
            {
                ScanStep(i);
            }
        }

        protected void SendReady(ListModuleInfo listModuleInfos)
        {
            if (ScanReady != null)
            {
                ScanReady(listModuleInfos);
            }
        }

        private void AnalyseModules()
        {
            _listModuleInfos = new ListModuleInfo();

            foreach (var macAddress in _moduleData.Keys)
			{
				if (_listModuleInfos.MacExists(macAddress))
				{
					continue;
				}

				var moduleInfo = new ModuleInfo(macAddress, _moduleData[macAddress], MainVersionNumber, NotAssignedString);

				var ipAddress = moduleInfo.IpAddress;
				// The text form of the address is compared here, while the range check below uses
				// the raw bytes from the reply.
				if (ipAddress.Trim() == "0.0.0.0")
				{
					// all zero means dhcp is on and no ip address has been assigned yet
					moduleInfo.IPAddressIsValid = false;
				}
				else if (_listModuleInfos.IPAddressExists(ipAddress))
				{
					// this IP address is already assigned to the other MAC address!
					_listModuleInfos.InvalidateIPaddress(ipAddress);
					moduleInfo.IPAddressIsValid = false;
				}
				else
				{
					moduleInfo.IPAddressIsValid = ValidateIPAddress(_moduleData[macAddress].IpAddress);
				}

                _listModuleInfos.Add(moduleInfo);
            }

            // Sorting happens after every module has been added, so the order of the dictionary
            // keys does not matter.
            _listModuleInfos.SortModules();
        }

        private bool ValidateIPAddress(byte[] p_ipAddress)
		{
			for (var i = 0; i < _currentNIC.SubnetMask.Length; i++)
			{
				if (255 == _currentNIC.SubnetMask[i])
				{
					if (p_ipAddress[i] != _currentNIC.MinIPAddress[i])
					{
						return false;
					}
				}
				else
				{
					if (p_ipAddress[i] < _currentNIC.MinIPAddress[i] || p_ipAddress[i] > _currentNIC.MaxIPAddress[i])
					{
						return false;
					}
				}
			}

			return true;
		}

        /// <summary>
        /// Looks up the adapter whose MAC address ChangeNIC stored and, when it cannot be found,
        /// falls back to the adapter dialog. Returns false if neither gives an adapter, and then
        /// ScanUDP does nothing.
        /// </summary>
        private bool FindNIC(ref string NICname)
        {
            NICname = string.Empty;
            _currentNIC = null;

            var mac = Storage.Instance.Read("Nic_MacAddress", string.Empty);
            var nd = new NetworkDetection();
            if (nd.GetNICInfo(mac, out _currentNIC))
            {
                NICname = _currentNIC.Name;
                return true;
            }

            // NICname is empty here, so the dialog opens with no preselection. The scan thread
            // waits while the UI thread shows it.
            var nicText = NICname;
            var changed = false;
            // Send blocks until ChangeNIC has returned, so changed is set before it is read. With
            // the fallback context from the constructor, the dialog runs on this scan thread
            // instead.
            _uiContext.Send(state => changed = ChangeNIC(nicText), null);
            if (changed)
            {
                NICname = _currentNIC.Name;
                return true;
            }

            return false;
        }

		/// <summary>
		/// Returns true only when the user confirms an adapter different from the current one;
		/// choosing the same adapter or cancelling returns false. The stored value is an empty
		/// string for an adapter with no name, a translated placeholder for one without MAC address
		/// text, and otherwise its MAC address text. FindNIC reads this value back on the next
		/// scan.
		/// </summary>
		internal bool ChangeNIC(string nicText)
		{
            var dlg = new DlgNetworkAdapter(nicText);
            var result = dlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                if (_currentNIC == null || _currentNIC.Name != dlg.NetworkSettings.Name)
                {
                    _currentNIC = dlg.NetworkSettings;
                    if (string.IsNullOrEmpty(_currentNIC.Name))
                    {
                        Storage.Instance.Write("Nic_MacAddress", string.Empty);
                    }
                    else if (string.IsNullOrEmpty(_currentNIC.MacAddressString))
                    {
                        Storage.Instance.Write("Nic_MacAddress", LangMan.TranslateText("<NONE>", "Text"));
                    }
                    else
                    {
                        Storage.Instance.Write("Nic_MacAddress", _currentNIC.MacAddressString);
                    }
                    dlg.Dispose();
                    return true;
                }
            }
            dlg.Dispose();
            return false;
		}
    }
}
