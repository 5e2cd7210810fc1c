extern alias MELDEVO001;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELDEVO001::MELDEVO;
using MELDEVO001::MELDEVO.Dialogs;
using MELDEVO.Controls.IpAddress;
using MELDEVO.Network;
using MELDEVO.Network.UDP.ServiceMessages;
using MELDEVO.Persistence;
using Xunit;

namespace MELDEVO.Tests.Core
{
	/// <summary>
	/// 001's Device > Scan devices: the scan dialog, ModuleScan and UdpConfig as the main window
	/// opens them, against the stand-in's UDP modules in the device namespace (192.0.2.21.., the last one
	/// without an address with -zero-ip). The adapter is the pc namespace's veth-pc.
	/// </summary>
	public class ScanModulesTests : IDisposable
	{
		private readonly CoreForm _app = CoreForm.Instance;

		public ScanModulesTests()
		{
			// The scan uses the adapter with this MAC address.
			Storage.Instance.Write("Nic_MacAddress", "02:00:00:00:00:10");
			// Clears the manual addresses kept from earlier runs.
			Storage.Instance.SetList("ExternalModules", new List<string>());
			Dlg.Use001Language();
		}

		public void Dispose()
		{
			// Message boxes and child dialogs come before DlgScanModules, which opens them.
			foreach (string name in new[] { "MessageBoxForm", "DlgAutoIpConfig", "DlgAddressRange", "DlgConfigAll", "DlgConfigOne", "DlgAdditionalIPAddress", "DlgScanReport", "DlgScanModules" })
			{
				Form open = Dlg.Open(name);
				if (open != null)
					Dlg.Do(open, () => open.Close());
			}
		}

		/// <summary>Opens the scan dialog from the main window's menu and waits for the first scan's list
		/// (modules: how many it lists, or -1 for any).</summary>
		private Form OpenScan(int modules)
		{
			Dlg.Start(_app.Form, "_menuItemUDPNetworkConfig_Click");
			Form scan = Dlg.WaitFor("DlgScanModules");
			Label status = Dlg.Field<Label>(scan, "_labelScanStatus");
			// Waits up to 15 s until the list has the expected count, the Scan button is enabled
			// again and the status mentions found; the failure message shows the count and whether
			// the dialog is idle.
			Assert.True(CoreForm.WaitFor(() => (modules < 0 || Rows(scan).Length == modules) && Idle(scan) &&
				((string)scan.Invoke((Func<string>)(() => status.Text))).Contains("found"), 15000), "scan: " + Rows(scan).Length + " modules, idle " + Idle(scan));
			return scan;
		}

		private static bool Idle(Form scan)
		{
			// The Scan button is disabled while a scan runs.
			return (bool)scan.Invoke((Func<bool>)(() => Dlg.Field<Button>(scan, "_buttonScan").Enabled));
		}

		/// <summary>The module list: MAC, IP, name, firmware per row.</summary>
		private static ListViewItem[] Rows(Form scan)
		{
			ListView list = Dlg.Field<ListView>(scan, "_listViewModules");
			// Controls are read on the dialog's thread; the array is a snapshot and does not
			// follow later changes.
			return (ListViewItem[])scan.Invoke((Func<ListViewItem[]>)(() => list.Items.Cast<ListViewItem>().ToArray()));
		}

		private static string Ip(Form scan, string module)
		{
			// Column 2 holds the module name and column 1 its IP; a module not in the list gives
			// null.
			ListViewItem row = Rows(scan).FirstOrDefault(r => r.SubItems[2].Text == module);
			return row == null ? null : row.SubItems[1].Text;
		}

		/// <summary>Runs a button's Click handler of the dialog (the buttons that need list focus first).</summary>
		private static void Press(Form form, string handler)
		{
			MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
			// The dialog itself is passed as the sender.
			form.BeginInvoke((Action)(() => method.Invoke(form, new object[] { form, EventArgs.Empty })));
		}

