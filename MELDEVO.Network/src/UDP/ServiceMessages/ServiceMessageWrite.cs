/*
 * Write message with a payload, which UdpConfig fills with configuration bytes; the internal
 * constructor wraps a received reply together with its parsed header.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageWrite : ServiceMessage
    {
        public ServiceMessageWrite(byte[] macSender, byte[] macReceiver, byte[] data)
            : base(eServiceID.Write, macSender, macReceiver, data)
        {
        }

        internal ServiceMessageWrite(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }
    }
}
