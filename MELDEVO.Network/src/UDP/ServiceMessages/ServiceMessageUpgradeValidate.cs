/*
 * Upgrade_Validate message without payload: the public constructor builds an outgoing request, and
 * the internal one wraps a received reply together with its parsed header.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageUpgradeValidate : ServiceMessage
    {
        public ServiceMessageUpgradeValidate(byte[] macSender, byte[] macReceiver)
            : base(eServiceID.Upgrade_Validate, macSender, macReceiver, null)
        {
        }

        internal ServiceMessageUpgradeValidate(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }
    }
}
