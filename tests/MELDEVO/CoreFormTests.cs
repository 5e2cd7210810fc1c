/*
 * Hosts one 001 main window for all tests on a background STA thread and tests its connection to
 * the StandIn module. CoreForm builds the window once and closes the message boxes that appear
 * while it starts, then loads the languages from the project folder. Its helpers run code on the
 * window's thread through Invoke, read private fields by reflection, and poll conditions with
 * WaitFor. CoreFormTests connects through the address combo and checks the tree, the commands sent
 * to the module, the display and LEDs, negative replies and a lost connection.
 */
extern alias MELDEVO001;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELDEVO001::MELDEVO;
using MELDEVO.Controls.Tree;
using MELDEVO.Language;
using MELDEVO001::MELDEVO.ListItems;
using Xunit;

namespace MELDEVO.Tests.Core
{
	/// <summary>
	/// 001's main window on its own UI thread, one for all tests (FormMain subscribes static events).
	/// The tests act as the user does: pick an address in the combo, edit tree cells, choose a display mode.
	/// </summary>
	sealed class CoreForm
	{
		private static CoreForm _instance;
		public readonly FormMain Form;

		public static CoreForm Instance
		{
			// Created on first use and never replaced, so every test class shares the one window
			// and its static event subscriptions.
			get { return _instance ?? (_instance = new CoreForm()); }
		}

