/*
 * Read-only view of a module's upgrade status reply; UdpConfig reads only Progress from it.
 */
using System;

namespace MELDEVO.Network.UDP.ServiceMessages
{
    public interface IUpgradeStatusData
    {
        eUpgradeProgress Progress { get; }
        eUpgradeLastError LastError { get; }
        string FirmwareRevision { get; }
        string HardwareRevision { get; }

        eErrorSM ErrorSM { get; }
    }
}
