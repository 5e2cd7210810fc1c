/*
 * Drives 001's main window as a user would, through saving and opening a configuration file,
 * recording, autoscale, measuring-chain calibration and factory defaults. Each test connects in
 * the constructor and disconnects in Dispose, after closing any dialog left open, and it works in
 * its own temporary folder. Results are checked in two places: in the window's tree through
 * CoreForm, and on the module itself through Ask over a separate TCP connection. Private FormMain
 * fields and handlers are reached by reflection, and UI work is marshalled to the form's thread.
 */
extern alias MELDEVO001;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MELDEVO001::MELDEVO;
using MELDEVO001::MELDEVO.ListItems;
using MELDEVO.Controls.Tree;
using MELDEVO.Persistence;
using Xunit;

namespace MELDEVO.Tests.Core
{
	/// <summary>
	/// 001's device menu, configuration files, recording, autoscale and measuring-chain calibration,
	/// run from the main window of CoreForm against the module stand-in (TCP 192.0.2.20:23).
	/// </summary>
	public class ConfigDeviceTests : IDisposable
	{
		private const string Module = "192.0.2.20";
		private readonly CoreForm _app = CoreForm.Instance;
		private readonly StandIn _device = new StandIn(true, "tcp");
		/// <summary>
		/// xUnit builds the class once per test, so every test gets a new folder; Dispose deletes
		/// it with its contents.
		/// </summary>
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "meldevo-cfg-" + Guid.NewGuid().ToString("N"));

		public ConfigDeviceTests()
		{
			Directory.CreateDirectory(_dir);
			Dlg.Use001Language();
			_app.Connect(Module);
		}

		public void Dispose()
		{
			// Closes any dialog a failed test left open, so the next test, which shares the one
			// main window, does not start with it showing.
			foreach (string name in new[] { "MessageBoxForm", "DlgAutoScale", "DlgMeasuringChain", "DlgComment" })
			{
				Form open = Dlg.Open(name);
				if (open != null)
					Dlg.Do(open, () => open.Close());
			}
			_app.Disconnect();
			_app.CloseMessageBox();
			_device.Dispose();
			Directory.Delete(_dir, true);
		}

		/// <summary>Asks the stand-in directly, over a second connection, e.g. "ch_gain=?" -> "1E+10".</summary>
		private static string Ask(string command)
		{
			// Opens a fresh connection for each question, so the answer comes from the module and
			// not from the window's tree.
			using (var client = new TcpClient(Module, 23))
			{
				NetworkStream stream = client.GetStream();
				byte[] request = Encoding.ASCII.GetBytes(command + "=?\r\n");
				stream.Write(request, 0, request.Length);
				var reply = new StringBuilder();
				var buffer = new byte[1024];
				// Reads until the reply ends in CR LF, since one Read may return only part of a
				// line. The answer is the text after the first '=', up to the first comma.
				while (!reply.ToString().EndsWith("\r\n"))
					reply.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
				string text = reply.ToString().Trim();
				return text.Substring(text.IndexOf('=') + 1).Split(',')[0];
			}
		}

		private static double Number(string text)
		{
			// Invariant culture is used so that numbers such as 5E-12 parse the same on any
			// machine locale.
			return double.Parse(text, CultureInfo.InvariantCulture);
		}

		/// <summary>The module's gain in pC full scale (ch_gain on the wire is 10 / (gain * 1e-12)).</summary>
		private static double GainPc()
		{
			// Worked example: a ch_gain of 1E+10 gives 10 / (1E+10 * 1e-12) = 1000 pC.
			return 10 / (Number(Ask("ch_gain")) * 1e-12);
		}

		private object MainField(string name)
		{
			FieldInfo field = typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
			return _app.Ui(() => field.GetValue(_app.Form));
		}