		[Fact]
		public void ScanListsModulesReportsTheInvalidOneAndCloseOffersTheValidOnes()
		{
			using (new StandIn(true, "modules", "-count=3", "-zero-ip"))
			{
				Dlg.Start(_app.Form, "_menuItemUDPNetworkConfig_Click");
				// The invalid module is reported in a modal dialog before the scan list can be
				// used.
				Form report = Dlg.WaitFor("DlgScanReport", 15000);
				ListView invalid = Dlg.Field<ListView>(report, "_listViewData");
				// Only Module3, which has no address, is listed as invalid.
				Assert.Equal("Module3", report.Invoke((Func<string>)(() => invalid.Items.Cast<ListViewItem>().Single().SubItems[1].Text)));
				Dlg.Click(report, "_buttonClose");

				Form scan = Dlg.WaitFor("DlgScanModules");
				Assert.True(CoreForm.WaitFor(() => Idle(scan), 5000));
				ListViewItem[] rows = Rows(scan);
				Assert.Equal(3, rows.Length);
				ListViewItem unassigned = rows.Single(r => r.SubItems[2].Text == "Module3");
				Assert.Equal("Not assigned", unassigned.SubItems[1].Text);
				// The module with no address shows Not assigned on a red background; the others do
				// not.
				Assert.Equal(Color.Red, unassigned.SubItems[1].BackColor);
				Assert.Equal("192.0.2.21", Ip(scan, "Module1"));
				Assert.NotEqual(Color.Red, rows.Single(r => r.SubItems[2].Text == "Module1").SubItems[1].BackColor);

				Dlg.Click(scan, "_buttonClose");
				ComboBox addresses = _app.Field<ComboBox>("_comboBoxIPAddresses");
				Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgScanModules") == null, 5000));
				// The main window fills the combo once the modal dialog has returned.
				string[] offered = null;
				// The wait's result is not asserted; the assertions that follow report what was
				// offered.
				CoreForm.WaitFor(() => (offered = _app.Ui(() => addresses.Items.Cast<object>().Select(o => o.ToString()).ToArray())).Any(o => o.Contains("Module2")), 5000);
				Assert.Contains(offered, o => o.StartsWith("192.0.2.21") && o.Contains("Module1"));
				Assert.Contains(offered, o => o.StartsWith("192.0.2.22") && o.Contains("Module2"));
				// Only modules that have an address are offered in the main window's address
				// combo.
				Assert.DoesNotContain(offered, o => o.Contains("Module3"));
			}
		}

		[Fact]
		public void ConfigOneRefusesAnOutsideAddressThenGivesTheNewStaticAddressSeenInTheNextScan()
		{
			using (new StandIn(true, "modules", "-count=1"))
			{
				Form scan = OpenScan(1);
				ListView list = Dlg.Field<ListView>(scan, "_listViewModules");
				Dlg.Do(scan, () => list.Items[0].Selected = true);
				Press(scan, "_buttonConfigOne_Click");

				Form one = Dlg.WaitFor("DlgConfigOne");
				// back to DHCP after an address was typed shows the module's address again
				UsrCtrlIpAddress address = Dlg.Field<UsrCtrlIpAddress>(one, "_usrCtrlIpAddressSet");
				string shown = (string)one.Invoke((Func<string>)(() =>
				{
					// Typing a static address and then switching back to DHCP must show the
					// module's current address again.
					Dlg.Field<RadioButton>(one, "_radioButtonStaticIpManual").Checked = true;
					address.IpAddress = "192.0.2.50";
					Dlg.Field<RadioButton>(one, "_radioButtonDHCPSetManual").Checked = true;
					return address.IpAddress;
				}));
				Assert.Equal("192.0.2.21", shown);
				Dlg.Do(one, () =>
				{
					Dlg.Field<RadioButton>(one, "_radioButtonStaticIpManual").Checked = true;
					// This address is outside the adapter's network.
					address.IpAddress = "192.0.3.31";
				});
				// an address outside the adapter's network is refused and the dialog stays open
				Dlg.Click(one, "_buttonOk");
				Assert.Equal("Invalid data! Operation not performed!", Dlg.Answer(DialogResult.OK));
				// The dialog must still be open after 1 s.
				Assert.False(CoreForm.WaitFor(() => Dlg.Open("DlgConfigOne") == null, 1000), "closed after a refused address");
				Dlg.Do(one, () => Dlg.Field<UsrCtrlIpAddress>(one, "_usrCtrlIpAddressSet").IpAddress = "192.0.2.31");
				Dlg.Click(one, "_buttonOk");
				// The success box can take longer, because the address is sent to the module
				// first.
				Assert.Equal("Operation succeeded!", Dlg.Answer(DialogResult.OK, 15000));

				// The rescan that follows lists the module with its new address.
				Assert.True(CoreForm.WaitFor(() => Idle(scan) && Rows(scan).Length == 1 && Ip(scan, "Module1") == "192.0.2.31", 15000));
			}
		}

