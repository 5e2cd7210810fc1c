/*
 * Names three recorder states: Disconnected, Ready and Streaming.
 */
namespace MELDEVO
{
    public enum RecorderState
    {
        Disconnected,
        Ready,
        Streaming
    }
}
