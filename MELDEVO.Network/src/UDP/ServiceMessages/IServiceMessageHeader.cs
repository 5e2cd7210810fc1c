/*
 * Read-only view of a service message header: sender MAC, service ID, validation result and raw
 * bytes.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public interface IServiceMessageHeader
    {
        ushort HeaderLength { get; }
        byte[] MacSender { get; }
        string MacSenderAsString { get; }

        eServiceID ServiceID { get; }
        bool IsValid { get; }
        byte[] GetArray();
    }
}
