/*
 * Names the steps of a chain sequence, from Intro through SuccessfullFinished or Canceled.
 */
namespace MELDEVO.Dialogs
{
    public enum EChainStep
    {
        Intro,
        Started,
        Unloaded,
        Loaded,
        NewGain,
        SuccessfullFinished,
        Canceled
    }
}
