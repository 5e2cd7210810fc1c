/*
 * Checks how MELDEVOHexFile reads a firmware file: the two header lines, the checksum and type of
 * each HEX record, and the frame that LineToSend builds for each record. Every file is built with
 * the HexFile helper and written to a fresh temporary path. The first test also fixes the culture,
 * so that the date check in the header does not depend on the machine's settings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using global::NorraVo.HexFile;
using Xunit;

namespace MELDEVO.Tests.NorraVo
{
	public class HexFileTests
	{
		[Fact]
		public void HeaderNeedsBothIdsAndADayMonthYearDateAndMatchesTheCompatibleHardwareOnly()
		{
			// The culture is saved here so that the finally block can put it back.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// en-US puts the month first, so the test can show that a day-first header date is
			// accepted anyway.
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			try
			{
				// Only the header and an end record are written; IsValid is read without calling
				// LoadContent.
				var file = new MELDEVOHexFile(HexFile.Write(new[] { ":firmware_id=3.5_13.8.2014", ":hardware_id=3.5_12.8.2014", ":00000001FF" }));
				Assert.True(file.IsValid);
				Assert.Equal("3.5_13.8.2014", file.FirmwareVersion);
				// The test expects a module hardware version older than the file's hardware_id to
				// match, and a newer one not to.
				Assert.True(file.MatchesHardwareVersion("3.4_2.6.2013"));
				Assert.False(file.MatchesHardwareVersion("3.6_1.1.2016"));

				// The same two ids in swapped order make the file invalid, so firmware_id has to
				// come first.
				Assert.False(new MELDEVOHexFile(HexFile.Write(new[] { ":hardware_id=3.5_12.8.2014", ":firmware_id=3.5_13.8.2014" })).IsValid);
				// The middle field is 13 here, which is invalid as a month.
				Assert.False(new MELDEVOHexFile(HexFile.Write(new[] { ":firmware_id=3.5_8.13.2014", ":hardware_id=3.5_12.8.2014" })).IsValid);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ARecordWithAWrongChecksumOrAnUnknownTypeRejectsTheWholeFile()
		{
			string[] header = { ":firmware_id=3.5_12.8.2014", ":hardware_id=3.5_12.8.2014" };
			// Record(0, 0x10, {1,2,3}) gives ":03001000010203E7": the bytes sum to 0x19, and the
			// checksum 0xE7 brings the sum to zero.
			string good = HexFile.Record(0, 0x10, new byte[] { 1, 2, 3 });
			Assert.True(new MELDEVOHexFile(HexFile.Write(new[] { header[0], header[1], good, ":00000001FF" })).LoadContent());

			// The two checksum digits are replaced with 00, so the bytes no longer sum to zero.
			string badChecksum = good.Substring(0, good.Length - 2) + "00";
			var file = new MELDEVOHexFile(HexFile.Write(new[] { header[0], header[1], badChecksum, ":00000001FF" }));
			Assert.False(file.LoadContent());
			// After a failed load no lines are counted, so none are left to send.
			Assert.Equal(0, file.CountLines);
			// Record type 6 is unknown, so the load fails.
			Assert.False(new MELDEVOHexFile(HexFile.Write(new[] { header[0], header[1], HexFile.Record(6, 0, new byte[0]) })).LoadContent());
		}

		[Fact]
		public void EachFrameCarriesTheAddressOfItsRecordAndTheLine()
		{
			string[] records =
			{
				HexFile.Record(0, 0x0010, new byte[] { 0xAA }),
				HexFile.Record(4, 0, new byte[] { 0x08, 0x01 }),
				HexFile.Record(0, 0x0020, new byte[] { 0xBB }),
				HexFile.Record(5, 0, new byte[] { 0x08, 0x01, 0x01, 0x23 }),
				":00000001FF",
			};
			var file = new MELDEVOHexFile(HexFile.Write(new[] { ":firmware_id=3.5_12.8.2014", ":hardware_id=3.5_12.8.2014", records[0], records[1], records[2], records[3], records[4] }));
			Assert.True(file.LoadContent());

			// A type 4 record with data 08 01 sets the upper address word. The first data record
			// comes before it and keeps 0000. The type 4 record pairs the new upper word with the
			// last lower word, 0010. A type 5 record shows its own data as the address, and the
			// end record shows zero.
			string[] addresses = { "00000010", "08010010", "08010020", "08010123", "00000000" };
			for (int i = 0; i < records.Length; i++)
			{
				byte[] frame = file.LineToSend(i);
				Assert.Equal(new byte[] { 1, 0 }, new[] { frame[0], frame[1] });
				// Bytes 2 and 3 hold the text length as a little-endian number, and the +2 counts
				// the CR LF.
				Assert.Equal(records[i].Length + 2, BitConverter.ToUInt16(frame, 2));
				// Bytes 4 to 7 hold the address, most significant byte first.
				Assert.Equal(addresses[i], BitConverter.ToString(frame, 4, 4).Replace("-", ""));
				Assert.Equal(new byte[] { 1, 0, 0, 0 }, new[] { frame[8], frame[9], frame[10], frame[11] });
				// From byte 12 on, the frame holds the record text and CR LF in ASCII.
				Assert.Equal(records[i] + "\r\n", Encoding.ASCII.GetString(frame, 12, frame.Length - 12));
			}
		}
	}
}
