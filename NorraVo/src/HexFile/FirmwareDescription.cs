using System;

namespace NorraVo.HexFile
{
	/// <summary>
	/// Representation of all available firmware for a particular hardware.
	/// the firmware versions here sort them out according to its version numbers.
	/// </summary>
	public class FirmwareDescription : IComparable
	{
	// Properties
		public FirmwareVersionString FirmwareVersion { get; private set; }
		public string                Filename        { get; private set; }

	// Constructor
		public FirmwareDescription(string filename, string firmwareVersionString)
		{
			Filename = filename;
			FirmwareVersion = new FirmwareVersionString(firmwareVersionString);
		}

	// Methods
		public int CompareTo(object obj)
		{
			// Sort a new and an existing one:
			if (obj == null)
				return 1;
			// A null object or an object of another type sorts before this one.
			if ( !(obj is FirmwareDescription) )
				return 1;
			// FirmwareVersionString sorts in descending order, so List.Sort puts the newest
			// firmware first.
			return FirmwareVersion.CompareTo((obj as FirmwareDescription).FirmwareVersion);
		}
	}
}
