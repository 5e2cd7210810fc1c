/*
 * Runs the service-message exchanges with modules over one UDPNode: scanning, writing
 * configuration, restarting and the firmware upgrade steps. Open must be called before any
 * exchange and Close after them, because Open creates the UDPNode that every method uses. Most
 * exchanges build a request from the own MAC and the target MAC and broadcast it through
 * SendReceive. They then parse each collected datagram with
 * ServiceMessage.CreateMessageFromReceivedBytes, skip those with an error code, and succeed on the
 * first reply of the expected service. WriteDataToModule wraps the open, write, restart and close
 * sequence for one module.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using MELDEVO.Network.UDP.ServiceMessages;

namespace MELDEVO.Network.UDP
{
    public class UdpConfig
    {
        /// <summary>
        /// Created by Open; every exchange and Close dereference it, so they need Open first.
        /// </summary>
        private UDPNode _udpNode;
        private byte[] _ownMacAddress;
        private byte[] _ownIPAddress;
        /// <summary>
        /// Keeps Open from creating a second UDPNode, which would try to bind the same address and
        /// port again.
        /// </summary>
        private bool _isOpened;

        public UdpConfig(byte[] p_ownMacAddress, byte[] p_ownIPAddress)
        {
            _ownMacAddress = p_ownMacAddress;
            _ownIPAddress = p_ownIPAddress;
        }

        /// <summary>
        /// Returns false and changes nothing if already open; Close resets the flag so that Open
        /// can build a new node.
        /// </summary>
        public bool Open()
        {
            if (_isOpened)
                return false;

            _udpNode = new UDPNode(_ownIPAddress);
            _isOpened = true;

            return true;
        }

        public void Close()
        {
            _udpNode.CloseClient();
            _isOpened = false;
        }

        /// <summary>
        /// Broadcasts a scan request and collects replies for the full 1000 ms, since without an
        /// expected sender SendReceive cannot return early. Returns false only when sending fails;
        /// otherwise it returns true with a dictionary keyed by the sender MAC string, which may be
        /// empty.
        /// </summary>
        public bool ScanModules(out Dictionary<string, MessageData> p_moduleData)
        {
            List<byte[]> l_responses = null;
            ServiceMessageScan l_scanMessage = new ServiceMessageScan(_ownMacAddress);
            p_moduleData = new Dictionary<string, MessageData>();

            if (!_udpNode.SendReceive(l_scanMessage.MessageToSend, out l_responses, 1000))
                return false;

            foreach (byte[] l_response in l_responses)
            {
                eErrorSM l_errorSM;

                // Invalid datagrams and replies to other services are skipped, and the scan still
                // succeeds.
                ServiceMessage l_serviceMessageReceive = ServiceMessage.CreateMessageFromReceivedBytes(l_response, out l_errorSM);
                if (l_errorSM != eErrorSM.errorSM_OK)
                    continue;

                if (!l_serviceMessageReceive.IsService(eServiceID.Scan))
                    continue;

                string macSender = l_serviceMessageReceive.MACSenderAsString;

                MessageData l_responseData = (l_serviceMessageReceive as ServiceMessageScan).MessageDataReceive;

                // A module that answers twice keeps its last reply.
                if (p_moduleData.ContainsKey(macSender))
                    p_moduleData[macSender] = l_responseData;
                else
                    p_moduleData.Add(macSender, l_responseData);
            }

            return true;
        }

        /// <summary>
        /// Sends the configuration bytes to one module and waits the full 2000 ms.
        /// p_currentMacAddress is passed as the expected sender when parsing, and the first valid
        /// Write reply gives true; a failed send or no such reply gives false.
        /// </summary>
        public bool WriteConfiguration(MessageData messageData, byte[] p_currentMacAddress)
        {
            List<byte[]> response = null;

            ServiceMessageWrite serviceMessageWrite = new ServiceMessageWrite(_ownMacAddress, p_currentMacAddress, messageData.GetArray());

            if (_udpNode.SendReceive(serviceMessageWrite.MessageToSend, out response, 2000))
            {
                foreach (byte[] responseBytes in response)
                {
                    eErrorSM errorSM;

                    ServiceMessage serviceMessage = ServiceMessage.CreateMessageFromReceivedBytes(responseBytes, out errorSM, p_currentMacAddress);
                    if (errorSM != eErrorSM.errorSM_OK)
                        continue;

                    if (serviceMessage.IsService(eServiceID.Write))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Waits 100 ms but returns SendReceive's result, so true means only that the broadcast
        /// went out; replies are not examined.
        /// </summary>
        public bool RestartModule(byte[] p_macAddress)
        {
            ServiceMessageRestart l_restart = new ServiceMessageRestart(_ownMacAddress, p_macAddress);

            List<byte[]> l_response = null;
            return _udpNode.SendReceive(l_restart.MessageToSend, out l_response, 100);
        }

        /// <summary>
        /// Opens a new instance on the NIC's MAC and IP, so Open's ignored result is true. The
        /// module is restarted only after a confirmed write, and Close runs afterwards either way;
        /// no Write reply gives false with no restart sent.
        /// </summary>
        public static bool WriteDataToModule(byte[] p_macAddress, NicInfo p_currentNIC, MessageData messageData)
        {
            bool wasWritingSuccessful = false;
            UdpConfig udpConfig = new UdpConfig(p_currentNIC.MacAddress, p_currentNIC.IpAddress);

            udpConfig.Open();
            if (udpConfig.WriteConfiguration(messageData, p_macAddress))
                if (udpConfig.RestartModule(p_macAddress))
                    wasWritingSuccessful = true;

            udpConfig.Close();

            return wasWritingSuccessful;
        }

        /// <summary>
        /// Waits the full 1000 ms and accepts a valid Upgrade_Activate reply from any sender.
        /// </summary>
        public bool UpgradeActivate(byte[] macReceiver)
        {
            List<byte[]> response = null;

            ServiceMessageUpgradeActivate serviceMessage = new ServiceMessageUpgradeActivate(_ownMacAddress, macReceiver);

            if (_udpNode.SendReceive(serviceMessage.MessageToSend, out response, 1000))
            {
                foreach (byte[] responseBytes in response)
                {
                    eErrorSM errorSM;

                    ServiceMessage serviceMessageReceive = ServiceMessage.CreateMessageFromReceivedBytes(responseBytes, out errorSM);
                    if (errorSM != eErrorSM.errorSM_OK)
                        continue;

                    if (serviceMessageReceive.IsService(eServiceID.Upgrade_Activate))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Polls QueryUpgradeStatus up to countTrying times and returns true once the reported
        /// progress matches. The do-while makes at least one attempt even when countTrying is 0 or
        /// less. Each query waits its whole window, so milliSeconds 500 with countTrying 3 takes
        /// about 500 ms on early success and about 1500 ms on failure.
        /// </summary>
        public bool WaitForUpgradeState(byte[] macReceiver, eUpgradeProgress upgradeProgressToWaitFor, int milliSeconds, int countTrying = 1)
        {
            eUpgradeProgress upgradeProgress = eUpgradeProgress.Programming;
            int tryCount = 0;
            do
            {
                if (QueryUpgradeStatus(macReceiver, milliSeconds, out upgradeProgress))
                    if (upgradeProgress == upgradeProgressToWaitFor)
                        return true;

                tryCount++;
            } while (tryCount < countTrying);

            return false;
        }

        /// <summary>
        /// 100 ms window; a valid Upgrade_EraseAll reply from any sender counts.
        /// </summary>
        public bool SendUpgradeErase(byte[] macReceiver)
        {
            List<byte[]> response = null;

            ServiceMessageUpgradeEraseAll serviceMessage = new ServiceMessageUpgradeEraseAll(_ownMacAddress, macReceiver);

            if (_udpNode.SendReceive(serviceMessage.MessageToSend, out response, 100))
            {
                foreach (byte[] responseBytes in response)
                {
                    eErrorSM errorSM;

                    ServiceMessage serviceMessageReceive = ServiceMessage.CreateMessageFromReceivedBytes(responseBytes, out errorSM);
                    if (errorSM != eErrorSM.errorSM_OK)
                        continue;

                    if (serviceMessageReceive.IsService(eServiceID.Upgrade_EraseAll))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The only exchange that passes macReceiver to SendReceive, so it returns as soon as a
        /// valid response header from that module arrives and does not wait the full 100 ms. The
        /// parse below is done without an expected sender.
        /// </summary>
        public bool SendUpgradeProgram(byte[] macReceiver, byte[] dataLine)
        {
            List<byte[]> response = null;

            ServiceMessageUpgradeProgramVerify serviceMessage = new ServiceMessageUpgradeProgramVerify(_ownMacAddress, macReceiver, dataLine);

            if (_udpNode.SendReceive(serviceMessage.MessageToSend, out response, 100, macReceiver))
            {
                // SendReceive returns true even with an empty list, so this trace marks an attempt
                // with no reply before false is returned.
                if (response.Count == 0)
                    Trace.Write("No programming answer \r\n");
                foreach (byte[] responseBytes in response)
                {
                    eErrorSM errorSM;
                    ServiceMessage serviceMessageReceive = ServiceMessage.CreateMessageFromReceivedBytes(responseBytes, out errorSM);

                    if (errorSM != eErrorSM.errorSM_OK)
                        continue;

                    // Invalid datagrams are skipped without a trace; only a valid reply of another
                    // service or type reaches the trace below.
                    if (serviceMessageReceive.IsService(eServiceID.Upgrade_ProgramVerify))
                        if (serviceMessageReceive is ServiceMessageUpgradeProgramVerify)
                            return true;
                    Trace.Write("programming answer not valid\r\n");
                }
            }

            return false;
        }

        /// <summary>
        /// 500 ms window; a valid Upgrade_Validate reply from any sender counts.
        /// </summary>
        public bool SendUpgradeValidate(byte[] macReceiver)
        {
            List<byte[]> response = null;

            ServiceMessageUpgradeValidate serviceMessage = new ServiceMessageUpgradeValidate(_ownMacAddress, macReceiver);

            if (_udpNode.SendReceive(serviceMessage.MessageToSend, out response, 500))
            {
                foreach (byte[] responseBytes in response)
                {
                    eErrorSM errorSM;

                    ServiceMessage serviceMessageReceive = ServiceMessage.CreateMessageFromReceivedBytes(responseBytes, out errorSM);
                    if (errorSM != eErrorSM.errorSM_OK)
                        continue;

                    if (serviceMessageReceive.IsService(eServiceID.Upgrade_Validate))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes the progress from the first valid Upgrade_Status reply. On failure it sets Idle
        /// and returns false, so Idle on its own does not show the module is idle; callers must
        /// check the return value.
        /// </summary>
        private bool QueryUpgradeStatus(byte[] macReceiver, int milliSeconds, out eUpgradeProgress upgradeProgress)
        {
            List<byte[]> response = null;

            ServiceMessageUpgradeStatus serviceMessage = new ServiceMessageUpgradeStatus(_ownMacAddress, macReceiver);

            if (_udpNode.SendReceive(serviceMessage.MessageToSend, out response, milliSeconds))
            {
                foreach (byte[] responseBytes in response)
                {
                    eErrorSM errorSM;

                    ServiceMessage serviceMessageReceive = ServiceMessage.CreateMessageFromReceivedBytes(responseBytes, out errorSM);
                    if (errorSM != eErrorSM.errorSM_OK)
                        continue;

                    // The type test guards the cast below, so a reply parsed into another class is
                    // skipped.
                    if (serviceMessageReceive.IsService(eServiceID.Upgrade_Status) && serviceMessageReceive is ServiceMessageUpgradeStatus)
                    {
                        upgradeProgress = (serviceMessageReceive as ServiceMessageUpgradeStatus).IUpgradeStatusData.Progress;
                        return true;
                    }
                }
            }

            upgradeProgress = eUpgradeProgress.Idle;
            return false;
        }

        private void WriteToConsole(string p_value)
        {
            Console.Out.WriteLine(p_value);
        }
    }
}
