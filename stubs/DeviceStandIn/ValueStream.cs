// Stand-in for the charge-amplifier module's UDP value stream (not the real firmware), for MELDEVO's line
// recorder. While the tcp part (TcpModule) holds data_stream_enabled 1 or 2, it sends datagrams to
// data_stream_target <ip>,<port> from port <port>+1 (the program accepts only that source port), carrying
// data_stream_rate measurements per second of the module's charge signal (TcpModule.ChargeNow, in the
// engineering unit: charge / sensitivity). Datagram layout as written beside 001's Packet.cs, big-endian:
//   UInt16 N, then N times { Single time in seconds since the stream was enabled, Single charge }.
// At most 100 measurements go into one datagram; a change of target or rate starts the stream anew.
// The source address is the one the system picks for the target (in the "device" namespace 192.0.2.20).
// It prints "stream <target> <rate>" when a stream starts and "stream off" when it stops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceStandIn
{
	static class ValueStream
	{
		private const int MaxPerDatagram = 100;

		public static void Start(string[] options)
		{
			var thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		private static void Run()
		{
			UdpClient socket = null;
			string running = null;
			DateTime start = DateTime.Now;
			long sent = 0;
			double rate = 1;
			while (true)
			{
				string enabled = TcpModule.Get("data_stream_enabled");
				string target = TcpModule.Get("data_stream_target");
				string rateText = TcpModule.Get("data_stream_rate");
				string wanted = (enabled == "1" || enabled == "2") ? target + " " + rateText : null;
				if (wanted != running)
				{
					if (socket != null)
					{
						socket.Close();
						socket = null;
						Console.WriteLine("stream off");
					}
					running = wanted;
					if (wanted != null)
					{
						string[] f = target.Split(',');
						int port = int.Parse(f[1]);
						rate = double.Parse(rateText, NumberStyles.Float, CultureInfo.InvariantCulture);
						socket = new UdpClient(new IPEndPoint(IPAddress.Any, port + 1));
						socket.Connect(IPAddress.Parse(f[0]), port);
						start = DateTime.Now;
						sent = 0;
						Console.WriteLine("stream " + target + " " + rateText);
					}
				}
				if (socket != null)
				{
					long due = (long)((DateTime.Now - start).TotalSeconds * rate);
					while (sent < due)
					{
						int count = (int)Math.Min(MaxPerDatagram, due - sent);
						var datagram = new List<byte>();
						datagram.Add((byte)(count >> 8));
						datagram.Add((byte)count);
						for (int i = 0; i < count; i++)
						{
							datagram.AddRange(BigEndian((float)((sent + i) / rate)));
							datagram.AddRange(BigEndian((float)Charge()));
						}
						try
						{
							socket.Send(datagram.ToArray(), datagram.Count);
						}
						catch (SocketException)
						{
							// nobody listens (ICMP port unreachable): the module streams on regardless
						}
						sent += count;
					}
				}
				Thread.Sleep(1);
			}
		}

		/// <summary>The charge in the engineering unit, as the live value of ch_status_extended.</summary>
		private static double Charge()
		{
			double sensitivityPc = double.Parse(TcpModule.Get("ch_sensor_sensitivity"), NumberStyles.Float, CultureInfo.InvariantCulture) / 1e-12;
			return TcpModule.ChargeNow() / sensitivityPc;
		}

		private static byte[] BigEndian(float value)
		{
			byte[] bytes = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return bytes;
		}
	}
}
