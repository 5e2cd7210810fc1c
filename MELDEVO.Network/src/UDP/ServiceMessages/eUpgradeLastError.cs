/*
 * Last error that a module reports in its upgrade status data.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public enum eUpgradeLastError : int
    {
        NoError = 0,
        EraseError = 1,
        WriteError = 2,
        AddressOutOfRange = 3,
    }
}
