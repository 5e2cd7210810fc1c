/*
 * Turns edits in the device tree's root node into configuration commands on the TCP/IP queue, and
 * queues the messages that read the device's settings. Each device command carries a whole group
 * of settings: digital input, either digital output, the data stream target, either limit switch,
 * or the network setup. A change to one value is therefore sent together with the group's other
 * current values, which GetItemValue reads from the tree items. SendTcpIpMessageForChild first
 * checks IP addresses, asking the user when needed, and then dispatches by identifier.
 * SetValueInDevice resends every group at once with a new device IP address.
 */
using System;
using System.Windows.Forms;
using MELDEVO.Language;
using MELDEVO.Network;
using MELDEVO.Persistence;
using MELDEVO.ThreadedQueue;

namespace MELDEVO.ListItems
{
    public class ListItemRoot : ListItemBase
    {
        #region Constructors

        public ListItemRoot() : base("Device", HelpTopic.HelpTopic_Unknown) { }

        #endregion

        /// <summary>
        /// Queues one message per settings group, each built without values, in the order listed.
        /// </summary>
        public override void QueryValueFromDevice()
        {
            TcpIp.EnqueueMessage(new MsgManufacturerData());
            TcpIp.EnqueueMessage(new MsgChannelHPFList());
            TcpIp.EnqueueMessage(new MsgChannelLPFList());
            TcpIp.EnqueueMessage(new MsgDigitalInput());
            TcpIp.EnqueueMessage(new MsgDigitalOutput());
            TcpIp.EnqueueMessage(new MsgDataStreamTarget());
            TcpIp.EnqueueMessage(new MsgChannelLimitSwitch());
            TcpIp.EnqueueMessage(new MsgIPAddress());
        }

        /// <summary>
        /// Identifier.Unknown with an empty value makes GetItemValue take every field from the
        /// current items, so only the IP address is replaced, by tcpAddress. Both digital outputs
        /// and both limit switches are resent, and the network group is queued first.
        /// </summary>
        public override void SetValueInDevice(string tcpAddress)
        {
            SendMsgIPAddress(Identifier.IPAddress, tcpAddress);
            SendMsgDigitalInput(Identifier.Unknown, "");
            SendMsgDigitalOutput(0, Identifier.Unknown, "");
            SendMsgDigitalOutput(1, Identifier.Unknown, "");
            SendMsgDataStreamTarget(Identifier.Unknown, "");
            SendMsgChannelLimitSwitch(0, Identifier.Unknown, "");
            SendMsgChannelLimitSwitch(1, Identifier.Unknown, "");
        }

        /// <summary>
        /// Builds the digital input command from enable, inverted and mode. The field named by
        /// idfChangedVal takes newVal, and the others take their current item values.
        /// </summary>
        private void SendMsgDigitalInput(Identifier idfChangedVal, String newVal)
        {
            String digitalInputEnable = GetItemValue(Identifier.DigitalInputEnable, idfChangedVal, newVal);
            String digitalInputInverted = GetItemValue(Identifier.DigitalInputInverted, idfChangedVal, newVal);
            String digitalInputMode = GetItemValue(Identifier.DigitalInputMode, idfChangedVal, newVal);
            TcpIp.EnqueueMessage(new MsgDigitalInput(digitalInputEnable, digitalInputInverted, digitalInputMode));
        }

        /// <summary>
        /// outputNo 0 selects the items with suffix 0 and sends output "1". Any other value selects
        /// suffix 1 and sends output "2". The items count from zero, while the command counts from
        /// one.
        /// </summary>
        private void SendMsgDigitalOutput(int outputNo, Identifier idfChangedVal, String newVal)
        {
            switch (outputNo)
            {
                case 0:
                    {
                        String dOutputEnable = GetItemValue(Identifier.DigitalOutputEnable0, idfChangedVal, newVal);
                        String dOutputInverted = GetItemValue(Identifier.DigitalOutputInverted0, idfChangedVal, newVal);
                        String dOutputMode = GetItemValue(Identifier.DigitalOutputMode0, idfChangedVal, newVal);
                        TcpIp.EnqueueMessage(new MsgDigitalOutput("1", dOutputEnable, dOutputInverted, dOutputMode));
                    }
                    break;
                default:
                    {
                        String dOutputEnable = GetItemValue(Identifier.DigitalOutputEnable1, idfChangedVal, newVal);
                        String dOutputInverted = GetItemValue(Identifier.DigitalOutputInverted1, idfChangedVal, newVal);
                        String dOutputMode = GetItemValue(Identifier.DigitalOutputMode1, idfChangedVal, newVal);
                        TcpIp.EnqueueMessage(new MsgDigitalOutput("2", dOutputEnable, dOutputInverted, dOutputMode));
                    }
                    break;
            }
        }

