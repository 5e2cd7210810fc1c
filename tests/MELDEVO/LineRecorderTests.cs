extern alias MELDEVO001;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using MELDEVO001::MELDEVO;
using MELDEVO.Controls.Graph;
using MELDEVO001::MELDEVO.Dialogs;
using MELDEVO.Persistence;
using MELDEVO.Tests.Core;
using MELDEVO001::MELDEVO.ThreadedQueue;
using Xunit;
using ZedGraph;

namespace MELDEVO.Tests.LineRecorderParts
{
	/// <summary>The line recorder window of 001's main window, driven as its buttons drive it.</summary>
	static class Recorder
	{
		/// <summary>
		/// The binding flags for the form's private instance fields and methods.
		/// </summary>
		private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		public static LineRecorder Instance
		{
			// The recorder is a static field of FormMain, so it is read with a null target.
			get { return (LineRecorder)typeof(FormMain).GetField("_lineRecorder", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
		}

		public static FormLineRecorder Form
		{
			get { return (FormLineRecorder)typeof(LineRecorder).GetField("_form", Private).GetValue(Instance); }
		}

		public static GraphPane Pane
		{
			get { return ((GraphControl)typeof(FormLineRecorder).GetField("_graphLineRecorder", Private).GetValue(Form)).GraphPane; }
		}

		public static int Points
		{
			// Counts the points of the first curve, read on the UI thread because the graph
			// belongs to that thread.
			get { return CoreForm.Instance.Ui(() => Pane.CurveList[0].Points.Count); }
		}

		/// <summary>Does what the button's click handler does (the private method behind it).</summary>
		public static void Press(string formMethod, params object[] args)
		{
			// Empty args become null, which is what Invoke takes for a method without parameters.
			CoreForm.Instance.Ui(() => typeof(FormLineRecorder).GetMethod(formMethod, Private).Invoke(Form, args.Length == 0 ? null : args));
		}

		public static T Field<T>(string name)
		{
			return (T)typeof(FormLineRecorder).GetField(name, Private).GetValue(Form);
		}

		public static string TempFolder()
		{
			// A GUID makes each test's folder unique; the callers delete it.
			string folder = Path.Combine(Path.GetTempPath(), "LineRecorderTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}
	}

	/// <summary>
	/// Streaming and recording against the module stand-in (tcp and its value stream in the device namespace):
	/// FormMain prepares the stream (data_stream_target to this PC's adapter, port from the module), the
	/// MessageQueue receives the datagrams, Packet reads them, the graph and the file recorder take them.
	/// </summary>
	public class LineRecorderStreamTests : IDisposable
	{
		private readonly CoreForm _app = CoreForm.Instance;
		private readonly StandIn _device = new StandIn(true, "tcp", "stream");

		public LineRecorderStreamTests()
		{
			// Start looks up the adapter by this stored MAC address;
			// StartWithoutTheStoredAdapterStaysReady changes it and then restores it.
			Storage.Instance.Write("Nic_MacAddress", "02:00:00:00:00:10");
			_app.Connect("192.0.2.20");
		}

		public void Dispose()
		{
			// Stops the recorder before disconnecting, so no stream is left running for the next
			// test.
			_app.Ui(() => { Recorder.Instance.Stop(); return 0; });
			_app.Disconnect();
			_device.Dispose();
		}

		[Fact]
		public void StartDrawsTheStreamAndStopEndsIt()
		{
			Recorder.Press("toggleStartStop");
			Assert.True(CoreForm.WaitFor(() => Recorder.Points > 10, 5000), _device.Output);
			Assert.Contains("stream 192.0.2.10,5000 100", _device.Output);
			// time range 1 s, as typed and applied in the window: the line moves through a 1 s wide axis
			_app.Ui(() => Recorder.Field<TextBox>("_textBoxTimeRange").Text = "1");
			// The click handler's sender is null and its EventArgs are empty.
			Recorder.Press("_buttonTimeRange_Click", null, EventArgs.Empty);
			// The applied range makes the axis exactly 1 wide.
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => Recorder.Pane.XAxis.Scale.Max - Recorder.Pane.XAxis.Scale.Min) == 1, 5000));
			double shownTo = _app.Ui(() => Recorder.Pane.XAxis.Scale.Max);
			// The axis end keeps growing while data arrives, so the line moves.
			Assert.True(CoreForm.WaitFor(() => _app.Ui(() => Recorder.Pane.XAxis.Scale.Max) > shownTo, 5000));
			Recorder.Press("toggleStartStop");
			// Stop must turn the stream off on the module.
			Assert.True(CoreForm.WaitFor(() => _device.Output.Contains("stream off"), 5000), _device.Output);
		}

		[Fact]
		public void RecordWritesTheHeaderAndTimeChargeLines()
		{
			string folder = Recorder.TempFolder();
			Storage.Instance.Write("LineRecorder_DirectoryRecording", folder);
			Recorder.Press("toggleStartStop");
			Assert.True(CoreForm.WaitFor(() => Recorder.Points > 0, 5000), _device.Output);
			// Recording starts only once points are arriving.
			Recorder.Press("toggleRecord");
			System.Threading.Thread.Sleep(1000);
			// Stop ends the recording and closes the file
			Recorder.Press("toggleStartStop");
			// Exactly one .txt file may exist in the folder.
			string[] lines = File.ReadAllLines(Directory.GetFiles(folder, "*.txt").Single());
			Assert.StartsWith("Header;", lines[0]);
			// The header ends with the time and charge units.
			Assert.EndsWith(";[s];[N]", lines[0]);
			// After about a second of recording, more than 50 data lines are expected.
			Assert.True(lines.Length > 50, lines.Length.ToString());
			double last = -1;
			foreach (string line in lines.Skip(1))
			{
				string[] fields = line.Split(';');
				Assert.Equal(2, fields.Length);
				// Each data line holds the time and the charge, separated by ';' and written with
				// a '.' decimal point, and the times must strictly increase.
				double t = double.Parse(fields[0], CultureInfo.InvariantCulture);
				Assert.True(t > last, line);
				double.Parse(fields[1], CultureInfo.InvariantCulture);
				last = t;
			}
			Directory.Delete(folder, true);
		}

		[Fact]
		public void StartWithoutTheStoredAdapterStaysReady()
		{
			Storage.Instance.Write("Nic_MacAddress", "02:00:00:00:00:99");
			Exception error = Record.Exception(() => Recorder.Press("toggleStartStop"));
			// The MAC is restored before any assertion, so a failed assertion cannot leave the
			// wrong adapter for later tests.
			Storage.Instance.Write("Nic_MacAddress", "02:00:00:00:00:10");
			Assert.Null(error);
			// Start fails without throwing and leaves the toggle unchecked.
			Assert.False(_app.Ui(() => Recorder.Field<CheckBox>("_toggleButtonStartStop").Checked));
		}
	}

