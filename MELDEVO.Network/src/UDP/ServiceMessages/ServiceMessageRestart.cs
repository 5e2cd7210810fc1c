/*
 * Restart message without payload: the public constructor builds an outgoing request, and the
 * internal one wraps a received reply together with its parsed header.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageRestart : ServiceMessage
    {
        public ServiceMessageRestart(byte[] macSender, byte[] macReceiver)
            : base(eServiceID.Restart, macSender, macReceiver, null)
        {
        }

        internal ServiceMessageRestart(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }
    }
}