        /// <summary>
        /// Address and port always travel together, so changing either one resends both.
        /// </summary>
        private void SendMsgDataStreamTarget(Identifier idfChangedVal, String newVal)
        {
            String dataStreamAddress = GetItemValue(Identifier.DataStreamAddress, idfChangedVal, newVal);
            String dataStreamPort = GetItemValue(Identifier.DataStreamPort, idfChangedVal, newVal);
            TcpIp.EnqueueMessage(new MsgDataStreamTarget(dataStreamAddress, dataStreamPort));
        }

        /// <summary>
        /// switchNo 0 reads the Switch0 items and sends switch 1. Any other value reads the Switch1
        /// items and sends switch 2.
        /// </summary>
        private void SendMsgChannelLimitSwitch(int switchNo, Identifier idfChangedVal, String newVal)
        {
            switch (switchNo)
            {
                case 0:
                    {
                        String limitSwitchThreshold = GetItemValue(Identifier.ChannelLimitSwitch0Threshold, idfChangedVal, newVal);
                        String limitSwitchPolarity = GetItemValue(Identifier.ChannelLimitSwitch0Polarity, idfChangedVal, newVal);
                        String limitSwitchHysteresis = GetItemValue(Identifier.ChannelLimitSwitch0Hysteresis, idfChangedVal, newVal);
                        TcpIp.EnqueueMessage(new MsgChannelLimitSwitch(1, limitSwitchThreshold, limitSwitchPolarity, limitSwitchHysteresis));
                    }
                    break;
                default:
                    {
                        String limitSwitchThreshold = GetItemValue(Identifier.ChannelLimitSwitch1Threshold, idfChangedVal, newVal);
                        String limitSwitchPolarity = GetItemValue(Identifier.ChannelLimitSwitch1Polarity, idfChangedVal, newVal);
                        String limitSwitchHysteresis = GetItemValue(Identifier.ChannelLimitSwitch1Hysteresis, idfChangedVal, newVal);
                        TcpIp.EnqueueMessage(new MsgChannelLimitSwitch(2, limitSwitchThreshold, limitSwitchPolarity, limitSwitchHysteresis));
                    }
                    break;
            }
        }

        /// <summary>
        /// The command takes DHCP mode first, then address, telnet port, subnet mask and gateway,
        /// which differs from the order the values are read here.
        /// </summary>
        private void SendMsgIPAddress(Identifier idfChangedVal, String newVal)
        {
            String ipAddress = GetItemValue(Identifier.IPAddress, idfChangedVal, newVal);
            String DHCP = GetItemValue(Identifier.DHCPMode, idfChangedVal, newVal);
            String telnetPort = GetItemValue(Identifier.TelnetPort, idfChangedVal, newVal);
            String subnetMask = GetItemValue(Identifier.SubnetMask, idfChangedVal, newVal);
            String defaultRouter = GetItemValue(Identifier.DefaultGateway, idfChangedVal, newVal);
            TcpIp.EnqueueMessage(new MsgIPAddress(DHCP, ipAddress, telnetPort, subnetMask, defaultRouter));
        }

        /// <summary>
        /// Overload for the direct set-output command. The number is passed on unchanged, and
        /// SendTcpIpMessageForChild passes 1 and 2, not the 0-based outputNo used above.
        /// </summary>
        private void SendMsgDigitalOutput(int number, String newVal)
        {
            TcpIp.EnqueueMessage(new MsgSetDigitalOutput(number, newVal));
        }

        private void SendMsgChannelGainPhysical(String channelGainPhysical)
        {
            // The current sensitivity comes from that item's column 1 in device format.
            String channelSensorSensitivity = FindItem(Identifier.ChannelSensorSensitivity).GetColValue(1, FormatHint.Device);

            float fSensorSensitivity;
            bool bSensitivityValid = Transmute.StringToFloat(channelSensorSensitivity, out fSensorSensitivity, false);
            float fChannelGainPhysical;
            bool bGainValid = Transmute.StringToFloat(channelGainPhysical, out fChannelGainPhysical, false);
            // If either string fails to parse, nothing is queued and the edit is not sent.
            if (!bSensitivityValid || !bGainValid) { return; }
            // Example: a physical gain of 10 with a sensitivity of 2.5 gives 25, which is sent as
            // ChannelGainActual.
            float fChannelGainActual = fChannelGainPhysical * fSensorSensitivity;
            String channelGainActual = Transmute.FloatToString(fChannelGainActual, false);
            MsgChannelGain msgChannelGainActual = new MsgChannelGain();
            msgChannelGainActual.SetMessage(channelGainActual, Identifier.ChannelGainActual);
            TcpIp.EnqueueMessage(msgChannelGainActual);
        }

