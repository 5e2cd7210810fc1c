/*
 * Drives 001's main window through CoreForm for the language dialog, the communication window and
 * help. Each test runs on its own temp folder and resets 001 to English before and after it runs,
 * because the language manager and main window are shared. The help tests write their own language
 * file with a help file entry. A shell script set as MONO_HELP_VIEWER records the argument help is
 * opened with, so the test can check whether help opened.
 */
extern alias MELDEVO001;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELDEVO001::MELDEVO;
using MELDEVO001::MELDEVO.ListItems;
using MELDEVO.Language;
using MELDEVO.Persistence;
using Xunit;

namespace MELDEVO.Tests.Core
{
	/// <summary>
	/// 001's language choice, communication window and help, in the main window of CoreForm.
	/// </summary>
	public class LanguageHelpTests : IDisposable
	{
		private const string Module = "192.0.2.20";
		private readonly CoreForm _app = CoreForm.Instance;
		/// <summary>
		/// The GUID makes the folder unique to each test instance; Dispose deletes it.
		/// </summary>
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "meldevo-help-" + Guid.NewGuid().ToString("N"));

		public LanguageHelpTests()
		{
			Directory.CreateDirectory(_dir);
			Dlg.Use001Language();
		}

		public void Dispose()
		{
			// back to English for the other tests
			Dlg.Use001Language();
			// Help tracking and the viewer variable are process-wide, so they are reset here for
			// the tests that run after this one.
			GlobalInfo.TrackHelp = false;
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
			// Closes any message box a failing help test left open.
			_app.CloseMessageBox();
			Directory.Delete(_dir, true);
		}

