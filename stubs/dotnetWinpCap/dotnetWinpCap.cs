// Stand-in replacement (not the original library) for the dotnetWinpCap capture wrapper, written from
// its callers in ethFlash/src/Form1.cs: only the members Form1 uses, handing the capture to
// SharpPcap over libpcap (Mono finds libpcap through SharpPcap.dll.config).
using System;
using System.Collections;
using SharpPcap;
using SharpPcap.LibPcap;

public class dotnetWinpCap {
	public delegate void ReceivePacket(object sender, PacketHeader p, byte[] s);
	public event ReceivePacket OnReceivePacket;

	private LibPcapLiveDevice _device;
	private string _lastError = "";

	/// <summary>The capture adapters libpcap lists, as Device.</summary>
	public static ArrayList FindAllDevs() {
		ArrayList list = new ArrayList();
		foreach (LibPcapLiveDevice dev in LibPcapLiveDeviceList.New()) {
			list.Add(new Device(dev.Name, dev.Description));
		}
		return list;
	}

	/// <summary>Opens the adapter; flags 1 = promiscuous. False on failure, with LastError.</summary>
	public bool Open(string deviceName, int snaplen, int flags, int readTimeoutMs) {
		foreach (LibPcapLiveDevice dev in LibPcapLiveDeviceList.New()) {
			if (dev.Name != deviceName) {
				continue;
			}
			try {
				// Immediate mode hands every frame over at once (libpcap has no min-to-copy).
				dev.Open(new DeviceConfiguration {
					Snaplen = snaplen,
					Mode = (flags & 1) != 0 ? DeviceModes.Promiscuous : DeviceModes.None,
					ReadTimeout = readTimeoutMs,
					Immediate = true
				});
			} catch (PcapException ex) {
				_lastError = ex.Message;
				return false;
			}
			dev.OnPacketArrival += Arrival;
			_device = dev;
			return true;
		}
		_lastError = "No such adapter: " + deviceName;
		return false;
	}

	private void Arrival(object sender, PacketCapture e) {
		RawCapture raw = e.GetPacket();
		ReceivePacket handler = OnReceivePacket;
		if (handler != null) {
			handler(this, new PacketHeader(raw.PacketLength), raw.Data);
		}
	}

	public string LastError {
		get { return _lastError; }
	}

	public bool IsOpen {
		get { return _device != null && _device.Opened; }
	}

	public bool IsListening {
		get { return _device != null && _device.Started; }
	}

	/// <summary>WinPcap's pcap_setmintocopy; libpcap has none, Open sets immediate mode instead.</summary>
	public void SetMinToCopy(int bytes) {
	}

	public void StartListen() {
		if (_device != null && _device.Opened) {
			_device.StartCapture();
		}
	}

	/// <summary>Stops listening and closes the adapter.</summary>
	public void Close() {
		if (_device == null) {
			return;
		}
		if (_device.Started) {
			_device.StopCapture();
		}
		_device.OnPacketArrival -= Arrival;
		_device.Close();
		_device = null;
	}
}
