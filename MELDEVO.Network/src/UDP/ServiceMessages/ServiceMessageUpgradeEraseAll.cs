/*
 * Upgrade_EraseAll message without payload: the public constructor builds an outgoing request, and
 * the internal one wraps a received reply together with its parsed header.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageUpgradeEraseAll : ServiceMessage
    {
        public ServiceMessageUpgradeEraseAll(byte[] macSender, byte[] macReceiver)
            : base(eServiceID.Upgrade_EraseAll, macSender, macReceiver, null)
        {
        }

        internal ServiceMessageUpgradeEraseAll(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }
    }
}
