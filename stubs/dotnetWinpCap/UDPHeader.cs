// Stand-in replacement (not the original library) for dotnetWinpCap's UDPHeader, written from its
// callers in ethFlash/src/Form1.cs: reads the UDP header from the bytes after the IP header.
public class UDPHeader {
	private string _sourcePort;

	public UDPHeader(byte[] udpBytes, int length) {
		// Big-endian on the wire, given as decimal text.
		_sourcePort = ((udpBytes[0] << 8) | udpBytes[1]).ToString();
	}

	public string SourcePort {
		get { return _sourcePort; }
	}
}
