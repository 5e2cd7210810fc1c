/*
 * Upgrade_Activate message without payload: the public constructor builds an outgoing request, and
 * the internal one wraps a received reply together with its parsed header.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageUpgradeActivate : ServiceMessage
    {
        public ServiceMessageUpgradeActivate(byte[] macSender, byte[] macReceiver)
            : base(eServiceID.Upgrade_Activate, macSender, macReceiver, null)
        {
        }

        internal ServiceMessageUpgradeActivate(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }
    }
}
