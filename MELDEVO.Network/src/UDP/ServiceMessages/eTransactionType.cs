/*
 * Header direction: outgoing headers carry Request, and only Response passes validation.
 */
namespace MELDEVO.Network.UDP.ServiceMessages
{
    public enum eTransactionType : int
    {
        Request = 1,
        Response = 2,
    }
}
