using System;

namespace NorraVo.HexFile
{
	/// <summary>
	/// Represents the version number of a firware. The version number has a 
	/// specific syntax: "#.#_dd.mm.yyyy"
	/// </summary>
	public class FirmwareVersionString : IComparable
	{
	// Show string versions
		public string Version
		{	// produces #.# without date
			get 
			{
				return MainVersion.ToString() + "." + SubVersion.ToString(); 
			}
		}

	// Internals
		private string  VersionString { get; set; }
		private int     MainVersion   { get { return GetMainVersion(VersionString); } }
		private int     SubVersion    { get { return GetSubVersion(VersionString); } }
		/// <summary>
		/// Parsed as day.month.year ("12.8.2014" is 12 August 2014) whatever the user's culture.
		/// </summary>
		private DateTime      Date    { get { return GetDate(VersionString); } }
		
		static private int GetMainVersion(string versionString)
		{
			try
			{
				// find major version number:
				int underlinePosition = versionString.IndexOf("_");
				if (underlinePosition == -1)
					return -1;

				string subStr = versionString.Substring(0, underlinePosition);
				int    dotPosition = subStr.IndexOf(".");
				if (dotPosition == -1)
					return -1;
				string mainstring = subStr.Substring(0, dotPosition);
				int mainint;
				if (int.TryParse(mainstring, out mainint))
					return mainint;
			}
			catch
			{
				return -1;
			}
			return -1;
		}
		static private int GetSubVersion(string versionString)
		{
			try
			{
				// find sub version number:
				int underlinePosition = versionString.IndexOf("_");
				if (underlinePosition == -1)
					return -1;

				string subStr = versionString.Substring(0, underlinePosition);
				int    dotPosition = subStr.IndexOf(".");
				if (dotPosition == -1)
					return -1;
				// Takes everything between the dot and the underscore. Example: "3.5_12.8.2014"
				// gives 5.
				string substring = subStr.Substring(dotPosition+1, subStr.Length - dotPosition - 1);
				int subint;
				if (int.TryParse(substring, out subint))
					return subint;
			}
			catch
			{
				return -1;
			}
			return -1;
		}
		static private DateTime GetDate(string versionString)
		{
			try
			{
				// find date:
				int underlinePosition = versionString.IndexOf("_");
				if (underlinePosition == -1)
					return DateTime.MinValue;

				string datestring = versionString.Substring(underlinePosition + 1, versionString.Length - underlinePosition - 1);
				DateTime date;
				if (DateTime.TryParseExact(datestring, "d.M.yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
					return date;
			}
			catch
			{
				return DateTime.MinValue;
			}
			return DateTime.MinValue;
		}
		static internal bool HasExpectedFormat(string versionString)
		{
			// Each of the three parts must parse; if any one fails, the file is not treated as a
			// MELDEVO hex file.
			return (
					(GetMainVersion(versionString) > -1) && 
					(GetSubVersion(versionString)  > -1) && 
					(GetDate(versionString)        != DateTime.MinValue)
				   );
		}

	// Constructor 
		public FirmwareVersionString(string versionString)
		{
			VersionString = versionString;
		}

		public int CompareTo(object obj)
		{
			if (obj == null)
				return 1;
			if (!(obj is FirmwareVersionString))
				return 1;
			
			FirmwareVersionString compareTo = obj as FirmwareVersionString;
			// The difference is taken the other way round on purpose, so higher versions sort
			// first. Example: 3.5 is compared with 3.4 first, then 3.4 with 3.4, and so on. If
			// both main and sub versions are equal, the later date comes first.
			if (compareTo.MainVersion != MainVersion)
				return compareTo.MainVersion - MainVersion;

			if (compareTo.SubVersion != SubVersion)
				return compareTo.SubVersion - SubVersion;

			return DateTime.Compare(compareTo.Date, Date);
		}

	}
}
