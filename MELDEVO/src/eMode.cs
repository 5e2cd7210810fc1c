/*
 * Names four modes, from Nothing through Connecting and Connected to FileOpen.
 */
namespace MELDEVO
{
    public enum eMode
    {
        Nothing,
        Connecting,
        Connected,
        FileOpen
    }
}
