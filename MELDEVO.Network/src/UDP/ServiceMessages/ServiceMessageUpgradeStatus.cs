/*
 * Upgrade_Status request without payload; a received reply carries status data, which
 * ParseReceivedData turns into IUpgradeStatusData.
 */
using System.Windows.Forms;

namespace MELDEVO.Network.UDP.ServiceMessages
{
    public class ServiceMessageUpgradeStatus : ServiceMessage
    {
        public IUpgradeStatusData IUpgradeStatusData
        {
            get;
            private set;
        }

        public ServiceMessageUpgradeStatus(byte[] macSender, byte[] macReceiver)
            : base(eServiceID.Upgrade_Status, macSender, macReceiver, null)
        {
        }

        internal ServiceMessageUpgradeStatus(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
            : base(iServiceMessageHeader, bytes)
        {
        }

        /// <summary>
        /// Stores whatever CreateDataFromReceivedBytes returns, even on an error, and reports
        /// success only for errorSM_OK; QueryUpgradeStatus later reads Progress from it.
        /// </summary>
        internal override bool ParseReceivedData(out eErrorSM errorSM)
        {
            IUpgradeStatusData = UpgradeStatusData.CreateDataFromReceivedBytes(_Data, out errorSM);
            return errorSM == eErrorSM.errorSM_OK;
        }
    }
}
