using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MELDEVO.Tests.NorraVo
{
	/// <summary>Writes firmware files for the tests: the two header lines, then Intel HEX records.</summary>
	static class HexFile
	{
		public static string Record(int type, int address, byte[] data)
		{
			var bytes = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
			bytes.AddRange(data);
			int sum = 0;
			foreach (byte b in bytes)
				sum += b;
			bytes.Add((byte)-sum);
			return ":" + BitConverter.ToString(bytes.ToArray()).Replace("-", "");
		}

		/// <summary>A firmware image whose data bytes carry ":firmware_id=..." as the real image carries its version.</summary>
		public static string Firmware(string firmwareId, string hardwareId)
		{
			var lines = new List<string> { ":firmware_id=" + firmwareId, ":hardware_id=" + hardwareId, Record(4, 0, new byte[] { 0x08, 0x01 }) };
			byte[] image = Encoding.ASCII.GetBytes("MELDEVO600 :firmware_id=" + firmwareId + "\0");
			for (int offset = 0; offset < image.Length; offset += 16)
			{
				var data = new byte[Math.Min(16, image.Length - offset)];
				Array.Copy(image, offset, data, 0, data.Length);
				lines.Add(Record(0, offset, data));
			}
			lines.Add(Record(1, 0, new byte[0]));
			return Write(lines);
		}

		public static string Write(IEnumerable<string> lines)
		{
			string path = Path.Combine(Path.GetTempPath(), "NorraVoTest_" + Guid.NewGuid().ToString("N") + ".hex");
			File.WriteAllLines(path, lines);
			return path;
		}
	}
}
