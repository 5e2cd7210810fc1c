/*
 * Upgrade states; Idle and x0_Upgrade_not_active share the value 0, so they compare as equal.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public enum eUpgradeProgress : int
    {
        Idle = 0,
        x0_Upgrade_not_active = 0,
        Erasing = 1,
        Programming = 2,
        ApplicationRunning = 3,
    }
}