		private CoreForm()
		{
			var shown = new ManualResetEvent(false);
			FormMain form = null;
			Exception error = null;
			// Application.Run blocks until the window closes, so the window needs its own thread.
			// Shown signals that it is ready, and an exception during construction is handed back
			// through error.
			var thread = new Thread(() =>
			{
				try
				{
					form = new FormMain();
					form.Shown += (s, e) => shown.Set();
					Application.Run(form);
				}
				catch (Exception e)
				{
					error = e;
					shown.Set();
				}
			});
			// WinForms needs a single-threaded apartment, and the background flag keeps this
			// thread from holding the test process open.
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			// The test host's StartupPath holds no language file: the program says so, and the
			// language files are then loaded from 001's folder.
			while (!shown.WaitOne(100))
				CloseMessageBox();
			Assert.True(error == null, error + "");
			Form = form;
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs parent folders from the test's base directory until the project file checked
			// here is found; the language files are loaded from there.
			while (!File.Exists(Path.Combine(dir, "MELDEVO", "MELDEVO.csproj")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			Ui(() =>
			{
				LangMan.Init("SELDAVIK_MELDEVO600", "English", Path.Combine(dir, "MELDEVO"), "lang_??.xml");
				return typeof(FormMain).GetMethod("UpdateLanguage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, null);
			});
		}

		public T Ui<T>(Func<T> func)
		{
			// Runs func on the window's thread and waits for its result; callers with nothing to
			// return give back 0.
			return (T)Form.Invoke(func);
		}

		public T Field<T>(string name)
		{
			FieldInfo field = typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
			// Only the field read runs on the UI thread; the returned control must still be used
			// through Ui.
			return Ui(() => (T)field.GetValue(Form));
		}

		public ListItemBase Tree
		{
			get { return (ListItemBase)Field<TreeModel>("_modelConnected").Nodes[0]; }
		}

		public string Value(Identifier id)
		{
			return Ui(() => Tree.FindItem(id).GetColValue(1, FormatHint.Device));
		}

		/// <summary>Selects the address in the address combo (this starts the connection) and waits for Connected.</summary>
		public void Connect(string ip)
		{
			Ui(() =>
			{
				ComboBox combo = Field<ComboBox>("_comboBoxIPAddresses");
				combo.Items.Add(ip);
				// Adding the address and selecting it fires the combo's selection handler, which
				// starts the connection; reaching Connected may take up to 20 s.
				combo.SelectedIndex = combo.Items.Count - 1;
				return 0;
			});
			Assert.True(WaitFor(() => GlobalInfo.Mode == eMode.Connected, 20000), "not connected");
		}

		public void Disconnect()
		{
			// Selecting index 0 ends the connection. The wait result is ignored, so cleanup goes
			// on even if Nothing is never reached.
			Ui(() => Field<ComboBox>("_comboBoxIPAddresses").SelectedIndex = 0);
			WaitFor(() => GlobalInfo.Mode == eMode.Nothing, 5000);
		}

		/// <summary>Closes the message boxes that are open and returns the text of the first one, or null.</summary>
		public string CloseMessageBox()
		{
			string text = null;
			// Application.OpenForms is copied first, because closing forms while walking the live
			// collection would change it.
			foreach (Form open in Application.OpenForms.Cast())
			{
				if (!open.GetType().Name.Contains("MessageBox"))
					continue;
				FieldInfo field = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				open.Invoke((Action)(() =>
				{
					// A box keeps its text in a private msgbox_text field where it has one;
					// otherwise its title is taken. Only the first text found is returned.
					text = text ?? (field != null ? (string)field.GetValue(open) : open.Text);
					open.Close();
				}));
			}
			return text;
		}

		public static bool WaitFor(Func<bool> condition, int ms)
		{
			// The condition is checked at least once, then every 50 ms against the wall clock
			// until the deadline passes.
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (!condition())
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(50);
			}
			return true;
		}
	}

	static class FormCollectionExtension
	{
		public static Form[] Cast(this FormCollection forms)
		{
			var list = new System.Collections.Generic.List<Form>();
			foreach (Form form in forms)
				list.Add(form);
			return list.ToArray();
		}
	}

	/// <summary>
	/// 001 against the module stand-in (TCP 192.0.2.20:23 in the device namespace).
	/// </summary>
	public class CoreFormTests : IDisposable
	{
		private const string Module = "192.0.2.20";
		private readonly CoreForm _app = CoreForm.Instance;
		private readonly StandIn _device = new StandIn(true, "tcp");
		/// <summary>
		/// Set when a test disposes the StandIn itself, so Dispose does not dispose it a second
		/// time.
		/// </summary>
		private bool _deviceGone;

		public void Dispose()
		{
			_app.Disconnect();
			_app.CloseMessageBox();
			if (!_deviceGone)
				_device.Dispose();
		}

		[Fact]
		public void ConnectReadsTheModuleIntoTheTreeAndEndsConnected()
		{
			_app.Connect(Module);
			Assert.Equal("Module1", _app.Value(Identifier.DeviceName));
			Assert.Equal("4", _app.Value(Identifier.ChannelSensorSensitivity));
			Assert.Equal("1000", _app.Value(Identifier.ChannelGainActual));
			Assert.Equal(Module, _app.Value(Identifier.IPAddress));
			// the threshold items show the module's values
			Assert.Equal("100", _app.Value(Identifier.ChannelLimitSwitch0Threshold));
			Assert.Equal("-50", _app.Value(Identifier.ChannelLimitSwitch1Threshold));
		}

		[Fact]
		public void EditsReachTheModuleInDeviceFormatAndReadBack()
		{
			_app.Connect(Module);
			_app.Ui(() =>
			{
				_app.Tree.FindItem(Identifier.ChannelSensorSensitivity).SetColValue(1, "5");
				_app.Tree.FindItem(Identifier.ChannelAnalogOutMode).SetColValue(1, "Maximum peak");
				_app.Tree.FindItem(Identifier.Reset).SetColValue(1, "true");
				_app.Tree.FindItem(Identifier.ChannelLimitSwitch0Threshold).SetColValue(1, "-1000");
				return 0;
			});
			// The threshold is sent last; once its command appears, the earlier edits, sent in
			// order, are already in the output.
			Assert.True(CoreForm.WaitFor(() => _device.Output.Contains("tcp ch_limit_switch 1,-1000,0,5"), 5000), _device.Output);
			Assert.Contains("tcp ch_sensor_sensitivity 5E-12", _device.Output);
			Assert.Contains("tcp ch_analog_out_mode 2", _device.Output);
			// reset on is "0" on the wire
			Assert.Contains("tcp reset 0", _device.Output);
			// the module's replies set the tree, in the order sent
			Assert.True(CoreForm.WaitFor(() => _app.Value(Identifier.ChannelLimitSwitch0Threshold) == "-1000", 5000));
			Assert.Equal("5", _app.Value(Identifier.ChannelSensorSensitivity));
			Assert.Equal("2", _app.Value(Identifier.ChannelAnalogOutMode));
			Assert.Equal("1", _app.Value(Identifier.Reset));
		}

		[Fact]
		public void RefusedAddressLeavesTheTreeAndTheNextGroupWrite()
		{
			_app.Connect(Module);
			// BeginInvoke, not Invoke: the refusal shows a message box, and an Invoke would wait
			// until that box is closed.
			_app.Form.BeginInvoke((Action)(() => _app.Tree.FindItem(Identifier.IPAddress).SetColValue(1, "abc")));
			string text = null;
			Assert.True(CoreForm.WaitFor(() => (text = _app.CloseMessageBox()) != null, 5000));
			Assert.Contains("223.255.255.255", text);
			Assert.Equal(Module, _app.Value(Identifier.IPAddress));
			_app.Ui(() => { _app.Tree.FindItem(Identifier.DefaultGateway).SetColValue(1, "192.0.2.2"); return 0; });
			// The gateway edit sends the whole address group, which must still carry the connected
			// address and port 23 and none of the refused text.
			Assert.True(CoreForm.WaitFor(() => _device.Output.Contains("tcp ip_address 1," + Module + ",23,"), 5000), _device.Output);
			Assert.DoesNotContain("abc", _device.Output);
		}

		[Fact]
		public void IdlePollUpdatesTheDisplayAndTheLeds()
		{
			_app.Connect(Module);
			Label display = _app.Field<Label>("_EditMesswert");
			// display mode "value", as the user picks it
			_app.Ui(() => _app.Field<ComboBox>("comboDisplayMode").SelectedIndex = 1);
			// The display must first fill and then change, which shows that the idle poll keeps
			// updating it.
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => display.Text) != "", 5000));
			string first = _app.Ui(() => display.Text);
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => display.Text) != first, 5000));
			PictureBox ps1 = _app.Field<PictureBox>("_LEDPS1On");
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => ps1.Visible), 5000));
			// threshold 1 below every value: the module reports it reached, LED G1 goes on
			PictureBox g1 = _app.Field<PictureBox>("_LEDG1On");
			Assert.False(_app.Ui(() => g1.Visible));
			_app.Ui(() => { _app.Tree.FindItem(Identifier.ChannelLimitSwitch0Threshold).SetColValue(1, "-1000"); return 0; });
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => g1.Visible), 5000));
			// output 2 is software controlled: its "Set" check switches it, LED A2 follows
			PictureBox a2 = _app.Field<PictureBox>("_LEDA2On");
			// DigitalOutput1Set switches output 2, so the number on the wire is one higher than
			// the identifier's.
			_app.Ui(() => { _app.Tree.FindItem(Identifier.DigitalOutput1Set).SetColValue(1, "true"); return 0; });
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => a2.Visible), 5000), _device.Output);
			Assert.Contains("tcp set_digital_output 2,1", _device.Output);
		}

		[Fact]
		public void NegativeReplyIsReported()
		{
			_app.Connect(Module);
			var mode = new MsgChannelAnalogOutMode();
			mode.SetMessage("7", Identifier.ChannelAnalogOutMode);
			TcpIp.EnqueueMessage(mode);
			string text = null;
			Assert.True(CoreForm.WaitFor(() => (text = _app.CloseMessageBox()) != null, 5000));
			Assert.Contains("Received negative response to command", text);
			Assert.Equal(eMode.Connected, GlobalInfo.Mode);
		}

		[Fact]
		public void LostConnectionEndsInThreadDeadAndModeNothing()
		{
			_app.Connect(Module);
			bool dead = false;
			// Subscribed before the StandIn is disposed, so the end of the thread cannot be
			// missed.
			TcpIp.Inst.EventThreadDead += () => dead = true;
			_device.Dispose();
			_deviceGone = true;
			Assert.True(CoreForm.WaitFor(() => dead && GlobalInfo.Mode == eMode.Nothing, 10000));
			Assert.Equal(0, _app.Ui(() => _app.Field<ComboBox>("_comboBoxIPAddresses").SelectedIndex));
		}
	}
}
