/*
 * Upgrade_ProgramVerify message whose payload is a data line supplied by the caller; the internal
 * constructor wraps a received reply together with its parsed header.
 */
using System.Windows.Forms;

namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageUpgradeProgramVerify : ServiceMessage
    {
        public ServiceMessageUpgradeProgramVerify(byte[] macSender, byte[] macReceiver, byte[] data)
            : base(eServiceID.Upgrade_ProgramVerify, macSender, macReceiver, data)
        {
        }

        internal ServiceMessageUpgradeProgramVerify(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }

        /// <summary>
        /// Accepts every reply's payload: reports OK without reading any data.
        /// </summary>
        internal override bool ParseReceivedData(out eErrorSM errorSM)
        {
            errorSM = eErrorSM.errorSM_OK;
            return true;
        }
    }
}
