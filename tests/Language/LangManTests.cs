/*
 * Checks how LangMan translates Windows Forms against a small German language file that each test
 * writes into its own temp directory. The constructor writes the file, calls Init with that
 * directory and the "lang_??.xml" pattern, and loads "Deutsch", so every test starts with that
 * language loaded; Dispose deletes the directory. LangMan is static, so WriteMode is switched off
 * both before loading and after each test, which keeps the recording test from leaking into the
 * others. The third test records a form's own texts into a new file, then loads that file back and
 * checks that it translates.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MELDEVO.Controls.Tree;
using MELDEVO.Language;
using Xunit;

namespace MELDEVO.Tests.Language
{
	public class LangManTests : IDisposable
	{
		/// <summary>
		/// The root element and its Language attribute match the project and language passed to
		/// Init and LoadLanguageFile. Under the form element, entries are keyed by control name:
		/// list view headers are h0, h1 by column index, tree columns are attributes named after
		/// each column, and the up-down holds ItemN plus Text. Menu, Text and Messages entries are
		/// keyed by reference. "&amp;amp;" is XML escaping, so the menu text that comes back is
		/// "&amp;Datei".
		/// </summary>
		private const string	LangFile =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
			"<TestProject Language=\"Deutsch\" Font=\"DejaVu Sans\">\n" +
			"  <FormTest Text=\"Testfenster\">\n" +
			"    <labelName Text=\"Name\" />\n" +
			"    <groupBoxOptions Text=\"Optionen\">\n" +
			"      <checkBoxActive Text=\"Aktiv\" />\n" +
			"    </groupBoxOptions>\n" +
			"    <listViewModules><h0 Text=\"Modul\" /><h1 Text=\"Adresse\" /></listViewModules>\n" +
			"    <treeModules Attribute=\"Eigenschaft\" Value=\"Wert\" />\n" +
			"    <upDownMode Item0=\"Aus\" Item1=\"Ein\" Text=\"Ein\" />\n" +
			"  </FormTest>\n" +
			"  <Menu>\n" +
			"    <txt reference=\"menuItemFile\" translation=\"&amp;Datei\" />\n" +
			"    <txt reference=\"menuItemExit\" translation=\"Beenden\" />\n" +
			"  </Menu>\n" +
			"  <Text>\n" +
			"    <txt reference=\"Yes\" translation=\"Ja\" />\n" +
			"  </Text>\n" +
			"  <Messages>\n" +
			"    <msg reference=\"Scan failed\" translation=\"Suche fehlgeschlagen\" translatedCaption=\"Fehler\" />\n" +
			"  </Messages>\n" +
			"</TestProject>\n";

		private string			_dir;

		public LangManTests()
		{
			// The GUID suffix keeps separate test runs from sharing a directory or a language
			// file.
			_dir = Path.Combine(Path.GetTempPath(), "LangManTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_dir);
			File.WriteAllText(Path.Combine(_dir, "lang_de.xml"), LangFile);
			LangMan.WriteMode = false;
			// The "lang_??.xml" pattern matches the lang_de.xml written just above, so
			// LoadLanguageFile("Deutsch") can find it in _dir.
			LangMan.Init("TestProject", "English", _dir, "lang_??.xml");
			LangMan.LoadLanguageFile("Deutsch");
		}

		public void Dispose()
		{
			LangMan.WriteMode = false;
			Directory.Delete(_dir, true);
		}

		// A form as the programs build it: controls in a container, a list view, a menu and a tree;
		// a second list view and a menu item that the file does not name, an up-down, an unnamed combo
		// box and list view.
		private static Form CreateForm()
		{
			Form form = new Form();
			form.Name = "FormTest";
			form.Text = "Test form";
			Label label = new Label();
			label.Name = "labelName";
			label.Text = "label";
			GroupBox group = new GroupBox();
			group.Name = "groupBoxOptions";
			group.Text = "Options";
			CheckBox check = new CheckBox();
			check.Name = "checkBoxActive";
			check.Text = "Active";
			group.Controls.Add(check);
			ListView list = new ListView();
			list.Name = "listViewModules";
			list.Columns.Add("Module");
			list.Columns.Add("Address");
			ListView other = new ListView();
			other.Name = "listViewOther";
			other.Columns.Add("Other");
			DomainUpDown upDown = new DomainUpDown();
			upDown.Name = "upDownMode";
			upDown.Items.Add("Off");
			upDown.Items.Add("On");
			upDown.Text = "On";
			ComboBox unnamed = new ComboBox();
			unnamed.Items.Add("item");
			ListView unnamedList = new ListView();
			unnamedList.Columns.Add("Column");
			TreeViewAdv tree = new TreeViewAdv();
			tree.Name = "treeModules";
			foreach (string name in new[] { "Attribute", "Value" })
			{
				TreeColumn column = new TreeColumn();
				column.Name = name;
				column.Text = name + " text";
				tree.Columns.Add(column);
			}
			MenuStrip menu = new MenuStrip();
			menu.Name = "menuStrip";
			ToolStripMenuItem file = new ToolStripMenuItem("File");
			file.Name = "menuItemFile";
			ToolStripMenuItem exit = new ToolStripMenuItem("Exit");
			exit.Name = "menuItemExit";
			file.DropDownItems.Add(exit);
			menu.Items.Add(file);
			ToolStripMenuItem help = new ToolStripMenuItem("Help");
			help.Name = "menuItemHelp";
			menu.Items.Add(help);
			// The check box sits inside the group box, not directly on the form, so translation
			// has to reach nested controls.
			form.Controls.AddRange(new Control[] { label, group, list, tree, menu, other, upDown, unnamed, unnamedList });
			return form;
		}

		private static Control Find(Form form, string name)
		{
			// Passing searchAllChildren as true lets this find controls nested in the group box;
			// indexing [0] assumes the name exists on the form.
			return form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void FormControlsMenuListHeadersAndTreeColumnsAreTranslated()
		{
			using (Form form = CreateForm())
			{
				LangMan.TranslateForm(form);

				Assert.Equal("Testfenster", form.Text);
				Assert.Equal("Name", Find(form, "labelName").Text);
				Assert.Equal("Optionen", Find(form, "groupBoxOptions").Text);
				Assert.Equal("Aktiv", Find(form, "checkBoxActive").Text);
				ListView list = (ListView)Find(form, "listViewModules");
				Assert.Equal("Modul", list.Columns[0].Text);
				Assert.Equal("Adresse", list.Columns[1].Text);
				TreeViewAdv tree = (TreeViewAdv)Find(form, "treeModules");
				Assert.Equal("Eigenschaft", tree.Columns[0].Text);
				Assert.Equal("Wert", tree.Columns[1].Text);
				ToolStripMenuItem file = (ToolStripMenuItem)((MenuStrip)Find(form, "menuStrip")).Items[0];
				Assert.Equal("&Datei", file.Text);
				Assert.Equal("Beenden", file.DropDownItems[0].Text);
				// The file has no menuItemHelp entry, so that item keeps its own text, just as
				// listViewOther keeps "Other".
				Assert.Equal("Help", ((MenuStrip)Find(form, "menuStrip")).Items[1].Text);
				Assert.Equal("Other", ((ListView)Find(form, "listViewOther")).Columns[0].Text);
				DomainUpDown upDown = (DomainUpDown)Find(form, "upDownMode");
				// The up-down still holds its two items after translation, and its Text becomes
				// the file's "Ein".
				Assert.Equal(2, upDown.Items.Count);
				Assert.Equal("Ein", upDown.Text);
			}
		}

		[Fact]
		public void TextsAndMessagesAreTranslatedAndAnUnknownReferenceTranslatesToItself()
		{
			Assert.Equal("Deutsch", LangMan.Language);
			Assert.Equal("Ja", LangMan.TranslateText("Yes", "Text"));
			// A reference the file does not hold comes back unchanged.
			Assert.Equal("Not in the file", LangMan.TranslateText("Not in the file", "Text"));
			string text, caption;
			Assert.True(LangMan.GetMessageValues("Scan failed", out text, out caption));
			Assert.Equal("Suche fehlgeschlagen", text);
			Assert.Equal("Fehler", caption);
			Assert.Equal("Unknown message", LangMan.GetMessageText("Unknown message"));
		}

		[Fact]
		public void WriteModeRecordsTheTextsAndTheRecordedFileTranslatesBack()
		{
			string recorded = Path.Combine(_dir, "recorded.xml");
			// Init with two arguments and WriteMode on makes TranslateForm and TranslateText
			// record the current texts rather than replace them, which is why "Yes" comes back as
			// "Yes".
			LangMan.Init("TestProject", "English");
			LangMan.WriteMode = true;
			using (Form form = CreateForm())
			{
				LangMan.TranslateForm(form);
				Assert.Equal("Yes", LangMan.TranslateText("Yes", "Text"));
				LangMan.WriteMessageText("Scan failed");
				// The saved msg entry carries "Error" as translatedCaption, the caption from this
				// second call.
				LangMan.WriteMessageText("Scan failed", "Error");
				LangMan.SaveLanguageFile(recorded);
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(recorded);
			Assert.Equal("Test form", doc.SelectSingleNode("/TestProject/FormTest/@Text").Value);
			Assert.Equal("Active", doc.SelectSingleNode("/TestProject/FormTest/groupBoxOptions/checkBoxActive/@Text").Value);
			Assert.Equal("Module", doc.SelectSingleNode("/TestProject/FormTest/listViewModules/h0/@Text").Value);
			Assert.Equal("Address", doc.SelectSingleNode("/TestProject/FormTest/listViewModules/h1/@Text").Value);
			Assert.Equal("Other", doc.SelectSingleNode("/TestProject/FormTest/listViewOther/h0/@Text").Value);
			// A tree column is saved as an attribute named after the column ("Value"), holding the
			// column's text.
			Assert.Equal("Value text", doc.SelectSingleNode("/TestProject/FormTest/treeModules/@Value").Value);
			Assert.Equal("Yes", doc.SelectSingleNode("/TestProject/Text/txt[@reference='Yes']/@translation").Value);
			Assert.Equal("Exit", doc.SelectSingleNode("/TestProject/Menu/txt[@reference='menuItemExit']/@translation").Value);
			Assert.Equal("Error", doc.SelectSingleNode("/TestProject/Messages/msg[@reference='Scan failed']/@translatedCaption").Value);

			LangMan.WriteMode = false;
			LangMan.LoadLanguageFileByFilename(recorded);
			using (Form form = CreateForm())
			{
				// These texts are changed before translating, so the asserts show that the values
				// come from the recorded file and not from CreateForm.
				Find(form, "checkBoxActive").Text = "changed";
				((TreeViewAdv)Find(form, "treeModules")).Columns[1].Text = "changed";
				LangMan.TranslateForm(form);
				Assert.Equal("Active", Find(form, "checkBoxActive").Text);
				Assert.Equal("Value text", ((TreeViewAdv)Find(form, "treeModules")).Columns[1].Text);
			}
		}
	}
}
