namespace NorraVo.HexFile
{
    /// <summary>
    /// Result codes for hex-line parsing. Valid is 0, and every error code is nonzero.
    /// </summary>
    public enum eIntelHexFileError
    {
        Valid = 0,
        ERROR_ShorterThanMinimumLength = 1,
        ERROR_WrongCountOfDiggits = 2,
        ERROR_DoesNotStartWithColon = 3,
        ERROR_NotOnlyHexDiggits = 4,
        ERROR_WrongCheckSum = 5,
        ERROR_WrongCountOfDataBytes = 6,
        ERROR_UnknownRecordType = 7,
    }

    /// <summary>
    /// The member values equal the Intel HEX record type byte, for example 0x04 for an extended
    /// linear address.
    /// </summary>
    public enum eRecordType
    {
        x00_Data = 0,
        x01_EndOfFile = 1,
        x02_ExtendedSegmentAddress = 2,
        x03_StartSegmentAddress = 3,
        x04_ExtendedLinearAddress = 4,
        x05_StartLinearAddress = 5
    }

}
