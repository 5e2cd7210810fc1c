/*
 * Service identifiers, stored as a four-byte header field: 1–4 for general services and 0x10–0x14
 * for upgrade steps.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public enum eServiceID : int
    {
        Scan = 1,
        Write = 2,
        Read = 3,
        Restart = 4,
        Upgrade_Activate = 0x10,
        Upgrade_Status = 0x11,
        Upgrade_ProgramVerify = 0x12,
        Upgrade_EraseAll = 0x13,
        Upgrade_Validate = 0x14,
    }
}
