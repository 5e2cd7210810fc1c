/*
 * Reads a firmware hex file whose first two lines are a firmware id header and a hardware id
 * header, followed by Intel HEX records. The constructor reads only the header and sets IsValid.
 * LoadContent must be called before CountLines or LineToSend return anything; it reads the records
 * and turns each one into a byte frame through MELDEVOHexLine. A four-byte address is carried from
 * record to record while the frames are built, so the result depends on the order of the records
 * in the file.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using MELDEVO.Persistence;

namespace NorraVo.HexFile
{
	/// <summary>
	/// Collection of intel hex-lines:
	/// </summary>
	public class MELDEVOHexFile
	{
	// Constants
		private const string FIRMWARE_ID = ":firmware_id=";
		/// <summary>
		/// Both prefixes must start their lines exactly; the text after them is taken as the
		/// version.
		/// </summary>
		private const string HARDWARE_ID = ":hardware_id=";
		/// <summary>
		/// This constant and the next are the two hardware versions that MatchesHardwareVersion
		/// accepts in place of each other.
		/// </summary>
		private const string HARDWARE_VERSION_1 = "3.4_2.6.2013";
		private const string HARDWARE_VERSION_1_COMPATIBLE = "3.5_12.8.2014";
				
	// Properties
		public bool            IsValid          { get; private set; }
		public string          HardwareVersion  { get; private set; }
		public string          FirmwareVersion  { get; private set; }
		public string          PathAndFileName  { get; private set; }
		public string          FileName
		{
			get
			{
				if (string.IsNullOrEmpty(PathAndFileName))
					return string.Empty;

				return Path.GetFileName(PathAndFileName);
			}
		}
		public int CountLines
		{
			// Counts the built frames, so it is 0 until LoadContent succeeds.
			get { return _BytesToSend.Count; }
		}

	// Fields
		private List<string> _StringLines  = new List<string>();
		/// <summary>
		/// One frame per record line, in file order; LineToSend hands out these arrays directly.
		/// </summary>
		private List<byte[]> _BytesToSend  = new List<byte[]>();
				
	// Constructor / Destructor
		public MELDEVOHexFile(string pathAndFileName)
		{
			PathAndFileName = string.Empty;
			FirmwareVersion = string.Empty;
			HardwareVersion = string.Empty;
			IsLoaded        = false;
			// Only the header is checked here; record lines are not read until LoadContent.
			IsValid         = OpenHeader(pathAndFileName);
		}
		
	// Internal Properties
		private bool           IsLoaded         { get; set; }
		
	// Methods - private
		private bool OpenHeader(string pathAndFileName)
		{
			try
			{
				using (StreamReader sr = new StreamReader(pathAndFileName))
				{
					string firmwareLine = sr.ReadLine();
					// A file with fewer than two lines yields null here, which throws in the test
					// below and ends as false.
					string hardwareLine = sr.ReadLine();
					if (firmwareLine.IndexOf(MELDEVOHexFile.FIRMWARE_ID) == 0 &&
						hardwareLine.IndexOf(MELDEVOHexFile.HARDWARE_ID) == 0)
					{
						string firmwareVersion = firmwareLine.Substring(MELDEVOHexFile.FIRMWARE_ID.Length);
						string hardwareVersion = hardwareLine.Substring(MELDEVOHexFile.HARDWARE_ID.Length);
						// Only the firmware version format is checked; the hardware version is
						// stored as found.
						if (FirmwareVersionString.HasExpectedFormat(firmwareVersion))
						{
							// Collect properties regarding header:
							PathAndFileName = pathAndFileName;
							FirmwareVersion = firmwareVersion;
							HardwareVersion = hardwareVersion;
							return true;
						}
					}
				}
			}
			catch (Exception exp)
			{
				Trace.Write("Exception" + exp.Message + "\r\n");
			}

			Trace.Write("File not MELDEVO600 hex file: " + pathAndFileName + "\r\n");
			return false;
		}
		private bool LoadLinesFromFile()
		{
			try
			{
				using (StreamReader sr = new StreamReader(PathAndFileName))
				{
					// Skips the two header lines already checked by OpenHeader.
					sr.ReadLine();
					sr.ReadLine();
					_StringLines.Clear();

					string line   = string.Empty;
					bool   addIt  = false;
					do
					{
						line  = sr.ReadLine();
						// Reading stops at the first empty line or at end of file, so anything
						// after a blank line is not loaded.
						addIt = !string.IsNullOrEmpty(line);
						if (addIt)
						{
							_StringLines.Add(line);
						}
					} while (addIt);
				}
			}
			catch (Exception exp)
			{
				Trace.Write("Exception " + exp.Message + "\r\n");
				Trace.Write("File corrupt: " + PathAndFileName + "\r\n");
				// Clears partial input so that no half-read records are analysed.
				_StringLines.Clear();
				return false;
			}

			return true;
		}
		private bool AnalyseLines()
		{
			_BytesToSend.Clear();
			// Relies on LoadContent having stored the result of LoadLinesFromFile in IsLoaded
			// first.
			if (!IsLoaded)
				return false;

			// Shared by all lines through ref, so an extended linear address record changes the
			// address stamped on the data records after it; each frame gets a copy of the value as
			// it stands after its own record.
			byte[] startingAddress = new byte[] { 0, 0, 0, 0 };
			foreach (string stringLine in _StringLines)
			{
				MELDEVOHexLine meldevoLine = new MELDEVOHexLine(stringLine);
				if (!meldevoLine.IsValid)
				{
					// One bad record discards the whole content, and LoadContent then reports
					// false.
					_StringLines.Clear();
					_BytesToSend.Clear();
					return false;
				}
				_BytesToSend.Add(meldevoLine.LineIncludingHeader(ref startingAddress));
			}

			return true;
		}
				
	// Methods - public
		public bool LoadContent()
		{
			if (!IsValid)
				return false;

			IsLoaded = LoadLinesFromFile();
			// Replaces the load result, but AnalyseLines returns false when that result was false,
			// so both steps must succeed.
			IsLoaded = AnalyseLines();
			return IsLoaded;
		}
		public byte[] LineToSend(int line)
		{
			// Null before a successful load or for an index outside 0 to CountLines - 1.
			if (!IsLoaded || (line < 0) || (line >= CountLines))
				return null;

			return _BytesToSend[line];
		}
		public bool MatchesHardwareVersion(string hardwareVersionToMatch)
		{
			// Matches on exact equality, or when the two versions in the constants above are
			// compared against each other in either order.
			if (hardwareVersionToMatch == HardwareVersion)
				return true;
			if ((hardwareVersionToMatch == HARDWARE_VERSION_1) && (HardwareVersion == HARDWARE_VERSION_1_COMPATIBLE))
				return true;
			if ((hardwareVersionToMatch == HARDWARE_VERSION_1_COMPATIBLE) && (HardwareVersion == HARDWARE_VERSION_1))
				return true;
			return false;
		}
	}

    /// <summary>
    /// Set by IntelHexLine.Validate, which stops at the first failed check in the order listed
    /// here.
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
    /// The values equal the record type byte; Validate rejects bytes outside 0 to 5, and the
    /// address update ignores types 2 and 3.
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
