// Stand-in for the charge-amplifier module's TCP text protocol (not the real firmware), for MELDEVO:
// TCP port 23 on every address of the namespace it runs in. No banner; each request line ("cmd=?",
// "cmd?", "cmd value", "cmd") gets one reply in one write: "ok,cmd=value" (or "notok,cmd" when the
// value is refused). Every setting is kept as state in Settings (device format, as on the wire), so
// what is set is what is read back; the live value, peaks, thresholds and outputs follow a charge
// signal that changes over time. Each request is printed on stdout ("tcp <request>").
// Wire scalings: ch_sensor_sensitivity in C/unit (4 pC/unit = 4e-12), ch_gain field 1 = 10/(gain pC * 1e-12),
// reset inverted (wire 0 = reset on). Multi-line replies are joined with "\n\r".
// ch_status_extended reply (field order as written beside MsgChannelExtendedStatus in 001):
//   value,overload,peakMin,peakMax,limit1,limit2,input,output1Set,output2Set,parameterSet
// Options: -port=N (default 23)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
	static class TcpModule
	{
		/// <summary>The module's settings, keyed by command (digital outputs and limit switches by number).
		/// Lock it to read or write; other parts use Get/Set.</summary>
		public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

		private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
		{
			{ "manufacturer", "SELDAVIK" }, { "device_type", "MELDEVO600" }, { "firmware_revision", "3.0.1" },
			{ "hardware_revision", "1.0" }, { "serial_number", "600001" }, { "device_name", "Module1" },
			{ "ethernet_address", "02:00:00:00:00:20" }, { "engineering_unit", "N" },
			{ "ch_sensor_sensitivity", "4E-12" }, { "ch_gain", "1E+10" }, { "ch_hpf", "0" }, { "ch_lpf", "10000" },
			{ "ch_out_offset", "0" }, { "ch_overload_reserve", "10" }, { "data_stream_rate", "100" },
			{ "ch_analog_out_mode", "0" }, { "data_stream_enabled", "0" }, { "data_stream_target", "0.0.0.0,5000" },
			{ "reset", "1" }, { "reset_polarity", "0" }, { "autoscale_allow", "1" }, { "digital_input", "1,0,0" },
			{ "digital_output1", "1,0,0" }, { "digital_output2", "1,0,2" }, { "set_digital_output1", "0" },
			{ "set_digital_output2", "0" }, { "ch_limit_switch1", "1,100,0,5" }, { "ch_limit_switch2", "2,-50,1,5" },
			{ "par_packet_switch", "1" }, { "set_rgb_led", "0" },
		};

		/// <summary>Settings that belong to a parameter set; par_packet_switch swaps them with the other set.</summary>
		private static readonly string[] ParameterSetKeys = { "ch_sensor_sensitivity", "ch_gain", "engineering_unit",
			"ch_hpf", "ch_lpf", "ch_out_offset", "ch_overload_reserve", "ch_analog_out_mode", "reset_polarity",
			"ch_limit_switch1", "ch_limit_switch2", "digital_input", "digital_output1", "digital_output2" };
		private static readonly Dictionary<string, string> _otherSet = new Dictionary<string, string>();

		private static readonly DateTime _start = DateTime.Now;
		private static double _peakMin, _peakMax;
		private static bool _peaksValid;
		private static readonly bool[] _limitLatched = new bool[2];

		public static string Get(string key)
		{
			lock (Settings)
				return Settings.ContainsKey(key) ? Settings[key] : null;
		}

		public static void Set(string key, string value)
		{
			lock (Settings)
				Settings[key] = value;
		}

		public static void Start(string[] options)
		{
			int port = 23;
			foreach (string option in options)
			{
				if (option.StartsWith("-port="))
					port = int.Parse(option.Substring("-port=".Length));
			}
			FactoryDefault();
			var listener = new TcpListener(IPAddress.Any, port);
			listener.Start();
			var thread = new Thread(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					// A module that goes away (the stand-in ends) resets its connections.
					client.LingerState = new LingerOption(true, 0);
					var serve = new Thread(() => Serve(client));
					serve.IsBackground = true;
					serve.Start();
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private static void FactoryDefault()
		{
			lock (Settings)
			{
				Settings.Clear();
				_otherSet.Clear();
				foreach (KeyValuePair<string, string> pair in Defaults)
					Settings[pair.Key] = pair.Value;
				foreach (string key in ParameterSetKeys)
					_otherSet[key] = Defaults[key];
				_peaksValid = false;
				_limitLatched[0] = _limitLatched[1] = false;
			}
		}

		private static void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			string local = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString();
			var pending = new StringBuilder();
			byte[] buffer = new byte[1024];
			try
			{
				int count;
				while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					pending.Append(Encoding.ASCII.GetString(buffer, 0, count));
					string text = pending.ToString();
					int end;
					while ((end = text.IndexOf('\n')) >= 0)
					{
						string request = text.Substring(0, end).Trim('\r', '\n');
						text = text.Substring(end + 1);
						if (request.Length == 0)
							continue;
						Console.WriteLine("tcp " + request);
						string reply;
						bool close;
						lock (Settings)
							reply = Answer(request, local, out close);
						byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r\n");
						stream.Write(bytes, 0, bytes.Length);
						if (close)
						{
							// restart / factory default: the module drops the connection after its reply
							Thread.Sleep(200);
							client.Close();
							return;
						}
					}
					pending.Clear().Append(text);
				}
			}
			catch (Exception)
			{
			}
			client.Close();
		}

		/// <summary>Works out the reply to one request (caller holds the Settings lock).</summary>
		private static string Answer(string request, string localAddress, out bool close)
		{
			close = false;
			string cmd, value = null;
			bool defaults = false;
			if (request.EndsWith("=?"))
				cmd = request.Substring(0, request.Length - 2);
			else if (request.EndsWith("?"))
			{
				cmd = request.Substring(0, request.Length - 1);
				defaults = true;
			}
			else
			{
				int space = request.IndexOf(' ');
				cmd = space < 0 ? request : request.Substring(0, space);
				value = space < 0 ? "" : request.Substring(space + 1).Trim();
			}
			string ok = "ok," + cmd + "=";
			string notok = "notok," + cmd;
			bool set = value != null;
			switch (cmd)
			{
				case "manufacturer_data":
					if (set) return notok;
					return "ok,manufacturer_data\n\rmanufacturer=" + Settings["manufacturer"] + "\n\rdevice_type=" +
						Settings["device_type"] + "\n\rfirmware_revision=" + Settings["firmware_revision"] +
						"\n\rhardware_revision=" + Settings["hardware_revision"] + "\n\rserial_number=" + Settings["serial_number"];
				case "ethernet_address":
					return set ? notok : ok + Settings[cmd];
				case "device_name":
				case "engineering_unit":
					if (set)
					{
						if (value.Length == 0 || value.Contains(",")) return notok;
						Settings[cmd] = value;
					}
					return ok + Settings[cmd];
				case "ch_hpf":
					if (defaults) return "ok,ch_hpf (0.1,1,10)";
					return Float(cmd, value, 0, 10, ok, notok);
				case "ch_lpf":
					if (defaults) return "ok,ch_lpf (min=1,max=30000)";
					return Float(cmd, value, 1, 40000, ok, notok);
				case "ch_out_offset":
					return Float(cmd, value, -10, 10, ok, notok);
				case "ch_overload_reserve":
					return Float(cmd, value, 0, 100, ok, notok);
				case "data_stream_rate":
					return Float(cmd, value, 1, 10000, ok, notok);
				case "ch_sensor_sensitivity":
					return Float(cmd, value, 1e-15, 1e-6, ok, notok);
				case "ch_gain":
					if (set && Float(cmd, value, 1e7, 1e13, ok, notok) == notok) return notok;
					return ok + Settings[cmd] + ",0," + Range(GainPc());
				case "ch_sys_gain":
					if (set) return notok;
					return ok + Wire(10 * SensitivityPc() / GainPc()) + ",0," + Range(GainPc());
				case "ch_analog_out_mode":
					return Int(cmd, value, 0, 3, ok, notok);
				case "data_stream_enabled":
					return Int(cmd, value, 0, 2, ok, notok);
				case "reset_polarity":
				case "autoscale_allow":
					return Int(cmd, value, 0, 1, ok, notok);
				case "reset":
					if (set && Int(cmd, value, 0, 1, ok, notok) == notok) return notok;
					return ok + Settings[cmd] + "," + Settings["reset_polarity"];
				case "par_packet_switch":
					if (set)
					{
						if (value != "1" && value != "2") return notok;
						if (value != Settings[cmd])
						{
							foreach (string key in ParameterSetKeys)
							{
								string held = _otherSet[key];
								_otherSet[key] = Settings[key];
								Settings[key] = held;
							}
							Settings[cmd] = value;
						}
					}
					return ok + Settings[cmd];
				case "set_rgb_led":
					return Int(cmd, value, 0, 7, ok, notok);
				case "ip_address":
					if (set)
					{
						string[] f = value.Split(',');
						IPAddress a;
						int mode, port;
						if (f.Length != 5 || !int.TryParse(f[0], out mode) || mode < 1 || mode > 2 ||
							!IPAddress.TryParse(f[1], out a) || !int.TryParse(f[2], out port) ||
							!IPAddress.TryParse(f[3], out a) || !IPAddress.TryParse(f[4], out a))
							return notok;
						Settings[cmd] = value;
					}
					string ip;
					if (!Settings.TryGetValue(cmd, out ip))
						ip = "1," + localAddress + ",23,255.255.255.0,0.0.0.0";
					return ok + ip;
				case "data_stream_target":
					if (set)
					{
						string[] f = value.Split(',');
						IPAddress a;
						int port;
						if (f.Length != 2 || !IPAddress.TryParse(f[0], out a) || !int.TryParse(f[1], out port) || port < 1 || port > 65534)
							return notok;
						Settings[cmd] = value;
					}
					return ok + Settings[cmd];
				case "digital_input":
					if (set)
					{
						if (!Ints(value, 3, new[] { 1, 1, 2 })) return notok;
						Settings[cmd] = value;
					}
					return ok + Settings[cmd];
				case "digital_output":
				case "ch_limit_switch":
					if (!set)
						return ok + "1," + Output(cmd, 1) + "\n\r" + ok + "2," + Output(cmd, 2);
					{
						int comma = value.IndexOf(',');
						string no = comma < 0 ? "" : value.Substring(0, comma);
						if (no != "1" && no != "2") return notok;
						string fields = value.Substring(comma + 1);
						if (cmd == "digital_output")
						{
							if (!Ints(fields, 3, new[] { 1, 1, no == "1" ? 3 : 4 })) return notok;
							Settings[cmd + no] = fields;
						}
						else
						{
							string[] f = fields.Split(',');
							double thr, hyst;
							int pol;
							if (f.Length != 3 || !double.TryParse(f[0], NumberStyles.Float, CultureInfo.InvariantCulture, out thr) ||
								!int.TryParse(f[1], out pol) || pol < 0 || pol > 1 ||
								!double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out hyst))
								return notok;
							// the module keeps the hysteresis as a positive number
							Settings[cmd + no] = no + "," + Wire(thr) + "," + pol + "," + Wire(Math.Abs(hyst));
						}
						return ok + no + "," + Output(cmd, int.Parse(no));
					}
				case "set_digital_output":
					{
						string[] f = (value ?? "").Split(',');
						if (f.Length != 2 || (f[0] != "1" && f[0] != "2") || (f[1] != "0" && f[1] != "1"))
							return notok;
						// only a software controlled output that is enabled can be set
						if (Settings["digital_output" + f[0]].Split(',')[0] != "1" || Settings["digital_output" + f[0]].Split(',')[2] != "2")
							return notok;
						Settings["set_digital_output" + f[0]] = f[1];
						return ok + value;
					}
				case "ch_clear_limit_switch":
					if (value != "1" && value != "2") return notok;
					_limitLatched[int.Parse(value) - 1] = false;
					return ok + value;
				case "reset_peak_values":
					{
						if (value != "0" && value != "1" && value != "2") return notok;
						double now = UnitValue();
						if (value != "1") _peakMax = now;
						if (value != "0") _peakMin = now;
						return ok + value;
					}
				case "ch_status_extended":
					return set ? notok : ok + Status();
				case "restart":
				case "factory_default":
					if (!set || value != "") return notok;
					if (cmd == "factory_default")
						FactoryDefault();
					close = true;
					return "ok," + cmd;
				// Further commands (e.g. ch_autoscale) add their case here.
				case "ch_autoscale":
					return TcpAutoScale.Answer(value, ok, notok);
				default:
					return notok;
			}
		}

		/// <summary>Getter, or a setter of a float within min..max stored as sent.</summary>
		private static string Float(string cmd, string value, double min, double max, string ok, string notok)
		{
			double v;
			if (value != null)
			{
				if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) || v < min || v > max)
					return notok;
				Settings[cmd] = value;
			}
			return ok + Settings[cmd];
		}

		private static string Int(string cmd, string value, int min, int max, string ok, string notok)
		{
			int v;
			if (value != null)
			{
				if (!int.TryParse(value, out v) || v < min || v > max)
					return notok;
				Settings[cmd] = value;
			}
			return ok + Settings[cmd];
		}

		/// <summary>True when text is count comma separated integers, each 0..max[i].</summary>
		private static bool Ints(string text, int count, int[] max)
		{
			string[] f = text.Split(',');
			if (f.Length != count) return false;
			for (int i = 0; i < count; i++)
			{
				int v;
				if (!int.TryParse(f[i], out v) || v < 0 || v > max[i]) return false;
			}
			return true;
		}

		private static string Output(string cmd, int no)
		{
			string held = Settings[cmd + no];
			return cmd == "ch_limit_switch" ? held.Substring(held.IndexOf(',') + 1) : held;
		}

		private static double D(string key)
		{
			return double.Parse(Settings[key], NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private static string Wire(double value)
		{
			return value.ToString("G6", CultureInfo.InvariantCulture);
		}

		private static double SensitivityPc() { return D("ch_sensor_sensitivity") / 1e-12; }
		private static double GainPc() { return 10 / (D("ch_gain") * 1e-12); }
		private static int Range(double gainPc) { return gainPc <= 100 ? 1 : gainPc <= 1000 ? 2 : gainPc <= 10000 ? 3 : 4; }

		/// <summary>The charge at the sensor in pC: a slow sine of 250 pC.</summary>
		public static double ChargeNow()
		{
			return 250 * Math.Sin(2 * Math.PI * (DateTime.Now - _start).TotalSeconds / 10);
		}

		/// <summary>The live value in the engineering unit; 0 while reset is on (wire reset "0").</summary>
		private static double UnitValue()
		{
			if (Settings["reset"] == "0") return 0;
			return ChargeNow() / SensitivityPc();
		}

		private static string Status()
		{
			double value = UnitValue();
			bool overload = Math.Abs(ChargeNow()) > GainPc();
			if (!_peaksValid)
			{
				_peakMin = _peakMax = value;
				_peaksValid = true;
			}
			_peakMin = Math.Min(_peakMin, value);
			_peakMax = Math.Max(_peakMax, value);
			for (int i = 0; i < 2; i++)
			{
				string[] f = Settings["ch_limit_switch" + (i + 1)].Split(',');
				double thr = double.Parse(f[1], CultureInfo.InvariantCulture);
				if (f[2] == "0" ? value > thr : value < thr)
					_limitLatched[i] = true;
			}
			// nothing is wired to the digital input
			int input = 0;
			return Wire(value) + "," + (overload ? 1 : 0) + "," + Wire(_peakMin) + "," + Wire(_peakMax) + "," +
				(_limitLatched[0] ? 1 : 0) + "," + (_limitLatched[1] ? 1 : 0) + "," + input + "," +
				OutputLevel(1, overload) + "," + OutputLevel(2, overload) + "," + Settings["par_packet_switch"];
		}

		/// <summary>Digital output n (enable,inverted,mode): 0 threshold n, 1 overload, 2 software set
		/// (reported as set, without Invert), 3 system error (none), 4 parameter set 2 active.</summary>
		private static int OutputLevel(int no, bool overload)
		{
			string[] f = Settings["digital_output" + no].Split(',');
			if (f[0] != "1") return 0;
			bool on;
			switch (f[2])
			{
				case "0": on = _limitLatched[no - 1]; break;
				case "1": on = overload; break;
				case "2": on = Settings["set_digital_output" + no] == "1"; break;
				case "4": on = Settings["par_packet_switch"] == "2"; break;
				default: on = false; break;
			}
			return (on ^ (f[1] == "1" && f[2] != "2")) ? 1 : 0;
		}
	}
}