		[Fact]
		public void ConfigAllGivesEachModuleAnAddressFromTheRange()
		{
			using (new StandIn(true, "modules", "-count=2"))
			{
				Form scan = OpenScan(2);
				Dlg.Click(scan, "_buttonConfigAll");
				Form all = Dlg.WaitFor("DlgConfigAll");
				Dlg.Do(all, () => Dlg.Field<RadioButton>(all, "_radioButtonStaticIpAuto").Checked = true);

				Dlg.Click(all, "_buttonConfig");
				Form range = Dlg.WaitFor("DlgAddressRange");
				Dlg.Do(range, () =>
				{
					// The range holds five addresses, enough for both modules.
					Dlg.Field<UsrCtrlIpAddress>(range, "_usrCtrlIpAddressStart").IpAddress = "192.0.2.41";
					Dlg.Field<UsrCtrlIpAddress>(range, "_usrCtrlIpAddressEnd").IpAddress = "192.0.2.45";
				});
				Dlg.Click(range, "_buttonOk");
				Label start = Dlg.Field<Label>(all, "_labelStartIp");
				// The chosen start address shows in the ConfigAll dialog; if it does not, the
				// failure message shows the label's text.
				Assert.True(CoreForm.WaitFor(() => (string)all.Invoke((Func<string>)(() => start.Text)) == "192.0.2.41", 5000),
					(string)all.Invoke((Func<string>)(() => start.Text)));

				Dlg.Click(all, "_buttonOk");
				Form progress = Dlg.WaitFor("DlgAutoIpConfig");
				Button close = Dlg.Field<Button>(progress, "_buttonClose");
				// The progress dialog's Close button is enabled once the run has ended.
				Assert.True(CoreForm.WaitFor(() => (bool)progress.Invoke((Func<bool>)(() => close.Enabled)), 20000), "progress did not finish");
				Dlg.Click(progress, "_buttonClose");

				Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgConfigAll") == null && Idle(scan) && Ip(scan, "Module1") == "192.0.2.41", 15000));
				// The modules get the first two addresses of the range, 41 and 42.
				Assert.Equal(new[] { "192.0.2.41", "192.0.2.42" }, Rows(scan).Select(r => r.SubItems[1].Text).OrderBy(ip => ip).ToArray());
			}
		}

		[Fact]
		public void ConfigAllWithMoreModulesThanAddressesEndsItsProgress()
		{
			// a /30 network's range is too small for four modules: the run stops before it sends anything
			var nic = new NicInfo("veth-pc", new byte[] { 2, 0, 0, 0, 0, 0x10 }, new byte[] { 192, 0, 2, 10 }, new byte[] { 255, 255, 255, 252 }, new List<byte[]>());
			var modules = new Dictionary<string, MessageData>();
			for (int i = 1; i <= 4; i++)
				modules.Add("02:00:00:00:01:0" + i, new MessageData());
			// Builds the dialog directly with the four modules and the /30 adapter, without a
			// scan.
			Form all = _app.Ui(() => { var dlg = new DlgConfigAll(nic, modules); dlg.Show(); return (Form)dlg; });
			Dlg.Do(all, () => Dlg.Field<RadioButton>(all, "_radioButtonStaticIpAuto").Checked = true);

			Dlg.Click(all, "_buttonOk");
			// The failure is reported, and the progress dialog still opens and can be closed.
			Assert.Equal("Failed to generate IP address range!", Dlg.Answer(DialogResult.OK));
			Form progress = Dlg.WaitFor("DlgAutoIpConfig");
			Button close = Dlg.Field<Button>(progress, "_buttonClose");
			Assert.True(CoreForm.WaitFor(() => (bool)progress.Invoke((Func<bool>)(() => close.Enabled)), 5000), "progress did not finish");
			Dlg.Click(progress, "_buttonClose");
			Assert.True(CoreForm.WaitFor(() => Dlg.Open("DlgConfigAll") == null, 5000));
		}

