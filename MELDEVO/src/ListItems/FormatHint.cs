/*
 * Declares two format hints, Local and Device, numbered 0 and 1.
 */
namespace MELDEVO.ListItems
{
    public enum FormatHint
    {
        Local,
        Device
    }


}
