using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ethFlash;
using Xunit;

namespace MELDEVO.Tests.EthFlash
{
	/// <summary>
	/// ethFlash's Form1 on its own UI thread, driven as the user does: adapter "lo", the hex file typed in,
	/// Start / Cancel. The device address is 127.0.0.2, where the boot-loader stand-in listens.
	/// </summary>
	sealed class EthFlashForm : IDisposable
	{
		public readonly Form1 Form;
		private readonly Thread _thread;

		public EthFlashForm()
		{
			// The device address comes from ethFlash's application setting (its Settings class is internal):
			// the boot-loader stand-in on lo, set before Form1 reads it.
			var settings = (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("ethFlash.Properties.Settings")
				.GetProperty("Default").GetValue(null);
			settings["DeviceAddress"] = "127.0.0.2";
			var shown = new ManualResetEvent(false);
			Form1 form = null;
			_thread = new Thread(() =>
			{
				form = new Form1();
				form.Shown += (s, e) => shown.Set();
				Application.Run(form);
			});
			_thread.SetApartmentState(ApartmentState.STA);
			_thread.IsBackground = true;
			_thread.Start();
			Assert.True(shown.WaitOne(30000), "Form1 did not show");
			Form = form;
		}

		/// <summary>Runs on the UI thread; fails instead of hanging when that thread has ended.</summary>
		private object Ui(Delegate action)
		{
			IAsyncResult result = Form.BeginInvoke(action);
			Assert.True(result.AsyncWaitHandle.WaitOne(10000), "Form1's UI thread does not answer");
			return Form.EndInvoke(result);
		}

		public string Log
		{
			get { return (string)Ui(new Func<string>(() => Form.Controls["rtb"].Text)); }
		}

		public void Start(string hexFile)
		{
			Ui(new Action(() =>
			{
				var adapters = (ComboBox)Form.Controls["cbAdapters"];
				adapters.SelectedIndex = adapters.Items.Cast<string>().ToList().FindIndex(name => name.StartsWith("lo:"));
				Form.Controls["textBox1"].Text = hexFile;
				((Button)Form.Controls["button8"]).PerformClick();
			}));
		}

		/// <summary>Types the hex file, then opens LoadFile's file dialog and cancels it.</summary>
		public void CancelFileDialog(string hexFile)
		{
			var dialog = (FileDialog)typeof(Form1).GetField("OpenHex", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
			var dialogForm = (Form)typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
			var cancel = (Button)typeof(FileDialog).GetField("cancelButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
			Ui(new Action(() => Form.Controls["textBox1"].Text = hexFile));
			Form.BeginInvoke(new Action(() => ((Button)Form.Controls["button4"]).PerformClick()));
			for (int waited = 0; !(bool)Ui(new Func<bool>(() => dialogForm.Visible)); waited += 50)
			{
				Assert.True(waited < 10000, "file dialog did not open");
				Thread.Sleep(50);
			}
			Ui(new Action(() => cancel.PerformClick()));
		}

		public void Cancel()
		{
			Ui(new Action(() => ((Button)Form.Controls["button11"]).PerformClick()));
		}

		/// <summary>Waits until the log holds the text count times.</summary>
		public bool WaitFor(string text, int count, int milliseconds)
		{
			for (int waited = 0; waited < milliseconds; waited += 50)
			{
				if (Regex.Matches(Log, Regex.Escape(text)).Count >= count)
					return true;
				Thread.Sleep(50);
			}
			return false;
		}

		public void Dispose()
		{
			Ui(new Action(() => Form.Close()));
			_thread.Join(5000);
		}
	}

	public class EthFlashTests : IDisposable
	{
		private const string Updated = "MELDEVO600 sucesfooly updated";
		private static readonly string[] Hex =
		{
			":020000040800F2",
			":10000000000102030405060708090A0B0C0D0E0F78",
			":10001000101112131415161718191A1B1C1D1E1F68",
			":040020002021222356",
			":00000001FF",
		};
		private readonly string _file = Path.GetTempFileName();

		public void Dispose()
		{
			File.Delete(_file);
		}

		/// <summary>The hex lines the stand-in holds: those written after its last ERASE.</summary>
		private static string[] Held(StandIn standIn)
		{
			string[] output = standIn.Output.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			return output.Skip(Array.LastIndexOf(output, "ERASE") + 1)
				.Where(line => line.StartsWith("WRITE ")).Select(line => line.Substring(6)).ToArray();
		}

		[Fact]
		public void Flash_WholeFile_EndsUpdatedAndStandInHoldsEveryLine()
		{
			File.WriteAllLines(_file, Hex);
			using (var standIn = new StandIn(false, "bootloader"))
			using (var ui = new EthFlashForm())
			{
				ui.Start(_file);
				Assert.True(ui.WaitFor(Updated, 1, 15000), ui.Log);
				Assert.Equal(Hex, Held(standIn));
			}
		}

		[Fact]
		public void Flash_BadChecksumLine_FlashErrorInLog()
		{
			File.WriteAllLines(_file, new[] { Hex[0], Hex[1].Replace("78", "79"), Hex[4] });
			using (var standIn = new StandIn(false, "bootloader"))
			using (var ui = new EthFlashForm())
			{
				ui.Start(_file);
				// The flasher gives up after 10 tries (silently), then Cancel ends the run.
				Assert.True(ui.WaitFor("Flash error", 10, 15000), ui.Log);
				Thread.Sleep(300);
				ui.Cancel();
				Assert.DoesNotContain(Updated, ui.Log);
				Assert.Equal(new[] { Hex[0] }, Held(standIn));
			}
		}

		[Fact]
		public void Flash_SecondRunInSameSession_CompletesAfterALostLine()
		{
			// The 2nd line after each erase is lost once, so each run has to resend it.
			File.WriteAllLines(_file, Hex);
			using (var standIn = new StandIn(false, "bootloader", "-lose=2"))
			using (var ui = new EthFlashForm())
			{
				ui.Start(_file);
				Assert.True(ui.WaitFor(Updated, 1, 15000), ui.Log);
				ui.Start(_file);
				Assert.True(ui.WaitFor(Updated, 2, 15000), ui.Log);
				Assert.Equal(Hex, Held(standIn));
			}
		}

		[Fact]
		public void Flash_MissingFile_IsRefusedBeforeTheErase()
		{
			using (var standIn = new StandIn(false, "bootloader"))
			using (var ui = new EthFlashForm())
			{
				ui.Start(_file + ".missing");
				Assert.True(ui.WaitFor("File not found", 1, 5000), ui.Log);
				Thread.Sleep(1000);
				Assert.DoesNotContain("ERASE", standIn.Output);
			}
		}

		[Fact]
		public void Flash_FileDialogCancelledAfterTheFileWasTyped_FlashesTheTypedFile()
		{
			File.WriteAllLines(_file, Hex);
			using (var standIn = new StandIn(false, "bootloader"))
			using (var ui = new EthFlashForm())
			{
				ui.CancelFileDialog(_file);
				ui.Start(_file);
				Assert.True(ui.WaitFor(Updated, 1, 15000), ui.Log);
				Assert.Equal(Hex, Held(standIn));
			}
		}

		[Fact]
		public void Flash_CancelWhileLinesAreAcknowledged_SendsNoFurtherLine()
		{
			File.WriteAllLines(_file, Enumerable.Repeat(Hex[1], 300));
			using (var standIn = new StandIn(false, "bootloader"))
			using (var ui = new EthFlashForm())
			{
				ui.Start(_file);
				Assert.True(ui.WaitFor("Programming Flash", 1, 15000), ui.Log);
				Thread.Sleep(700);
				// The flag that Cancel sets; the capture stays open here, so every line is acknowledged.
				ui.Form.thrCancle = 1;
				Thread.Sleep(300);
				int held = Held(standIn).Length;
				Thread.Sleep(1000);
				Assert.Equal(held, Held(standIn).Length);
				Assert.True(held < 300, held.ToString());
			}
		}

		[Fact]
		public void Reply_FromOtherAddressOrPort_IsNotTaken()
		{
			File.WriteAllLines(_file, Hex);
			using (var ui = new EthFlashForm())
			{
				ui.Start(_file);
				Assert.True(ui.WaitFor("Connecting", 1, 5000), ui.Log);
				// An OK status (0) from 127.0.0.3:1234 and from 127.0.0.2:1236 must not connect; from 127.0.0.2:1234 it does.
				Reply("127.0.0.3", 1234);
				Reply("127.0.0.2", 1236);
				Assert.False(ui.WaitFor("MELDEVO600 Connected", 1, 1000), ui.Log);
				Reply("127.0.0.2", 1234);
				Assert.True(ui.WaitFor("MELDEVO600 Connected", 1, 1000), ui.Log);
				ui.Cancel();
			}
		}

		private static void Reply(string address, int port)
		{
			using (var client = new UdpClient(new IPEndPoint(IPAddress.Parse(address), port)))
				client.Send(new byte[] { 0, 0 }, 2, new IPEndPoint(IPAddress.Loopback, 1235));
		}
	}
}