        /// <summary>
        /// Receives the identifier and new text of an edited item. Identifiers not listed in the
        /// second switch send nothing.
        /// </summary>
        public override void SendTcpIpMessageForChild(Identifier idfChangedVal, String newVal)
        {
            // Check for IP addresses < 224.
            switch (idfChangedVal)
            {
                case Identifier.DataStreamAddress:
                case Identifier.IPAddress:
                    {
                        byte[] ipAddressBytes;
                        if (!NicByteHandler.IsIpAddressString(newVal, out ipAddressBytes) || ipAddressBytes[0] > 223)
                        {
                            MsgBox.Show("IP addresses above 223.255.255.255 are not accepted!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        // An address outside the local segment can still be confirmed by the user;
                        // answering No drops the change.
                        if (!IpInOwnSpace(ipAddressBytes))
                        {
                            DialogResult dlgResult = MsgBox.Show("The IP address is not inside your network segment! Continue anyway?", "IP address validation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            if (dlgResult == DialogResult.No) { return; }
                        }
                    }
                    break;
            }

            // Each case resends its whole settings group, with the edited field taking newVal.
            switch (idfChangedVal)
            {
                case Identifier.DigitalInputEnable:
                case Identifier.DigitalInputInverted:
                case Identifier.DigitalInputMode:
                    SendMsgDigitalInput(idfChangedVal, newVal);
                    break;
                case Identifier.DigitalOutputEnable0:
                case Identifier.DigitalOutputInverted0:
                case Identifier.DigitalOutputMode0:
                    SendMsgDigitalOutput(0, idfChangedVal, newVal);
                    break;
                case Identifier.DigitalOutputEnable1:
                case Identifier.DigitalOutputInverted1:
                case Identifier.DigitalOutputMode1:
                    SendMsgDigitalOutput(1, idfChangedVal, newVal);
                    break;
                case Identifier.DataStreamAddress:
                case Identifier.DataStreamPort:
                    SendMsgDataStreamTarget(idfChangedVal, newVal);
                    break;
                case Identifier.ChannelLimitSwitch0Threshold:
                case Identifier.ChannelLimitSwitch0Polarity:
                case Identifier.ChannelLimitSwitch0Hysteresis:
                    SendMsgChannelLimitSwitch(0, idfChangedVal, newVal);
                    break;
                case Identifier.ChannelLimitSwitch1Threshold:
                case Identifier.ChannelLimitSwitch1Polarity:
                case Identifier.ChannelLimitSwitch1Hysteresis:
                    SendMsgChannelLimitSwitch(1, idfChangedVal, newVal);
                    break;
                case Identifier.DHCPMode:
                case Identifier.IPAddress:
                case Identifier.TelnetPort:
                case Identifier.SubnetMask:
                case Identifier.DefaultGateway:
                    SendMsgIPAddress(idfChangedVal, newVal);
                    break;
                // The set commands use 1-based output numbers.
                case Identifier.DigitalOutput0Set:
                    SendMsgDigitalOutput(1, newVal);
                    break;
                case Identifier.DigitalOutput1Set:
                    SendMsgDigitalOutput(2, newVal);
                    break;
                case Identifier.ChannelGainPhysical:
                    SendMsgChannelGainPhysical(newVal);
                    break;
            }
        }

        /// <summary>
        /// Finds the adapter by the MAC address stored under "Nic_MacAddress". If no adapter is
        /// found, the address counts as outside the segment and the user gets the confirmation
        /// prompt.
        /// </summary>
        private bool IpInOwnSpace(byte[] ipAddressBytes)
        {
            String macAddress = Storage.Instance.Read("Nic_MacAddress", String.Empty);
            NetworkDetection net = new NetworkDetection();
            NicInfo nic = null;

            if (!net.GetNICInfo(macAddress, out nic)) { return false; }
            return (nic.IPAddressIsReachable(ipAddressBytes));
        }

        /// <summary>
        /// Returns newVal when idfItem is the field being changed, otherwise the item's column 1
        /// value in device format. Any exception during the lookup yields an empty string, which is
        /// then sent as that field.
        /// </summary>
        public String GetItemValue(Identifier idfItem, Identifier idfChangedVal, String newVal)
        {
            try
            {
                if (idfItem == idfChangedVal)
                { return (newVal); }
                else
                {
                    return FindItem(idfItem).GetColValue(1, FormatHint.Device);
                }
            }
            catch (Exception) { return ""; }
        }
    }
}
