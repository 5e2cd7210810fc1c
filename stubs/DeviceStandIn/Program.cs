// Stand-in for the device (not the real firmware): one program that plays the charge-amplifier
// module(s) and the MELDEVO600 boot loader on this machine's test addresses, so that the three
// programs can run their jobs. Its answers are computed from what it was sent and what it holds.
//
// Usage: DeviceStandIn.exe <part> [options] [<part> [options] ...]
// Each part starts its own listeners; the program runs until it is killed or standard input closes.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DeviceStandIn
{
	static class Program
	{
		static int Main(string[] args)
		{
			var parts = new List<List<string>>();
			foreach (string arg in args)
			{
				if (!arg.StartsWith("-") || parts.Count == 0)
					parts.Add(new List<string>());
				parts[parts.Count - 1].Add(arg);
			}
			foreach (List<string> part in parts)
			{
				string[] options = part.GetRange(1, part.Count - 1).ToArray();
				switch (part[0])
				{
					// Each device part adds its case here: e.g. case "bootloader": BootLoader.Start(options); break;
					case "bootloader": BootLoader.Start(options); break;
					case "modules": UdpModules.Start(options); break;
					case "tcp": TcpModule.Start(options); break;
					case "stream": ValueStream.Start(options); break;
					default:
						Console.Error.WriteLine("unknown part: " + part[0]);
						return 2;
				}
			}
			Console.WriteLine("ready");
			Console.Out.Flush();
			// Ends when standard input closes (the test or script that started it went away).
			while (Console.In.ReadLine() != null) { }
			return 0;
		}
	}
}
