// Stand-in replacement (not the original library) for dotnetWinpCap's IPHeader, written from its callers
// in ethFlash/src/Form1.cs: reads the IPv4 header from the bytes after the Ethernet header.
using System;
using System.Net;

public class IPHeader {
	private IPAddress _sourceAddress;

	public IPHeader(byte[] ipBytes, int length) {
		byte[] source = new byte[4];
		Array.Copy(ipBytes, 12, source, 0, 4);
		_sourceAddress = new IPAddress(source);
	}

	public IPAddress SourceAddress {
		get { return _sourceAddress; }
	}
}