		[Fact]
		public void SavedConfigurationLoadsBackAndIsSentWhenConnected()
		{
			string file = Path.Combine(_dir, "module.cfg");
			// the file dialogs open in the test's folder
			_app.Ui(() => ((FileDialog)MainField("_saveFileDialog")).InitialDirectory = ((FileDialog)MainField("_openFileDialog")).InitialDirectory = _dir);
			Dlg.Start(_app.Form, "menuItemFileSaveAs_Click");
			Dlg.ChooseFile((FileDialog)MainField("_saveFileDialog"), file);
			// Saving is started from the menu handler, so the test polls for the file. If a
			// message box appears instead, it is closed and its text becomes the failure message.
			Assert.True(CoreForm.WaitFor(() => File.Exists(file), 5000), "not saved: " + _app.CloseMessageBox());
			Assert.Contains("<ChannelSensorSensitivity>4</ChannelSensorSensitivity>", File.ReadAllText(file, Encoding.Unicode));

			// the module changes after the save
			_app.Ui(() => { _app.Tree.FindItem(Identifier.ChannelSensorSensitivity).SetColValue(1, "5"); return 0; });
			Assert.True(CoreForm.WaitFor(() => Ask("ch_sensor_sensitivity") == "5E-12", 5000));

			Dlg.Start(_app.Form, "menuItemFileOpen_Click");
			Dlg.ChooseFile((FileDialog)MainField("_openFileDialog"), file);
			// Opening asks whether to overwrite the device settings; answering Yes loads the file
			// into the file tree and sends it to the module.
			Assert.Contains("Overwrite the device settings", Dlg.Answer(DialogResult.Yes));
			ListItemBase fileTree = (ListItemBase)((TreeModel)MainField("_modelFile")).Nodes[0];
			Assert.Equal("4", _app.Ui(() => fileTree.FindItem(Identifier.ChannelSensorSensitivity).GetColValue(1, FormatHint.Device)));
			Assert.Equal(_app.Value(Identifier.ChannelLPF), _app.Ui(() => fileTree.FindItem(Identifier.ChannelLPF).GetColValue(1, FormatHint.Device)));
			Assert.True(CoreForm.WaitFor(() => Ask("ch_sensor_sensitivity") == "4E-12", 5000));
			Assert.True(CoreForm.WaitFor(() => _app.Value(Identifier.ChannelSensorSensitivity) == "4", 5000));
		}

		[Fact]
		public void RecordingWritesTheHeaderAndTimedValues()
		{
			string folder = Path.Combine(_dir, "records");
			Directory.CreateDirectory(folder);
			Storage.Instance.Write("MeasurementPath", folder);
			// display "value" (the live value comes with its poll) and a recording interval of 1 s
			_app.Ui(() => _app.Field<ComboBox>("comboDisplayMode").SelectedIndex = 1);
			ToolStripMenuItem second = _app.Field<ToolStripMenuItem>("_menuItemIterval1sec");
			// The interval handler is invoked by reflection with the 1-second item as sender, as a
			// menu click would.
			_app.Ui(() => typeof(FormMain).GetMethod("menuItemIterval_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_app.Form, new object[] { second, EventArgs.Empty }));

			Dlg.Start(_app.Form, "menuItemRecord_Click");
			Form comment = Dlg.WaitFor("DlgComment");
			Dlg.Do(comment, () => Dlg.Field<TextBox>(comment, "_textBoxComment").Text = "stand-in run");
			Dlg.Click(comment, "_buttonOk");
			// About 3.5 s at a 1-second interval should give at least two samples, which the
			// checks below need.
			Thread.Sleep(3500);
			Dlg.Start(_app.Form, "menuItemRecord_Click");
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => _app.Field<ToolStripMenuItem>("_menuItemRecord").Text) == "Start record", 5000));

