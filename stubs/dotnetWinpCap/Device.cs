// Stand-in replacement (not the original library) for dotnetWinpCap's Device, written from its callers
// in ethFlash/src/Form1.cs: a capture adapter as FindAllDevs lists it.
public class Device {
	private string _name;
	private string _description;

	public Device(string name, string description) {
		_name = name;
		_description = description;
	}

	/// <summary>The libpcap adapter name that dotnetWinpCap.Open takes.</summary>
	public string Name {
		get { return _name; }
	}

	public string Description {
		get { return _description; }
	}
}
