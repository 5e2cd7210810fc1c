/*
 * Declares the value kinds a list item can hold and a set of help topics. The help topics carry
 * explicit numbers 1000 to 1011, with -1 for an unknown topic.
 */
namespace MELDEVO.ListItems
{
    public enum eType
    {
        unknown,
        stringVal,
        intVal,
        floatVal,
        boolVal
    }

    public enum HelpTopic
    {
        /// <summary>
        /// Set to -1, which lies outside the 1000 to 1011 range the other topics use.
        /// </summary>
        HelpTopic_Unknown = -1,
        HelpTopic_Identification = 1000,
        HelpTopic_Communication = 1001,
        HelpTopic_Scaling = 1002,
        HelpTopic_Display = 1003,
        HelpTopic_SignalProcessing = 1004,
        HelpTopic_SignalOutput = 1005,
        HelpTopic_PeakValues = 1006,
        HelpTopic_Thresholds = 1007,
        HelpTopic_DigitalIO = 1008,
        HelpTopic_FirstSteps = 1009,
        HelpTopic_OpenHelp = 1010,
        HelpTopic_OnF1 = 1011
    }

 
 
}
