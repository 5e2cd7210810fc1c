// Stand-in for the device (not the real firmware): one or more charge-amplifier modules on UDP 1200, for
// NorraVo and MELDEVO. Run it inside the "device" namespace of stubs/netns.sh. The socket is bound to
// 255.255.255.255:1200 (the host's requests are broadcasts) and every reply goes unicast to the request's source.
// Message: 32-byte header (79 56 34 12, type 1, header length 32, MAC sender, MAC receiver, data length,
// transaction 1 request / 2 response, service id, result code), then the payload; all integers little-endian.
// Each module answers Scan (receiver 00:00:00:00:00:00) and the requests addressed to its own MAC:
//   Write (2): IP, port, mask, router, mode, data port, stream target; in effect after Restart (4), and the new
//     IP is then added to veth-dev so that TCP reaches it.
//   Upgrade: Activate (0x10) leaves the application for the boot loader, Status (0x11) reports the progress
//     (0 idle, 1 erasing, 2 programming, 3 application running), EraseAll (0x13) clears the lines held,
//     ProgramVerify (0x12) checks and keeps one hex record, Validate (0x14) checks that the records end with
//     the end-of-file record, and Restart starts the received firmware: its version is the text after
//     ":firmware_id=" found in the received data bytes.
// It prints what it did on stdout ("SCAN", "WRITE", "RESTART", "ERASE", "VALIDATE", "FIRMWARE").
// Options (lists are comma-separated, one entry per module, the last one repeats):
//   -count=N  -name=Module  -hardware=3.4_2.6.2013  -firmware=3.4_2.6.2013  -major=3 (replaces the major version
//   of the firmware text)  -zero-ip (the last module has no address, DHCP)  -silent-after=N (the last module stops
//   answering ProgramVerify after N records)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
	static class UdpModules
	{
		private const int Port = 1200;

		private static UdpClient _socket;
		private static readonly List<Module> _modules = new List<Module>();

		private class Module
		{
			public byte[] Mac;
			public string Name;
			public string Hardware;
			public string Firmware;
			public string Serial;
			public byte[] Config;           // IP, port, mask, router, mode, data port, stream target (26 bytes)
			public byte[] PendingConfig;    // from Write, in effect after Restart
			public int SilentAfter = -1;
			public bool Bootloader;         // left the application through Activate
			public DateTime ReadyAt;        // end of the activation or of the erase
			public int Busy;                // progress shown until ReadyAt
			public bool Erased;
			public readonly List<string> Lines = new List<string>();
			public string NewFirmware;      // set by a successful Validate
		}

		public static void Start(string[] options)
		{
			int count = 1;
			string[] names = { "Module" }, hardware = { "3.4_2.6.2013" }, firmware = { "3.4_2.6.2013" }, major = { "" };
			bool zeroIp = false;
			int silentAfter = -1;
			foreach (string option in options)
			{
				string value = option.IndexOf('=') < 0 ? "" : option.Substring(option.IndexOf('=') + 1);
				if (option.StartsWith("-count=")) count = int.Parse(value);
				else if (option.StartsWith("-name=")) names = value.Split(',');
				else if (option.StartsWith("-hardware=")) hardware = value.Split(',');
				else if (option.StartsWith("-firmware=")) firmware = value.Split(',');
				else if (option.StartsWith("-major=")) major = value.Split(',');
				else if (option == "-zero-ip") zeroIp = true;
				else if (option.StartsWith("-silent-after=")) silentAfter = int.Parse(value);
			}
			for (int i = 0; i < count; i++)
			{
				var module = new Module();
				module.Mac = new byte[] { 0x02, 0x00, 0x00, 0x00, 0x01, (byte)(i + 1) };
				module.Name = Pick(names, i) + (i + 1);
				module.Hardware = Pick(hardware, i);
				module.Firmware = Pick(firmware, i);
				string newMajor = Pick(major, i);
				if (newMajor != "")
					module.Firmware = newMajor + module.Firmware.Substring(module.Firmware.IndexOf('.'));
				module.Serial = "SN" + (1000 + i + 1);
				bool last = i == count - 1;
				byte[] ip = zeroIp && last ? new byte[4] : new byte[] { 192, 0, 2, (byte)(21 + i) };
				module.Config = Concat(ip, BitConverter.GetBytes(23), new byte[] { 255, 255, 255, 0 }, new byte[4],
					new byte[] { 0, (byte)(zeroIp && last ? 2 : 1) }, BitConverter.GetBytes(1201), new byte[] { 192, 0, 2, 10 });
				if (last)
					module.SilentAfter = silentAfter;
				_modules.Add(module);
			}
			_socket = new UdpClient(new IPEndPoint(IPAddress.Broadcast, Port));
			var thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		private static string Pick(string[] list, int index)
		{
			return list[Math.Min(index, list.Length - 1)];
		}

		private static void Serve()
		{
			while (true)
			{
				var source = new IPEndPoint(IPAddress.Any, 0);
				byte[] request = _socket.Receive(ref source);
				if (request.Length < 32 || BitConverter.ToUInt32(request, 0) != 0x12345679 || BitConverter.ToUInt16(request, 22) != 1)
					continue;
				int service = BitConverter.ToInt32(request, 24);
				byte[] receiver = Sub(request, 14, 6);
				byte[] payload = Sub(request, 32, request.Length - 32);
				lock (_modules)
				{
					foreach (Module module in _modules)
					{
						bool all = Array.TrueForAll(receiver, b => b == 0);
						if (service == 1 ? !all : !Equal(receiver, module.Mac))
							continue;
						int result = 0;
						byte[] data = Answer(module, service, payload, ref result);
						if (data == null)
							continue;
						byte[] reply = Concat(Sub(request, 0, 8), module.Mac, Sub(request, 8, 6),
							BitConverter.GetBytes((ushort)data.Length), BitConverter.GetBytes((ushort)2),
							BitConverter.GetBytes(service), BitConverter.GetBytes(result), data);
						_socket.Send(reply, reply.Length, source);
					}
				}
			}
		}

		/// <summary>The reply payload for one module, or null for no reply. result &lt; 0 rejects the request.</summary>
		private static byte[] Answer(Module m, int service, byte[] payload, ref int result)
		{
			switch (service)
			{
				case 1: // Scan
					Console.WriteLine("SCAN " + m.Name);
					return Concat(Text("MELDEVO600"), Text(m.Name), Text(m.Firmware),
						Text(m.Hardware), Text(m.Serial), m.Config);
				case 2: // Write
					if (payload.Length < m.Config.Length)
						result = -1;
					else
					{
						m.PendingConfig = Sub(payload, 0, m.Config.Length);
						Console.WriteLine("WRITE " + m.Name + " " + new IPAddress(Sub(payload, 0, 4)) + " mask " + new IPAddress(Sub(payload, 8, 4)) + (payload[17] == 2 ? " DHCP" : " static"));
					}
					return new byte[0];
				case 4: // Restart
					Restart(m);
					return new byte[0];
				case 0x10: // Activate
					if (!m.Bootloader)
					{
						m.Bootloader = true;
						m.Busy = 3;
						m.ReadyAt = DateTime.Now.AddMilliseconds(200);
					}
					return new byte[0];
				case 0x11: // Status
					return Concat(BitConverter.GetBytes((ushort)1), BitConverter.GetBytes((ushort)Progress(m)),
						BitConverter.GetBytes(0), Text(m.Firmware), Text(m.Hardware));
				case 0x13: // EraseAll
					if (Progress(m) != 0)
						result = -1;
					else
					{
						m.Lines.Clear();
						m.Erased = true;
						m.Busy = 1;
						m.ReadyAt = DateTime.Now.AddMilliseconds(600);
						Console.WriteLine("ERASE " + m.Name);
					}
					return new byte[0];
				case 0x12: // ProgramVerify
					if (m.SilentAfter >= 0 && m.Lines.Count >= m.SilentAfter)
						return null;
					string line = payload.Length > 12 ? Encoding.ASCII.GetString(payload, 12, payload.Length - 12).TrimEnd('\r', '\n') : "";
					if (Progress(m) != 0 || !m.Erased || payload.Length < 12 || BitConverter.ToUInt16(payload, 2) != payload.Length - 12 || Record(line) == null)
						result = -1;
					else if (m.Lines.Count == 0 || m.Lines[m.Lines.Count - 1] != line)
						m.Lines.Add(line);   // a re-sent record is kept once
					return new byte[0];
				case 0x14: // Validate
					if (!m.Erased || m.Lines.Count == 0 || m.Lines[m.Lines.Count - 1] != ":00000001FF")
						result = -1;
					else
						m.NewFirmware = FirmwareId(m.Lines);
					Console.WriteLine("VALIDATE " + m.Name + " " + m.Lines.Count + " records " + (result == 0 ? "ok" : "failed"));
					return new byte[0];
			}
			return null;
		}

		private static int Progress(Module m)
		{
			if (DateTime.Now < m.ReadyAt)
				return m.Busy;
			return m.Bootloader ? 0 : 3;
		}

		/// <summary>The application restarts: with the validated firmware and the written configuration.</summary>
		private static void Restart(Module m)
		{
			Console.WriteLine("RESTART " + m.Name);
			if (m.NewFirmware != null)
			{
				m.Firmware = m.NewFirmware;
				Console.WriteLine("FIRMWARE " + m.Name + " " + m.Firmware);
			}
			m.NewFirmware = null;
			m.Bootloader = false;
			m.Erased = false;
			m.ReadyAt = DateTime.MinValue;
			if (m.PendingConfig != null)
			{
				m.Config = m.PendingConfig;
				m.PendingConfig = null;
				var ip = new IPAddress(Sub(m.Config, 0, 4));
				if (!ip.Equals(IPAddress.Any))
				{
					int prefix = 0;
					foreach (byte b in Sub(m.Config, 8, 4))
						for (int bit = 7; bit >= 0; bit--)
							prefix += (b >> bit) & 1;
					// The module now answers at its new address (ignored when veth-dev has it already).
					var ipAddr = Process.Start(new ProcessStartInfo("ip", "addr add " + ip + "/" + prefix + " dev veth-dev") { UseShellExecute = false, RedirectStandardError = true });
					ipAddr.StandardError.ReadToEnd();
					ipAddr.WaitForExit();
				}
			}
		}

		/// <summary>The data bytes of an Intel HEX record whose checksum holds, or null.</summary>
		private static byte[] Record(string line)
		{
			if (line.Length < 11 || line[0] != ':' || line.Length % 2 != 1)
				return null;
			var bytes = new byte[(line.Length - 1) / 2];
			int sum = 0;
			for (int i = 0; i < bytes.Length; i++)
			{
				if (!byte.TryParse(line.Substring(1 + 2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
					return null;
				sum += bytes[i];
			}
			if ((sum & 0xFF) != 0 || bytes.Length != bytes[0] + 5)
				return null;
			return Sub(bytes, 4, bytes[0]);
		}

		/// <summary>The version text after ":firmware_id=" in the data bytes of the data records (type 00).</summary>
		private static string FirmwareId(List<string> lines)
		{
			var image = new List<byte>();
			foreach (string line in lines)
				if (line.Substring(7, 2) == "00")
					image.AddRange(Record(line));
			string text = Encoding.ASCII.GetString(image.ToArray());
			int start = text.IndexOf(":firmware_id=");
			if (start < 0)
				return null;
			start += ":firmware_id=".Length;
			int end = start;
			while (end < text.Length && text[end] > ' ' && text[end] < 127)
				end++;
			return text.Substring(start, end - start);
		}

		private static byte[] Text(string s)
		{
			return Concat(Encoding.UTF8.GetBytes(s), new byte[1]);
		}

		private static byte[] Sub(byte[] bytes, int start, int length)
		{
			var part = new byte[length];
			Array.Copy(bytes, start, part, 0, length);
			return part;
		}

		private static bool Equal(byte[] a, byte[] b)
		{
			return Convert.ToBase64String(a) == Convert.ToBase64String(b);
		}

		private static byte[] Concat(params byte[][] parts)
		{
			var all = new List<byte>();
			foreach (byte[] part in parts)
				all.AddRange(part);
			return all.ToArray();
		}
	}
}
