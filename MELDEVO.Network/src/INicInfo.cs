/*
 * Read-only description of a local network interface: its MAC, IP address and subnet mask as bytes
 * and as strings, and the lowest and highest addresses of its subnet. It also holds a start and
 * end address that can be set. The counting, reachability and range methods work with those
 * addresses.
 */
namespace MELDEVO.Network
{
    public interface INicInfo
    {
        string Name { get; }
        bool IsValid { get; }

        byte[] MacAddress { get; }
        string MacAddressString { get; }
        byte[] IpAddress { get; }
        string IpAddressString { get; }
        byte[] SubnetMask { get; }
        string SubnetMaskString { get; }

        byte[] MinIPAddress { get; }
        string MinIPAddressString { get; }
        byte[] MaxIPAddress { get; }
        string MaxIPAddressString { get; }

        byte[] StartIPAddress { get; set; }
        string StartIPAddressString { get; set; }
        byte[] EndIPAddress { get; set; }
        string EndIPAddressString { get; set; }

        int NumberIPs { get; }
        int GetNumberIps(byte[] ipStart, byte[] ipEnd);
        bool IPAddressIsReachable(byte[] ipAddress);
        int GetNumberIpsInAddressSpace(byte[] ipStart, byte[] ipEnd, out bool startIpWrong, out bool endIpWrong);
        void ExpandStartAndEndAddressRange();

        int GenerateIpAddressRange();
        byte[] GetIpAddressInRange(int i);
        string GetIpAddressStringInRange(int i);
    }
}
