/*
 * Runs ModuleScan and Upgrade over UDP against the device process that StandIn starts in the
 * "device" namespace. Scan subscribes to ScanReady and waits for it. Upgrade builds the module
 * tree the way the form does, keeps only the checked items and loads the hex file. It then polls
 * until every module reports Finished. One test leaves no device running and instead stores an
 * adapter address that is gone. It expects the adapter dialog to open on the thread whose context
 * was current when ModuleScan was created.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using global::NorraVo;
using global::NorraVo.Dialogs;
using global::NorraVo.HexFile;
using MELDEVO.Language;
using MELDEVO.Network.UDP;
using MELDEVO.Persistence;
using Xunit;

namespace MELDEVO.Tests.NorraVo
{
	/// <summary>
	/// NorraVo's scan and upgrade against the module stand-in in the "device" namespace (the tests run in "pc").
	/// </summary>
	public class ModuleTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with this stored adapter
		/// address.
		/// </summary>
		public ModuleTests()
		{
			LangMan.Init("NorraVoTests", "English");   // no language file: the texts stay the program's own
			Storage.Init("NorraVoTests", true);
			Storage.Instance.Write("Nic_MacAddress", "02:00:00:00:00:10");
		}

		private static ListModuleInfo Scan(ModuleScan moduleScan)
		{
			// The handler is added before Run so that an early ScanReady is not missed. It is
			// removed afterwards so that a later Scan of the same ModuleScan does not set an old
			// event.
			ListModuleInfo result = null;
			var ready = new ManualResetEvent(false);
			ModuleScan.ScanReadyEventHandler handler = list => { result = list; ready.Set(); };
			moduleScan.ScanReady += handler;
			moduleScan.Run();
			Assert.True(ready.WaitOne(10000));
			moduleScan.ScanReady -= handler;
			return result;
		}

		/// <summary>Upgrades the checked modules of the tree as FormMain fills and reads it.</summary>
		private static ListModuleUpgradeInfo Upgrade(ModuleScan moduleScan, ListModuleInfo modules, string hexFile)
		{
			// The firmware node holds one child per module, as in the tree of the form.
			var firmwareNode = new ListItem(modules[0].FirmwareVersion, modules.Count == 1);
			foreach (ModuleInfo module in modules)
				firmwareNode.Nodes.Add(new ListItem(module.ModuleName, module.MacAddress));
			var list = new ListModuleUpgradeInfo();
			foreach (ListItem moduleItem in firmwareNode.Nodes)
				if (moduleItem.Checked)
					list.Add(new ModuleUpgradeInfo(moduleItem.MAC, moduleItem.NodeName));

			var file = new MELDEVOHexFile(hexFile);
			Assert.True(file.LoadContent());
			// Run only starts the upgrade; each module's result arrives later through Finished and
			// Status.
			Assert.True(new Upgrade(file, moduleScan.CurrentNic).Run(list));
			// The loop polls for up to 60 s. On timeout the list is returned as it stands, and the
			// status asserts then fail.
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!list.TrueForAll(m => m.Finished) && DateTime.Now < end)
				Thread.Sleep(100);
			return list;
		}

		[Fact]
		public void AScanFindsBothModulesWithTheirHardwareAndFirmwareVersions()
		{
			// Two modules are started with the firmware versions given in that order, which the
			// asserts expect back in the same order.
			using (new StandIn(true, "modules", "-count=2", "-firmware=3.4_2.6.2013,3.3_1.2.2013"))
			{
				ListModuleInfo modules = Scan(new ModuleScan(""));

				Assert.Equal(2, modules.Count);
				Assert.Equal(new[] { "Module1", "Module2" }, modules.ConvertAll(m => m.ModuleName));
				Assert.Equal(new[] { "02:00:00:00:01:01", "02:00:00:00:01:02" }, modules.ConvertAll(m => m.MacAddress));
				Assert.Equal(new[] { "3.4_2.6.2013", "3.4_2.6.2013" }, modules.ConvertAll(m => m.HardwareVersion));
				Assert.Equal(new[] { "3.4_2.6.2013", "3.3_1.2.2013" }, modules.ConvertAll(m => m.FirmwareVersion));
				Assert.Equal(new[] { "192.0.2.21", "192.0.2.22" }, modules.ConvertAll(m => m.IpAddress));
			}
		}

		[Fact]
		public void AnUpgradeOfTheCheckedModulesSucceedsAndTheRescanShowsTheNewFirmware()
		{
			using (new StandIn(true, "modules", "-count=2"))
			{
				var moduleScan = new ModuleScan("");
				ListModuleInfo modules = Scan(moduleScan);

				// The file's hardware_id equals the hardware version that the modules report.
				ListModuleUpgradeInfo result = Upgrade(moduleScan, modules, HexFile.Firmware("3.5_13.8.2014", "3.4_2.6.2013"));

				Assert.Equal(new[] { "Successfully upgraded", "Successfully upgraded" }, result.ConvertAll(m => m.Status));
				// The rescan reads back the version that each module takes from the
				// ":firmware_id=" text in the written image.
				Assert.Equal(new[] { "3.5_13.8.2014", "3.5_13.8.2014" }, Scan(moduleScan).ConvertAll(m => m.FirmwareVersion));
			}
		}

		/// <summary>Send runs on the form's thread, as a UI thread's own context does.</summary>
		private sealed class FormContext : SynchronizationContext
		{
			private readonly Form _form;
			public FormContext(Form form) { _form = form; }
			/// <summary>
			/// Invoke blocks until the callback has run on the form's thread. Post is not
			/// overridden and keeps the base behaviour.
			/// </summary>
			public override void Send(SendOrPostCallback d, object state) { _form.Invoke(d, state); }
		}

		[Fact]
		public void AStoredAdapterThatIsGoneIsAskedForOnTheUIThread()
		{
			// This address belongs to no adapter, so the scan has to ask for one.
			Storage.Instance.Write("Nic_MacAddress", "02:00:00:00:00:99");
			Form form = null;
			ModuleScan moduleScan = null;
			var shown = new ManualResetEvent(false);
			var ui = new Thread(() =>
			{
				form = new Form();
				form.Shown += (s, e) =>
				{
					// ModuleScan is created only after FormContext is set, on the form's own
					// thread.
					SynchronizationContext.SetSynchronizationContext(new FormContext(form));
					moduleScan = new ModuleScan("");
					shown.Set();
				};
				Application.Run(form);
			});
			// Windows Forms needs a single-threaded apartment.
			ui.SetApartmentState(ApartmentState.STA);
			// As a background thread, a message loop that never ends cannot keep the test process
			// alive.
			ui.IsBackground = true;
			ui.Start();
			Assert.True(shown.WaitOne(30000));

			var ready = new ManualResetEvent(false);
			moduleScan.ScanReady += list => ready.Set();
			moduleScan.Run();
			Form dialog = null;
			for (int waited = 0; dialog == null && waited < 10000; waited += 100)
			{
				Thread.Sleep(100);
				// Application.OpenForms is read on the form's thread.
				dialog = (Form)form.Invoke(new Func<Form>(() =>
				{
					foreach (Form open in Application.OpenForms)
						if (open is DlgNetworkAdapter && open.Visible)
							return open;
					return null;
				}));
			}
			Assert.NotNull(dialog);
			// Running a delegate on the dialog's thread reveals which thread that is.
			var dialogThread = (Thread)dialog.Invoke(new Func<Thread>(() => Thread.CurrentThread));
			// BeginInvoke does not wait for the close. Closing the dialog lets the scan go on to
			// ScanReady.
			dialog.BeginInvoke(new Action(dialog.Close));
			Assert.True(ready.WaitOne(10000));
			form.Invoke(new Action(form.Close));
			// The thread is compared only after the form is closed, so a failure does not leave
			// the form running.
			Assert.Same(ui, dialogThread);
		}

		[Fact]
		public void AModuleThatStopsAnsweringWhileProgrammingFails()
		{
			// The device is started with -silent-after=2, and the upgrade is expected to end as
			// "Upgrade failed".
			using (new StandIn(true, "modules", "-count=1", "-silent-after=2"))
			{
				var moduleScan = new ModuleScan("");
				ListModuleInfo modules = Scan(moduleScan);

				ListModuleUpgradeInfo result = Upgrade(moduleScan, modules, HexFile.Firmware("3.5_13.8.2014", "3.4_2.6.2013"));

				Assert.Equal("Upgrade failed", result[0].Status);
			}
		}
	}
}
