/*
 * Parses and checks one Intel HEX record given as text, and exposes its fields. The constructor
 * runs Validate once and keeps the first failed check in IntelHexFileError; IsValid is true only
 * for Valid. The other getters read their fields straight from the text, so they rely on that
 * check, and for an invalid line they return zeros or an end-of-file record type instead.
 * UpdateAddressFromRecordType folds each record into a four-byte running address that the caller
 * holds.
 */
using System;

namespace NorraVo.HexFile
{
	/// <summary>
	/// Represents one single intel hex line:
	/// </summary>
	public class IntelHexLine
	{
	// Properties
		public string Line
		{
			get;
			private set;
		}
		public bool IsValid
		{
			get;
			private set;
		}
		public byte[] Address
		{
			get
			{
				if (IsValid)
				{
					byte[] address = new byte[2];
					// Characters 3 to 6 are the 16-bit load offset, high byte first;
					// ":10C00000..." gives {0xC0, 0x00}.
					address[0] = FromTwoHexDiggits(Line.Substring( 3,2));
					address[1] = FromTwoHexDiggits(Line.Substring( 5,2));
					return address;
				}

				// An invalid line reports address zero rather than throwing.
				byte[] invalidAddress = new byte[2];
				return invalidAddress;
			}
		}
		public int CountDataBytes
		{
			get
			{
				if (IsValid)
					return CountDataBytesAsByte;

				return 0;
			}
		}
		public byte[] DataByteStream
		{
			get
			{
				// Empty for invalid lines, since CountDataBytes is then 0.
				byte[] byteStream = new byte[CountDataBytes];
				for (int i = 0; i < CountDataBytes; i++)
				{
					byteStream[i] = GetDataByte(i);
				}

				return byteStream;
			}
		}
		public eIntelHexFileError IntelHexFileError
		{
			get;
			private set;
		}
		public eRecordType RecordType
		{
			get
			{
				if (IsValid)
					return (eRecordType)RecordTypeAsByte;

				// Invalid lines report end of file; UpdateAddressFromRecordType itself returns
				// early for them.
				return eRecordType.x01_EndOfFile;
			}
		}
		
	// Constructor / Destructor
		public IntelHexLine(string line)
		{
			Line = line;
			Validate();

			// Set after Validate, because Validate assigns IntelHexFileError on every path.
			IsValid = ( IntelHexFileError == eIntelHexFileError.Valid );
		}

	// Methods
		public void UpdateAddressFromRecordType(ref byte[] address)
		{
			// Expects the caller's array laid out as two upper bytes followed by two lower bytes;
			// an array of any other length is left untouched.
			if (address.Length != 4)
				return;
			if (!IsValid)
				return;

			// Handle the address update:
			switch (RecordType)
			{
				case eRecordType.x00_Data:
					// A data record replaces only the lower two bytes and keeps the upper half
					// from the last extended linear address record.
					Address.CopyTo(address, 2);
					break;
				case eRecordType.x01_EndOfFile:
					byte[] lastAddress = new byte[4];
					// End of file resets the whole running address to zero.
					lastAddress.CopyTo(address, 0);
					break;
				case eRecordType.x04_ExtendedLinearAddress:
					byte[] extendedLinearAddress = new byte[2];
					extendedLinearAddress[0] = GetDataByte(0);
					extendedLinearAddress[1] = GetDataByte(1);
					// The two data bytes become the upper 16 bits; data 0x08 0x00 followed by a
					// data record at offset 0x1234 gives 08 00 12 34.
					extendedLinearAddress.CopyTo(address, 0);
					break;
				case eRecordType.x05_StartLinearAddress:
					byte[] startLinearAddress = new byte[4];
					startLinearAddress[0] = GetDataByte(0);
					startLinearAddress[1] = GetDataByte(1);
					startLinearAddress[2] = GetDataByte(2);
					startLinearAddress[3] = GetDataByte(3);
					// All four bytes are replaced by the record's data.
					startLinearAddress.CopyTo(address, 0);
					break;
				case eRecordType.x02_ExtendedSegmentAddress:    // not expected here
				case eRecordType.x03_StartSegmentAddress:       // not expected here
					break;
			}
		}
		
	// Internal Properties
		private byte RecordTypeAsByte
		{
			get { return FromTwoHexDiggits(Line.Substring(7, 2)); }
		}
		private byte CountDataBytesAsByte
		{
			get { return FromTwoHexDiggits(Line.Substring(1, 2)); }
		}

	// Internal Methods
		private void Validate()
		{
			// The minimum is 11 characters, a record with no data such as ":00000001FF"; this is
			// checked first so the Substring calls below stay in range.
			if (Line.Length < ( 1 + 2 + 4 + 2 + 2 )) // colon + length + address + type + checksum
			{
				IntelHexFileError = eIntelHexFileError.ERROR_ShorterThanMinimumLength;
				return;
			}
			// A colon plus whole hex pairs always gives an odd length.
			if (Line.Length % 2 == 0)
			{
				IntelHexFileError = eIntelHexFileError.ERROR_WrongCountOfDiggits;
				return;
			}
			if (Line.Substring(0, 1) != ":")
			{
				IntelHexFileError = eIntelHexFileError.ERROR_DoesNotStartWithColon;
				return;
			}
			byte computedChecksum = 0;
			byte expectedChecksum = 0;
			try
			{
				// Check for plausible content:
				for (int pos = 1; pos < Line.Length - 2; pos += 2)
				{
					// Sums every pair from the length field up to, but not including, the
					// checksum; byte addition wraps modulo 256.
					computedChecksum += FromTwoHexDiggits(Line.Substring(pos, 2));
				}
				expectedChecksum = FromTwoHexDiggits(Line.Substring(Line.Length - 2, 2));
			}										   
			catch (Exception)
			{
				// byte.Parse throws on a pair that is not hex, and that lands here.
				IntelHexFileError = eIntelHexFileError.ERROR_NotOnlyHexDiggits;
				return;
			}
			// Two's complement of the sum: for ":00000001FF" the sum is 1, and (1 ^ 0xFF) + 1 =
			// 0xFF matches the last pair.
			byte realChecksum = (byte)( (computedChecksum ^ 0xFF)+1 );
			if (expectedChecksum != realChecksum)
			{
				IntelHexFileError = eIntelHexFileError.ERROR_WrongCheckSum;
				return;
			}
			// 11 fixed characters plus two per data byte, so the length field must agree with the
			// text.
			if (Line.Length != 2 * CountDataBytesAsByte + 11)
			{
				IntelHexFileError = eIntelHexFileError.ERROR_WrongCountOfDataBytes;
				return;
			}
			// Only type bytes 0 to 5 are accepted.
			if (!Enum.IsDefined(typeof(eRecordType), (int)RecordTypeAsByte))
			{
				IntelHexFileError = eIntelHexFileError.ERROR_UnknownRecordType;
				return;
			}
			else
			{
				IntelHexFileError = eIntelHexFileError.Valid;
			}		
		}
		private byte GetDataByte(int index)
		{
			if (index < 0 || index >= CountDataBytes)
				return 0;
					
			// Data starts at character 9, after the colon, length, address and type; an index
			// outside the count gives 0.
			return FromTwoHexDiggits(Line.Substring(9+index*2,2));
		}

	// Public Static Methods
		public static byte FromTwoHexDiggits(string twoHexDiggits)
		{
			// Throws on input that is not hex; Validate relies on this to detect bad characters.
			return byte.Parse(twoHexDiggits, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
