// Stand-in replacement (not the original library) for dotnetWinpCap's PacketHeader, written from its
// callers in ethFlash/src/Form1.cs: the capture header of one frame.
public class PacketHeader {
	private int _length;

	public PacketHeader(int length) {
		_length = length;
	}

	/// <summary>The frame's length on the wire (may exceed the captured bytes).</summary>
	public int Length {
		get { return _length; }
	}
}