		[Fact]
		public void ChoosingGermanTranslatesMenusAndTexts()
		{
			ToolStripMenuItem file = _app.Field<ToolStripMenuItem>("_menuItemMainFile");
			ComboBox addresses = _app.Field<ComboBox>("_comboBoxIPAddresses");
			Assert.Equal("&File", _app.Ui(() => file.Text));

			Dlg.Start(_app.Form, "menuItemLanguage_Click");
			Form dialog = Dlg.WaitFor("DlgLanguage");
			// The language is picked by its shown name, as the user would pick it.
			Dlg.Do(dialog, () => Dlg.Field<ComboBox>(dialog, "_comboBoxLanguages").Text = "Deutsch");
			Dlg.Click(dialog, "_buttonOK");

			// The menu retranslates after OK is pressed, so the test polls for it; the choice is
			// then stored under ActiveLanguage.
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => file.Text) == "&Datei", 5000));
			Assert.Equal("Deutsch", Storage.Instance.Read("ActiveLanguage"));
			Assert.Equal("&Hilfe", _app.Ui(() => _app.Field<ToolStripMenuItem>("_menuItemMainHelp").Text));
			Assert.Equal("Nicht verbunden", _app.Ui(() => addresses.Items[0].ToString()));
			// The parent of the DeviceName item is a tree group, and its first column is also
			// translated.
			Assert.Equal("Identifikation", _app.Ui(() => ((ListItemBase)_app.Tree.FindItem(Identifier.DeviceName).Parent).GetColValue(0, FormatHint.Local)));
		}

		[Fact]
		public void CancelGivesTheWindowBackAndAChangeWhileConnectedKeepsTheConnection()
		{
			using (var device = new StandIn(true, "tcp"))
			{
				_app.Connect(Module);
				ToolStripMenuItem file = _app.Field<ToolStripMenuItem>("_menuItemMainFile");
				// Cancel is pressed first and OK second; after each, the dialog must be closed and
				// the main window enabled again.
				foreach (string button in new[] { "_buttonCancel", "_buttonOK" })
				{
					Dlg.Start(_app.Form, "menuItemLanguage_Click");
					Form dialog = Dlg.WaitFor("DlgLanguage");
					Dlg.Do(dialog, () => Dlg.Field<ComboBox>(dialog, "_comboBoxLanguages").Text = "Deutsch");
					Dlg.Click(dialog, button);
					Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgLanguage") == null && _app.Ui(() => _app.Form.Enabled), 5000), button);
				}
				Assert.True(CoreForm.WaitFor(() => _app.Ui(() => file.Text) == "&Datei", 5000));
				// Gives a reconnect or reread time to happen before the checks that show neither
				// took place.
				Thread.Sleep(1000);
				Assert.Equal(eMode.Connected, GlobalInfo.Mode);
				// the device was read once, at the connect
				Assert.Single(device.Output.Split('\n'), line => line.Contains("manufacturer_data=?"));
				_app.Disconnect();
			}
		}

		[Fact]
		public void CommunicationWindowListsSentAndReceivedLinesAndClears()
		{
			using (new StandIn(true, "tcp"))
			{
				_app.Connect(Module);
				// Options > Show communication
				_app.Ui(() => { _app.Field<ToolStripMenuItem>("_menuItemShowCommunicationWindow").PerformClick(); return 0; });
				Form window = Dlg.WaitFor("DlgCommunication");
				ListBox lines = Dlg.Field<ListBox>(window, "_listBoxCommunication");
				string all = _app.Ui(() => string.Join("\n", lines.Items.Cast<object>()));
				Assert.Contains("-> manufacturer_data", all);
				Assert.Contains("<- ok,manufacturer_data", all);
				// Clear empties the list at once, so the count read in the same UI call is 0.
				Assert.Equal(0, _app.Ui(() => { Dlg.Field<Button>(window, "_buttonClear").PerformClick(); return lines.Items.Count; }));
				// A second click on the same menu item hides the window again.
				_app.Ui(() => { _app.Field<ToolStripMenuItem>("_menuItemShowCommunicationWindow").PerformClick(); return 0; });
				Assert.False(_app.Ui(() => window.Visible));
				_app.Disconnect();
			}
		}

		/// <summary>Loads a language whose help file is helpFile, named relative to the program's folder.</summary>
		private void LoadLanguageWithHelpFile(string helpFile)
		{
			string language = Path.Combine(_dir, "lang_xx.xml");
			// A minimal language file with only the help file entry and the translation of the
			// HelpTopic_OpenHelp topic, which becomes the topic's anchor.
			File.WriteAllText(language, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SELDAVIK_MELDEVO600 Language=\"Test\"><HelpTopics>" +
				"<txt reference=\"MELDEVO600Helpfile\" translation=\"" + helpFile + "\" />" +
				"<txt reference=\"HelpTopic_OpenHelp\" translation=\"overview\" /></HelpTopics></SELDAVIK_MELDEVO600>");
			_app.Ui(() => { LangMan.LoadLanguageFileByFilename(language); return 0; });
		}

		[Fact]
		public void HelpOpensOnlyWhenAskedOrTracking()
		{
			string opened = Path.Combine(_dir, "opened");
			string viewer = Path.Combine(_dir, "viewer.sh");
			// The script writes its first argument to the file opened, which shows whether help
			// was started and with what.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
			// The script must be executable to run as the viewer.
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			// 001's help file (the test host's folder is the program's folder here)
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "MELDEVO", "MELDEVO.csproj")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			string help = Path.Combine(dir, "MELDEVO", "MELDEVO600.htm");
			// One ../ per path segment climbs from StartupPath to the root, and extra ones stay at
			// the root; for example, /a/b splits into three parts, giving ../../../ followed by
			// the absolute help path without its leading slash.
			string relative = string.Concat(Enumerable.Repeat("../", Application.StartupPath.Split('/').Length)) + help.TrimStart('/');
			LoadLanguageWithHelpFile(relative);

			GlobalInfo.TrackHelp = false;
			// Tracking is off and the call is not forced, so no viewer may start and no message
			// box may show.
			_app.Form.BeginInvoke((Action)(() => GlobalInfo.ShowHelp("HelpTopic_OpenHelp", false)));
			Thread.Sleep(1000);
			Assert.False(File.Exists(opened));
			Assert.Null(_app.CloseMessageBox());

			_app.Form.BeginInvoke((Action)(() => GlobalInfo.ShowHelp("HelpTopic_OpenHelp", true)));
			// The failure message is the text of any message box that showed instead.
			Assert.True(CoreForm.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Trim() != "", 5000), _app.CloseMessageBox());
			// The viewer gets the help file resolved against StartupPath, followed by ::/ and the
			// topic's translation.
			Assert.Equal(Path.Combine(Application.StartupPath, relative) + "::/overview", File.ReadAllText(opened).Trim());
		}

		[Fact]
		public void MissingHelpFileIsReportedAndStopsTracking()
		{
			LoadLanguageWithHelpFile("missing.htm");
			GlobalInfo.TrackHelp = true;
			// With tracking on and a help file that does not exist, the program shows a message
			// box that names the full path, and tracking is switched off.
			_app.Form.BeginInvoke((Action)(() => GlobalInfo.ShowHelp("HelpTopic_Scaling", false)));
			string text = null;
			Assert.True(CoreForm.WaitFor(() => (text = _app.CloseMessageBox()) != null, 5000));
			Assert.Contains("Helpfile not found", text);
			Assert.Contains(Path.Combine(Application.StartupPath, "missing.htm"), text);
			Assert.True(CoreForm.WaitFor(() => !GlobalInfo.TrackHelp, 2000));
		}
	}
}
