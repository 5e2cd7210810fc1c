// Stand-in for the MELDEVO600 boot loader (not the real firmware), for ethFlash: UDP 1234 on the
// address given (default 127.0.0.2). Request: byte0 opcode (0 ERASE, 1 WRITE, 3 UNLOCK, 4 LOCK),
// byte1 length, then the payload. Every reply goes from port 1234 to the sender: the status byte
// (0 OK, 1 WRONG_COMMAND, 2 FLASH_ERROR), then the request from byte1 on, the echo the flasher compares.
// It holds the hex lines written since the last ERASE; each accepted command is printed on stdout
// ("UNLOCK", "ERASE", "WRITE <line>", "LOCK <n> lines held").
// Options: -address=IP; -lose=N: the N-th WRITE after each ERASE is lost on the way (not executed, no reply).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
	static class BootLoader
	{
		private const string UnlockText = "This string should be present if you want to upgrade UNIAMP";

		private static UdpClient _socket;
		private static bool _unlocked;
		private static int _lose;
		private static int _writes;
		private static readonly List<string> _memory = new List<string>();

		public static void Start(string[] options)
		{
			IPAddress address = IPAddress.Parse("127.0.0.2");
			foreach (string option in options)
			{
				if (option.StartsWith("-address="))
					address = IPAddress.Parse(option.Substring("-address=".Length));
				if (option.StartsWith("-lose="))
					_lose = int.Parse(option.Substring("-lose=".Length));
			}
			_socket = new UdpClient(new IPEndPoint(address, 1234));
			var thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		private static void Serve()
		{
			while (true)
			{
				IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
				byte[] request = _socket.Receive(ref sender);
				if (request.Length < 2)
					continue;
				if (request[0] == 1 && ++_writes == _lose)
					continue;
				byte[] reply = new byte[request.Length];
				Array.Copy(request, 1, reply, 1, request.Length - 1);
				reply[0] = Execute(request);
				_socket.Send(reply, reply.Length, sender);
			}
		}

		private static byte Execute(byte[] request)
		{
			string payload = Encoding.ASCII.GetString(request, 2, request.Length - 2);
			switch (request[0])
			{
				case 3:
					if (payload != UnlockText)
						return 1;
					_unlocked = true;
					Console.WriteLine("UNLOCK");
					return 0;
				case 4:
					_unlocked = false;
					Console.WriteLine("LOCK " + _memory.Count + " lines held");
					return 0;
				case 0:
					if (!_unlocked)
						return 1;
					_memory.Clear();
					_writes = 0;
					Console.WriteLine("ERASE");
					return 0;
				case 1:
					if (!_unlocked)
						return 1;
					string line = payload.TrimEnd('\r', '\n');
					if (line.Length == 0)
						return 0;
					if (!IsHexRecord(line))
						return 2;
					_memory.Add(line);
					Console.WriteLine("WRITE " + line);
					return 0;
				default:
					return 1;
			}
		}

		/// <summary>Intel HEX record: ':', byte count, address, type, data, checksum (all bytes sum to 0).</summary>
		private static bool IsHexRecord(string line)
		{
			if (line[0] != ':' || line.Length % 2 != 1 || line.Length < 11)
				return false;
			int sum = 0;
			for (int i = 1; i < line.Length; i += 2)
			{
				int value;
				if (!int.TryParse(line.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
					return false;
				sum += value;
			}
			int count = Convert.ToInt32(line.Substring(1, 2), 16);
			return line.Length == 11 + 2 * count && (sum & 0xFF) == 0;
		}
	}
}
