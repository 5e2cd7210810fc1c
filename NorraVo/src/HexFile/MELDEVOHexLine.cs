using System;
using System.Text;

namespace NorraVo.HexFile
{
	/// <summary>
	/// Represents a line with device management internal presentation. This 
	/// includes the necessary header before the intelHex information for each
	/// intel hex line.
	/// </summary>
	internal class MELDEVOHexLine : IntelHexLine
	{
	// Constants
		private const string TERMINATOR = "\r\n";

	// Constructor / Destructor
		internal MELDEVOHexLine(string line) : base(line)
		{
		}
	
	// Methods
		internal byte[] LineIncludingHeader(ref byte[] startingAddress)
		{
			// Update address with current record:
			UpdateAddressFromRecordType(ref startingAddress);

			// Build bytes to send:
			byte[] length = BitConverter.GetBytes((UInt16)(Line.Length + TERMINATOR.Length));
			// Frame layout: version (2), length (2), address (4), status (4), then the ASCII line
			// with CRLF. Example: the 11-character end record gives a 25-byte frame.
			byte[] bytesToSend = new byte[ 2 + 2 + 4 + MELDEVOHexLine.PROGRAM_VALIDATE_ERROR.Length + Line.Length + TERMINATOR.Length ];
			MELDEVOHexLine.SUBFRAME_VERSION.      CopyTo(bytesToSend,  0);
			 // BitConverter uses machine byte order, which is little-endian on the x86 systems
			 // this .NET Framework program runs on, so the low byte of the length comes first.
			 length.                          CopyTo(bytesToSend,  2);
			// The address is copied after it has been updated, so each frame carries the address
			// that applies to its own record.
			startingAddress.                  CopyTo(bytesToSend,  4);
			MELDEVOHexLine.PROGRAM_VALIDATE_ERROR.CopyTo(bytesToSend,  8);
						   _Encoder.GetBytes(Line + TERMINATOR).CopyTo(bytesToSend, 12);
			return bytesToSend;
		}
		
	// Fields
		static private byte [] SUBFRAME_VERSION          = { 0x01, 0x00 };
		static private byte [] PROGRAM_VALIDATE_ERROR    = { 0x01, 0x00, 0x00, 0x00 };
		static private ASCIIEncoding _Encoder = new ASCIIEncoding();
		
	}
}
