/*
 * Lets the user pick a firmware hex file for a given hardware version. The constructor creates the
 * dialog and hooks its directory-change event. FillDialog scans the directory kept in application
 * settings and shows the matching files. HaveHexFileToUpgrade runs the dialog and, on OK, stores
 * the chosen file's full path and the dialog's position. A directory change made from inside the
 * dialog writes the new path to settings and refills the same dialog, and Dispose unhooks that
 * event handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using NorraVo.Dialogs;
using NorraVo.HexFile;
using NorraVo.Properties;
using MELDEVO.Language;

namespace NorraVo
{
	/// <summary>
	/// Support class to unload the MainForm. Handles all details around 
	/// choosing a firmware - display the firmware list and choose a firmware
	/// of this list.
	/// </summary>
	public class ChooseFirmware
	{
	// Properties
		internal string MELDEVOHexfileToUpgrade { get; private set; }
		internal Point DesktopLocation { get; private set; }
		/// <summary>
		/// Compared by MatchesHardwareVersion against each file's header; files that do not match
		/// are left out of the list.
		/// </summary>
		private string HardwareVersionToMatch { get; set; }

	// Fields
		private DlgChooseFirmware                _dlgUpgradeFirmware;
		/// <summary>
		/// Rebuilt by every FillDialog call; its order matches the rows shown, so the dialog's
		/// selected index picks an entry from it.
		/// </summary>
		private List<FirmwareDescription>        _listFirmwareDescriptions;

	//Constructor
		internal ChooseFirmware(string hardwareVersionToMatch)
		{
			HardwareVersionToMatch    = hardwareVersionToMatch;
			_listFirmwareDescriptions = new List<FirmwareDescription>();
			_dlgUpgradeFirmware       = new DlgChooseFirmware();
			_dlgUpgradeFirmware.ChangeFirmwareDirectoryEvent += new DlgChooseFirmware.ChangeFirmwareDirectoryEventHandler(_dlgUpgradeFirmware_ChangeFirmwareDirectoryEvent);
		}
		internal void Dispose()
		{
			_dlgUpgradeFirmware.ChangeFirmwareDirectoryEvent -= new DlgChooseFirmware.ChangeFirmwareDirectoryEventHandler(_dlgUpgradeFirmware_ChangeFirmwareDirectoryEvent);
		}

	// Methods - private
		static private string FirmwareDirectoryInSettings
		{
			get
			{
				Settings settings = new Settings();
				try
				{
					return settings.FirmwarePath;
				}
				catch
				{
					// Fallback when reading the setting throws; the folder browser then starts
					// there and FillDialog scans it.
					return @"c:\";
				}
			}
			set
			{
				Settings settings = new Settings();
				try
				{
					settings.FirmwarePath = value;
				}
				catch {}
				// Save runs whether or not the assignment above succeeded.
				settings.Save();
			}
		}

	// Methods - internal
		internal static void ChangeFirmwareDirectory()
		{
			FolderBrowserDialog fd = new FolderBrowserDialog();
			fd.Description  = LangMan.TranslateText("Choose firmware directory", "Text");
			fd.SelectedPath = FirmwareDirectoryInSettings;
			// On cancel the stored path stays unchanged, and the event handler still refills the
			// dialog from it.
			if (DialogResult.OK == fd.ShowDialog())
			{
				FirmwareDirectoryInSettings = fd.SelectedPath;
			}
			fd.Dispose();
		}
		private void _dlgUpgradeFirmware_ChangeFirmwareDirectoryEvent()
		{
			ChangeFirmwareDirectory();
			// Refills from the possibly new directory so that the list and the stored directory
			// agree before the user picks a row.
			FillDialog();
		}
		internal bool HaveHexFileToUpgrade()
		{
			if (_dlgUpgradeFirmware == null) return false;
			FillDialog();
			if (DialogResult.OK == _dlgUpgradeFirmware.ShowDialog())
			{
				// -1 means no row was chosen; the upper bound guards the index into a list that
				// FillDialog may have rebuilt shorter.
				if (_dlgUpgradeFirmware.SelectedFirmwareIndex == -1 || _dlgUpgradeFirmware.SelectedFirmwareIndex >= _listFirmwareDescriptions.Count)
					return false;
				DesktopLocation = _dlgUpgradeFirmware.DesktopLocation;
				// The directory comes from settings, which is the one the list was built from, and
				// is joined with the stored file name only.
				MELDEVOHexfileToUpgrade = Path.Combine(FirmwareDirectoryInSettings, _listFirmwareDescriptions[_dlgUpgradeFirmware.SelectedFirmwareIndex].Filename);
				return true;
			}
			return false;
		}
		private void FillDialog()
		{
			_dlgUpgradeFirmware.FirmwareDirectory = FirmwareDirectoryInSettings;
			// A fresh list on every call, so entries from a previous directory do not survive.
			_listFirmwareDescriptions             = new List<FirmwareDescription>();

			if (Directory.Exists(FirmwareDirectoryInSettings))
			{
				string[] hexFiles = null;
				try
				{
					// A failure here, for example missing access, is swallowed, and the dialog
					// then shows an empty list.
					hexFiles = Directory.GetFiles(FirmwareDirectoryInSettings,"*.hex");
				}
				catch (Exception)
				{
				}
				if (hexFiles != null && hexFiles.Length > 0)
				{
					foreach (string hexFile in hexFiles)
					{
						// Only the two header lines are read here; the records are loaded later
						// through LoadContent.
						MELDEVOHexFile meldevoHexFile = new MELDEVOHexFile(hexFile);
						if (meldevoHexFile.IsValid && meldevoHexFile.MatchesHardwareVersion(HardwareVersionToMatch))
						{
							// The list is sorted below by FirmwareVersionString.CompareTo, which
							// compares the other value against this one and so puts the newest
							// first: 3.5 precedes 3.4, and for equal versions the later date comes
							// first.
							_listFirmwareDescriptions.Add(new FirmwareDescription(meldevoHexFile.FileName, meldevoHexFile.FirmwareVersion));
						}
					}
				}
			}

			// Sorts firmware according to its version:
			_listFirmwareDescriptions.Sort();

			// Fills the dialog:
			_dlgUpgradeFirmware.DisplayFirmwareList(_listFirmwareDescriptions);
		}
	}
}