		[Fact]
		public void ScanStatusFlashesOnTheDialogsThread()
		{
			Form scan = OpenScan(-1);
			Label status = Dlg.Field<Label>(scan, "_labelScanStatus");
			int flashes = 0, elsewhere = 0;
			// Counts every colour change of the status label, and separately those raised on
			// another thread.
			Dlg.Do(scan, () => status.ForeColorChanged += (s, e) =>
			{
				Interlocked.Increment(ref flashes);
				if (status.InvokeRequired)
					Interlocked.Increment(ref elsewhere);
			});
			// Starts a new scan and waits for the dialog to become busy and then idle again.
			Press(scan, "_buttonScan_Click");
			Assert.True(CoreForm.WaitFor(() => !Idle(scan), 5000));
			Assert.True(CoreForm.WaitFor(() => Idle(scan), 15000));
			Assert.True(flashes > 1, "flashes: " + flashes);
			// Every colour change must happen on the dialog's own thread.
			Assert.Equal(0, elsewhere);
		}

		[Fact]
		public void ModulesAndAddressesAreSortedWhenTheMiddleOneMoves()
		{
			// The middle entries are out of order. Each address has the same length, so ordinal
			// order here matches numeric order.
			string[] ips = { "192.0.2.22", "192.0.2.23", "192.0.2.21", "192.0.2.20" };
			List<string> sorted = ips.ToList();
			// The range is inclusive: from index 0 to Count-1.
			ListModuleInfo.SortIPAddresses(ref sorted, 0, sorted.Count - 1);
			Assert.Equal(ips.OrderBy(ip => ip, StringComparer.Ordinal), sorted);

			var modules = new ListModuleInfo();
			foreach (string ip in ips)
				modules.Add(new ModuleInfo("02:00:00:00:01:" + ip.Substring(8), ip, "Module", "255.255.255.0", "3.4"));
			modules.SortModules();
			// SortModules orders the modules by IP in the same order.
			Assert.Equal(sorted, modules.Select(m => m.IpAddress));
		}

		[Fact]
		public void ManualAddressIsAddedAndRemoved()
		{
			Form scan = OpenScan(-1);
			ListView manual = Dlg.Field<ListView>(scan, "_listViewAdditionalIPAddresses");
			Press(scan, "_buttonAddIP_Click");
			Form add = Dlg.WaitFor("DlgAdditionalIPAddress");
			Dlg.Do(add, () => Dlg.Field<UsrCtrlIpAddress>(add, "_usrCtrlIpAddress").IpAddress = "192.0.2.99");
			Dlg.Click(add, "_buttonOk");

			Assert.True(CoreForm.WaitFor(() => (int)scan.Invoke((Func<int>)(() => manual.Items.Count)) == 1, 5000));
			Assert.Equal("192.0.2.99", scan.Invoke((Func<string>)(() => manual.Items[0].Text)));
			// The added address is also stored under ExternalModules.
			Assert.Equal(new[] { "192.0.2.99" }, Storage.Instance.GetList("ExternalModules"));

			Dlg.Do(scan, () => manual.Items[0].Selected = true);
			// The remove handler acts on the selected row, so the row is selected first.
			Press(scan, "_buttonRemoveIP_Click");
			Assert.True(CoreForm.WaitFor(() => (int)scan.Invoke((Func<int>)(() => manual.Items.Count)) == 0, 5000));
			// Removing the row also removes the address from storage.
			Assert.Empty(Storage.Instance.GetList("ExternalModules"));
		}
	}
}
