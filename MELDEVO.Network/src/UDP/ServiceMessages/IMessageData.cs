/*
 * Holds one module's identity and network configuration: device strings, addresses, ports and
 * configuration mode. Only the IP address, subnet mask and DHCP mode can be set, and GetArray
 * returns the data as bytes.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public interface IMessageData
    {
        string DeviceType { get; }
        string DeviceName { get; }
        string FirmwareStatus { get; }
        string HardwareStatus { get; }
        string SerialNumber { get; }
        byte[] IpPort { get; }
        byte[] RouterAddress { get; }
        ushort ConfigurationMode { get; }

        byte[] UdpRealDataPort { get; }
        byte[] DataStreamTargetAddress { get; }

        string IpAddressString { get; }
        string SubnetMaskString { get; }
        byte[] IpAddress { get; set; }
        byte[] SubnetMask { get; set; }
        bool DHCPMode { get; set; }

        byte[] GetArray();
    }
}
