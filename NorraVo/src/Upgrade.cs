/*
 * Sends a firmware hex file to each selected module over UDP on a background thread while a
 * progress dialog shows the state. Run checks its inputs and starts UpgradeStart, which walks the
 * module list and calls UpgradeProcedure for each module. That procedure activates the upgrade
 * state, erases, sends every line, validates and restarts the module. Cancelling in the dialog
 * sets a flag that is checked between modules, so the module being written is finished first.
 */
using NorraVo.Dialogs;
using NorraVo.HexFile;
using MELDEVO.Network;
using MELDEVO.Network.UDP;
using MELDEVO.Network.UDP.ServiceMessages;
using System.Diagnostics;
using System.Threading;
using System.Drawing;

namespace NorraVo
{
    /// <summary>
    /// This class controls an upgrade
    /// </summary>
    public class Upgrade
    {
        private ListModuleUpgradeInfo _UpgradeList;
        private NicInfo _currentNIC;
        private UdpConfig _udpConfig;
        private MELDEVOHexFile _UpgradeFile;
        /// <summary>
        /// Created together with this object; the constructor sets its progress range from the hex
        /// file's line count.
        /// </summary>
        private DlgUpgrade _DlgUpgrade = new DlgUpgrade();
        private byte[] _macToUpgrade;
        /// <summary>
        /// Set by the dialog's cancel event and read by the upgrade thread before each module.
        /// </summary>
        private bool _DlgUpgradeCanceled;

        public Upgrade (MELDEVOHexFile meldeVo600HexFile, NicInfo nicInfo)
        {
            _UpgradeFile = meldeVo600HexFile;
            _currentNIC = nicInfo;
            _DlgUpgrade.SetProgressLength(_UpgradeFile.CountLines);
        }

        /// <summary>
        /// Starts the upgrade with a list of selected modules
        /// </summary>
        /// <param name="list"></param>
        /// <returns>true if the upgrade can be started, false on error</returns>
        public bool Run(ListModuleUpgradeInfo list)
        {
            _UpgradeList = list;
            // A missing adapter, an empty file or an empty list stops here, so the line loop in
            // UpgradeProcedure never runs with zero lines.
            if (_currentNIC == null || _UpgradeFile.CountLines == 0 || _UpgradeList.Count == 0)
            {
                return false;
            }

            var thread = new Thread(UpgradeStart) { IsBackground = true };
            thread.Start();
            return true;
        }

        public void ShowDialog(Point desktopLocation)
        {
            // The cancel handler is attached here and detached by EndDialog, so EndDialog belongs
            // after ShowDialog.
            _DlgUpgrade.CancelUpgrade += _DlgUpgrade_CancelUpgrade;
            _DlgUpgrade.DesktopLocation = desktopLocation;
            _DlgUpgrade.ShowDialog();
        }

        public void EndDialog()
        {
            _DlgUpgrade.CancelUpgrade -= _DlgUpgrade_CancelUpgrade;
        }

        private void _DlgUpgrade_CancelUpgrade()
        {
            _DlgUpgradeCanceled = true;
            // Entries still waiting are marked not to be upgraded, and the dialog is refreshed to
            // show it.
            _UpgradeList.UpgradeCanceled();
            _DlgUpgrade.DisplayModules(_UpgradeList);
        }

        private void UpgradeStart()
        {
            //
            // actual upgrade is running in a separate thread
            //
            _udpConfig = new UdpConfig(_currentNIC.MacAddress, _currentNIC.IpAddress);
            _udpConfig.Open();

            _UpgradeList.StartList();

            ModuleUpgradeInfo currentModule = null;
            // Each module's result is stored through SetFinished before the next module is
            // fetched, so one failed module does not stop the others.
            while (!_DlgUpgradeCanceled && (currentModule = _UpgradeList.GetNextModule()) != null)
            {
                _DlgUpgrade.DisplayModules(_UpgradeList);

                _macToUpgrade = currentModule.MacAddressBytes;
                var success = UpgradeProcedure();
                currentModule.SetFinished(success);
            }
            _DlgUpgrade.DisplayModules(_UpgradeList);
            _DlgUpgrade.UpgradeFinished();
            _udpConfig.Close();
        }

        private bool UpgradeProcedure()
        {
            // make module active for upgrade
            if (!_udpConfig.WaitForUpgradeState(_macToUpgrade, eUpgradeProgress.x0_Upgrade_not_active, 100, 1))
            {
                _udpConfig.UpgradeActivate(_macToUpgrade);
                if (!_udpConfig.WaitForUpgradeState(_macToUpgrade, eUpgradeProgress.x0_Upgrade_not_active, 500, 12))
                {
                    return false;
                }
            }

            // erase flash for needed lines
            if (_udpConfig.SendUpgradeErase(_macToUpgrade))
            {
                if (_udpConfig.WaitForUpgradeState(_macToUpgrade, eUpgradeProgress.x0_Upgrade_not_active, 500, 12))
                {
                    // for all lines in the file do
                    var lastLineSend = 0;
                    var errorCount = 0;
                    // lastLineSend is both the index of the next line to send and the number of
                    // lines sent so far. A failed send is retried after 50 ms. The sixth failure
                    // in a row, or a failed state wait, ends with false, and any success resets
                    // the count.
                    do
                    {
                        if (_udpConfig.SendUpgradeProgram(_macToUpgrade, _UpgradeFile.LineToSend(lastLineSend)))
                        {
                            lastLineSend++;
                            _DlgUpgrade.SetProgressValue(lastLineSend);
                            Trace.Write("Line processed: " + lastLineSend.ToString() + "\r\n");
                            errorCount = 0;
                        }
                        else
                        {
                            Thread.Sleep(50);
                            errorCount++;
                            if (errorCount > 5 || !_udpConfig.WaitForUpgradeState(_macToUpgrade, eUpgradeProgress.x0_Upgrade_not_active, 500, 6))
                            {
                                // Adding one gives the one-based number of the line that failed.
                                Trace.Write("Could not write line " + (lastLineSend+1).ToString() + ". Failed.\r\n");
                                return false;
                            }
                        }
                    } while (lastLineSend < _UpgradeFile.CountLines);

                    // The module is restarted only after validation succeeds; otherwise it is
                    // reported as failed without a restart.
                    if (_udpConfig.SendUpgradeValidate(_macToUpgrade))
                    {
                        _udpConfig.RestartModule(_macToUpgrade);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
