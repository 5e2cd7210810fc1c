/*
 * Result codes for building and checking service messages. Zero means success, so an eErrorSM
 * field left at its default reads as OK.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public enum eErrorSM : int
    {
        errorSM_OK = 0,
        errorSM_Nor_Yet_Implemented = 1,
        errorSM_Wrong_Sender = 2,
        errorSM_Not_MELDEVO = 3,
        errorSM_Unknown_Header_Type = 4,
        errorSM_Wrong_Header_Length = 5,
        errorSM_ResultCode_Error = 6,
        errorSM_Unknown_Transaction_Type = 7,
        errorSM_Wrong_Transaction_Type = 8,
        errorSM_Unknown_ServiceID = 9,
        errorSM_Wrong_Data_Length = 10,
        errorSM_Invalid_Data = 11,
        errorSM_Unknown_Progress = 12,
        errorSM_Unknown_LastError = 13,
    }
}