			// the file name is joined with a backslash: without MONO_IOMAP it lies beside the folder
			string record = Directory.GetFiles(_dir).Single(f => Path.GetFileName(f).StartsWith("records\\SELDAVIK_MELDEVO_Module1_") && f.EndsWith(".rec"));
			string[] lines = File.ReadAllLines(record);
			Assert.Equal("SELDAVIK_DATAFILE", lines[0]);
			Assert.Contains("Comment = stand-in run", lines);
			Assert.Contains("MeasRate = 1 sec", lines);
			// Data lines follow the [DATA] marker. Each line holds a time and a value separated by
			// a space, and the header's Samples line must equal their count.
			string[] data = lines.SkipWhile(l => l != "[DATA]").Skip(1).ToArray();
			Assert.True(data.Length >= 2, string.Join("\n", lines));
			Assert.Equal("Samples = " + data.Length, lines.Single(l => l.StartsWith("Samples = ")).TrimEnd());
			double[] times = data.Select(l => Number(l.Split(' ')[0])).ToArray();
			Assert.True(times[1] > times[0] && times[0] > 0);
			double value;
			Assert.True(double.TryParse(data[0].Split(' ')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value), data[0]);
		}

		[Fact]
		public void AutoscaleFromStartToEndLeavesTheModulesNewScaleInTheTree()
		{
			Assert.Equal("1000", _app.Value(Identifier.ChannelGainActual));
			Dlg.Start(_app.Form, "listItem_EventAutoscaleButtonPressed");
			Form dialog = Dlg.WaitFor("DlgAutoScale");
			// Each press of button1 moves the dialog's _currentMode through "1" to "5", read on
			// the dialog's own thread; one more press closes the dialog.
			foreach (string state in new[] { "1", "2", "3", "4", "5" })
			{
				Dlg.Click(dialog, "button1");
				Assert.True(CoreForm.WaitFor(() => (string)dialog.Invoke((Func<string>)(() => Dlg.Field<string>(dialog, "_currentMode"))) == state, 5000), state);
			}
			Dlg.Click(dialog, "button1");
			Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgAutoScale") == null, 5000));

			double gain = GainPc();
			// The module's gain must differ from 1000 after autoscale, and the tree must then show
			// the same value within 0.1%.
			Assert.NotEqual(1000, gain, 3);
			Assert.True(CoreForm.WaitFor(() => Math.Abs(Number(_app.Value(Identifier.ChannelGainActual)) - gain) < gain * 1e-3, 5000), _app.Value(Identifier.ChannelGainActual) + " " + gain);
		}

		/// <summary>Opens the calibration from the tree's button with the given force and range and presses its
		/// step button steps times.</summary>
		private Form Calibrate(decimal force, decimal range, int steps)
		{
			Dlg.Start(_app.Form, "listItem_EventMeasuringChainButtonPressed");
			Form dialog = Dlg.WaitFor("DlgMeasuringChain");
			Dlg.Do(dialog, () =>
			{
				Dlg.Field<NumericUpDown>(dialog, "_numericUpDownForce").Value = force;
				Dlg.Field<NumericUpDown>(dialog, "_numericUpDownRange").Value = range;
			});
			for (int i = 0; i < steps; i++)
				Dlg.Do(dialog, () => Dlg.Field<Button>(dialog, "_buttonStep").PerformClick());
			return dialog;
		}

		[Fact]
		public void CalibrationSendsTheSensitivityAndGainFromForceAndRange()
		{
			_app.Ui(() => _app.Field<ComboBox>("comboDisplayMode").SelectedIndex = 1);
			// Started, Unloaded
			Form dialog = Calibrate(2, 50, 2);
			Assert.True(CoreForm.WaitFor(() => Ask("engineering_unit") == "pC" && Ask("ch_sensor_sensitivity") == "1E-12", 5000));
			// six times the charge of the force: 2 N * 4 pC/N * 6
			Assert.Equal(48, GainPc(), 1);
			// the load: a positive charge on the sensor
			Assert.True(CoreForm.WaitFor(() => (float)MainField("_lastChargeValue") > 20, 15000));
			// Loaded, NewGain, SuccessfullFinished
			for (int i = 0; i < 3; i++)
				Dlg.Do(dialog, () => Dlg.Field<Button>(dialog, "_buttonStep").PerformClick());
			Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgMeasuringChain") == null, 5000));

			object chain = MainField("_MeasuringChain");
			float charge = (float)chain.GetType().GetProperty("Charge", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chain, null);
			// Sensitivity is the charge per newton of the 2 N force. For example, a charge of 10
			// pC gives 5 pC/N, and the expected gain is then the 50 range times that, 250 pC.
			double sensitivity = charge / 2.0;
			Assert.True(CoreForm.WaitFor(() => Ask("engineering_unit") == "N", 5000));
			Assert.True(CoreForm.WaitFor(() => Math.Abs(Number(Ask("ch_sensor_sensitivity")) * 1e12 - sensitivity) < sensitivity * 1e-3, 5000), Ask("ch_sensor_sensitivity") + " " + charge);
			Assert.True(CoreForm.WaitFor(() => Math.Abs(GainPc() - 50 * sensitivity) < sensitivity * 0.05, 5000), GainPc() + " " + charge);
		}

		[Fact]
		public void CancelledCalibrationRestoresTheOriginals()
		{
			// The low-pass filter is read first, so the check after cancelling can compare against
			// it.
			string lpf = Ask("ch_lpf");
			// Started
			Form dialog = Calibrate(2, 50, 1);
			Assert.True(CoreForm.WaitFor(() => Ask("engineering_unit") == "pC", 5000));
			Dlg.Click(dialog, "_buttonCancel");
			Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgMeasuringChain") == null, 5000));

			// After cancelling, the unit, the sensitivity of 4, the gain of 1000 and the filter
			// must all be back, on the module and in the tree.
			Assert.True(CoreForm.WaitFor(() => Ask("engineering_unit") == "N" && Ask("ch_sensor_sensitivity") == "4E-12", 5000));
			Assert.True(CoreForm.WaitFor(() => Math.Abs(GainPc() - 1000) < 1, 5000), GainPc() + "");
			Assert.Equal(lpf, Ask("ch_lpf"));
			Assert.True(CoreForm.WaitFor(() => _app.Value(Identifier.ChannelGainActual) == "1000", 5000));
		}

		[Fact]
		public void FactoryDefaultsEndsTheConnectionAndResetsTheModule()
		{
			_app.Ui(() => { _app.Tree.FindItem(Identifier.DeviceName).SetColValue(1, "Press"); return 0; });
			Assert.True(CoreForm.WaitFor(() => Ask("device_name") == "Press", 5000));

			Dlg.Start(_app.Form, "menuItemDeviceFactoryDefaults_Click");
			Dlg.Answer(DialogResult.Yes);
			// The program ends the connection by itself, so the mode reaches Nothing without any
			// Disconnect call.
			Assert.True(CoreForm.WaitFor(() => GlobalInfo.Mode == eMode.Nothing, 10000));
			Assert.Contains("tcp factory_default", _device.Output);
			Assert.Equal("Module1", Ask("device_name"));
		}
	}
}