	public class LineRecorderTests
	{
		[Fact]
		public void OpenShowsARecordedFileWithItsRange()
		{
			CoreForm app = CoreForm.Instance;
			string folder = Recorder.TempFolder();
			string file = Path.Combine(folder, "Module1 - 20260101-1200000.txt");
			File.WriteAllLines(file, new[] { "Header;Module1 20260101-120000;[s];[N]", "0.5;-2.5", "1;4", "1.5;3" });
			// The open dialog starts in this folder.
			Storage.Instance.Write("LineRecorder_DirectoryLastOpenedFile", folder);

			// Open shows the file dialog: the test chooses the file as the user does
			app.Form.BeginInvoke((Action)(() => typeof(FormLineRecorder).GetMethod("buttonOpen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Recorder.Form, null)));
			Form dialog = null;
			Assert.True(CoreForm.WaitFor(() => (dialog = app.Ui(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Text == "Open"))) != null, 5000));
			dialog.Invoke((Action)(() =>
			{
				var controls = dialog.Controls.Cast<Control>();
				// The file name combo is the one closest in height to the File name: label.
				Control label = controls.First(c => c is System.Windows.Forms.Label && c.Text == "File name:");
				controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = file;
				controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
			}));

			// The file has three data lines, so three points are drawn.
			Assert.True(CoreForm.WaitFor(() => Recorder.Points == 3, 5000));
			app.Ui(() =>
			{
				// The title is the header's second field, and the axes fit the data: x runs from
				// 0.5 to 1.5 and y from -2.5 to 4.
				Assert.Equal("Module1 20260101-120000", Recorder.Pane.Title.Text);
				Assert.Equal(0.5, Recorder.Pane.XAxis.Scale.Min);
				Assert.Equal(1.5, Recorder.Pane.XAxis.Scale.Max);
				Assert.Equal(-2.5, Recorder.Pane.YAxis.Scale.Min);
				Assert.Equal(4, Recorder.Pane.YAxis.Scale.Max);
				return 0;
			});
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TimeRangeShowsSecondsAndTakesZero()
		{
			CoreForm app = CoreForm.Instance;
			TextBox text = Recorder.Field<TextBox>("_textBoxTimeRange");
			TrackBar track = Recorder.Field<TrackBar>("_trackBarTimeRange");
			// from 150 s on, one track step is 65.66 s
			app.Ui(() => { Recorder.Form.SetTimeWindow(200); return 0; });
			Assert.Equal("200", app.Ui(() => text.Text));
			Assert.Equal(150, app.Ui(() => track.Value));
			// Typing 0 moves the track bar to 1.
			app.Ui(() => text.Text = "0");
			Assert.Equal(1, app.Ui(() => track.Value));
			// Puts the window back to 10 s for the tests that follow.
			app.Ui(() => { Recorder.Form.SetTimeWindow(10); return 0; });
		}

		[Fact]
		public void ANewRecorderLeavesARunningRecordingAlone()
		{
			string folder = Recorder.TempFolder();
			Storage.Instance.Write("LineRecorder_DirectoryRecording", folder);
			var recording = new FileWriteLineRecorder();
			recording.StartRecording("Module1", "[s]", "[N]");
			// Making a second recorder must not close or replace the file the first one is
			// writing.
			new FileOpenLineRecorder();
			recording.Close();
			// The only file still begins with the header line.
			Assert.StartsWith("Header;Module1 ", File.ReadAllLines(Directory.GetFiles(folder).Single()).FirstOrDefault());
			Directory.Delete(folder, true);
		}

		[Fact]
		public void InvalidDatagramIsDropped()
		{
			var queue = new MessageQueue();
			var received = new System.Collections.Concurrent.ConcurrentQueue<PacketData>();
			queue.MessageReceived += (packet, count) => received.Enqueue(packet);
			// Port 5300 must be free before the queue is started.
			Assert.True(queue.PortIsAvailable(new byte[] { 127, 0, 0, 1 }, 5300));
			queue.Start(new byte[] { 127, 0, 0, 1 }, 5301);
			// The sender is bound to 5301, the port given to Start, and sends to 5300.
			using (var module = new UdpClient(new IPEndPoint(IPAddress.Loopback, 5301)))
			{
				module.Connect(IPAddress.Loopback, 5300);
				// N = 2 but only one measurement follows
				byte[] invalid = { 0, 2, 0x3F, 0x80, 0, 0, 0x40, 0, 0, 0 };
				// N = 1: time 1.0 s, charge 2.0
				byte[] valid = { 0, 1, 0x3F, 0x80, 0, 0, 0x40, 0, 0, 0 };
				module.Send(invalid, invalid.Length);
				module.Send(valid, valid.Length);
				// Waits for the first delivery, then 200 ms more so that a second one would have
				// time to arrive.
				Assert.True(CoreForm.WaitFor(() => received.Count > 0, 3000));
				System.Threading.Thread.Sleep(200);
			}
			queue.Stop();
			PacketData only;
			Assert.True(received.TryDequeue(out only));
			// Only the valid datagram gets through, with its single measurement.
			Assert.Empty(received);
			Measurement measurement = only._ListOfMeasurements.Single();
			Assert.Equal(1f, measurement.TimeInSeconds);
			Assert.Equal(2f, measurement.Charge);
		}
	}
}
