extern alias MELDEVO001;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELDEVO001::MELDEVO;
using MELDEVO.Language;
using MELDEVO.Persistence;

namespace MELDEVO.Tests.Core
{
	/// <summary>
	/// Acts on 001's modal dialogs as a user does: waits for the dialog to open, fills its controls and
	/// presses its buttons, always on the dialog's own (the main window's) thread.
	/// </summary>
	static class Dlg
	{
		/// <summary>001's English language files, as the main window had them at its start: the language
		/// manager is shared with the other programs' tests in this process.</summary>
		public static void Use001Language()
		{
			CoreForm app = CoreForm.Instance;
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "MELDEVO", "MELDEVO.csproj")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			Storage.Instance.Write("ActiveLanguage", "English");
			app.Ui(() =>
			{
				LangMan.Init("SELDAVIK_MELDEVO600", "English", Path.Combine(dir, "MELDEVO"), "lang_??.xml");
				return typeof(FormMain).GetMethod("UpdateLanguage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app.Form, null);
			});
		}

		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		/// <summary>Runs a private handler of the main window (e.g. a menu item's Click) without waiting for it.</summary>
		public static void Start(Form form, string handler)
		{
			MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
			object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { form, EventArgs.Empty };
			form.BeginInvoke((Action)(() => method.Invoke(form, args)));
		}

		/// <summary>The open, visible form whose class is named typeName.</summary>
		public static Form WaitFor(string typeName, int ms = 10000)
		{
			Form found = null;
			CoreForm.WaitFor(() => (found = Open(typeName)) != null, ms);
			if (found == null)
				throw new TimeoutException(typeName + " did not open");
			return found;
		}

		public static Form Open(string typeName)
		{
			CoreForm app = CoreForm.Instance;
			return app.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible));
		}

		public static void Do(Form form, Action action)
		{
			form.Invoke(action);
		}

		/// <summary>Presses the button without waiting: the button may open a modal dialog of its own.</summary>
		public static void Click(Form form, string button)
		{
			form.BeginInvoke((Action)(() => Field<Button>(form, button).PerformClick()));
		}

		/// <summary>Presses the button of the open message box that gives result and returns the box's text.</summary>
		public static string Answer(DialogResult result, int ms = 10000)
		{
			Form box = WaitFor("MessageBoxForm", ms);
			string text = null;
			Button button = null;
			Do(box, () =>
			{
				text = Field<string>(box, "msgbox_text");
				button = Field<Button[]>(box, "buttons").First(b => b != null && (b.DialogResult == result || b.Text.Replace("&", "") == result.ToString()));
			});
			box.BeginInvoke((Action)(() => button.PerformClick()));
			return text;
		}

		/// <summary>Enters path in the open file dialog and confirms it.</summary>
		public static void ChooseFile(FileDialog dialog, string path)
		{
			CoreForm app = CoreForm.Instance;
			Form form = Field<Form>(dialog, "form");
			if (!CoreForm.WaitFor(() => app.Ui(() => form.Visible), 10000))
				throw new TimeoutException("file dialog did not open");
			app.Form.BeginInvoke((Action)(() =>
			{
				Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
				Field<Button>(dialog, "openSaveButton").PerformClick();
			}));
		}
	}
}
