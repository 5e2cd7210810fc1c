extern alias MELDEVO001;
using System;
using System.Threading;
using System.Xml;
using MELDEVO001::MELDEVO;
using MELDEVO001::MELDEVO.ListItems;
using Xunit;

namespace MELDEVO.Tests.ListItems
{
	/// <summary>
	/// The settings tree's items: what is sent and what only shows, the walk order,
	/// and the configuration file's elements. (Edits of a float and a combo through FormMain: CoreFormTests.)
	/// </summary>
	public class ListItemTests
	{
		[Fact]
		public void DeviceValuesOnlyShowWhileACheckAndAProgramChangeReachTheModule()
		{
			// A gain, a filter and a digital input group of three items; their last argument is
			// true.
			var root = new ListItemRoot();
			ListItemBase gain = root.AddChild(new ListItemEdit("GainValue", "pC", HelpTopic.HelpTopic_Scaling,
				Identifier.ChannelGainActual, eType.floatVal, true, new MsgChannelGain()));
			var lpf = (ListItemComboFilter)root.AddChild(new ListItemComboFilter("LowPassFilter", "Hz",
				HelpTopic.HelpTopic_SignalProcessing, Identifier.ChannelLPF, true, new MsgChannelLPF()));
			// The filter's entries are Off, 10 and 100, so index 0 shows as Off.
			lpf.DropdownItems = new string[] { "Off", "10", "100" };
			ListItemBase input = root.AddChild(new ListItemBase("DigitalInput", HelpTopic.HelpTopic_DigitalIO));
			ListItemBase enable = input.AddChild(new ListItemCheck("Aktivate", HelpTopic.HelpTopic_DigitalIO, Identifier.DigitalInputEnable, true));
			input.AddChild(new ListItemCheck("Invert", HelpTopic.HelpTopic_DigitalIO, Identifier.DigitalInputInverted, true));
			input.AddChild(new ListItemCombo("Mode", "", HelpTopic.HelpTopic_DigitalIO, Identifier.DigitalInputMode, true));

			// Its own port, so that a module stand-in left running on 23 does not collide.
			using (var device = new StandIn(true, "tcp", "-port=2323"))
			{
				// The queue the main window of CoreForm subscribed to stays, when that window is up.
				if (TcpIp.Inst == null)
					TcpIp.ClassInit();
				Assert.True(TcpIp.Connect("192.0.2.20", 2323));
				try
				{
					// Values read from the module: shown, not sent.
					gain.SetColValue(1, "1000", FormatHint.Device);
					lpf.SetColValue(1, "0", FormatHint.Device);
					root.FindItem(Identifier.DigitalInputEnable).SetColValue(1, "1", FormatHint.Device);
					root.FindItem(Identifier.DigitalInputInverted).SetColValue(1, "0", FormatHint.Device);
					root.FindItem(Identifier.DigitalInputMode).SetColValue(1, "2", FormatHint.Device);
					// The device value 1 shows as true in the check box.
					Assert.Equal("true", enable.GetColValue(1));
					Assert.Equal("Off", lpf.GetColValue(1));

					// The user unticks the check box (sent as the root's group message), and the program
					// changes the filter as the calibration does.
					enable.SetColValue(1, "false");
					// A change in local format from the program is sent, just as the user's change
					// is.
					lpf.SetColValue(1, "2", FormatHint.Local);

					// Polls for up to 5 s, because the messages are sent after the calls return.
					DateTime end = DateTime.Now.AddSeconds(5);
					while (DateTime.Now < end && !device.Output.Contains("tcp ch_lpf 2"))
						Thread.Sleep(20);
					// The group message carries the three children's current values: unticked 0,
					// not inverted 0, mode 2.
					Assert.Contains("tcp digital_input 0,0,2", device.Output);
					Assert.Contains("tcp ch_lpf 2", device.Output);
					Assert.DoesNotContain("ch_gain", device.Output);
				}
				finally
				{
					// In finally, so the shared connection is closed even when an assertion fails.
					TcpIp.Disconnect();
				}
			}
		}

		[Fact]
		public void GetNextItemWalksDepthFirstFromTheRoot()
		{
			var root = new ListItemRoot();
			ListItemBase a = root.AddChild(new ListItemBase("A", HelpTopic.HelpTopic_Unknown));
			ListItemBase a1 = new ListItemText("a1", "", HelpTopic.HelpTopic_Unknown, Identifier.DeviceType, false);
			a.AddChild(a1);
			// a1 is added twice, but the walk below lists it only once.
			a.AddChild(a1);
			ListItemBase a2 = a.AddChild(new ListItemBase("a2", HelpTopic.HelpTopic_Unknown));
			a2.AddChild(new ListItemText("x", "", HelpTopic.HelpTopic_Unknown, Identifier.SerialNumber, false));
			ListItemBase b = root.AddChild(new ListItemBase("B", HelpTopic.HelpTopic_Unknown));
			b.AddChild(new ListItemText("b1", "", HelpTopic.HelpTopic_Unknown, Identifier.Manufacturer, false));

			string walk = "";
			ListItemBase item = null;
			while ((item = root.GetNextItem(ref item)) != null)
				walk += item.NodeName + " ";
			// The root itself comes first as Device, then each item before its children: A, a1,
			// a2, x, then B, b1.
			Assert.Equal("Device A a1 a2 x B b1 ", walk);
			Assert.Equal("x", root.FindItem(Identifier.SerialNumber).NodeName);
			// An Identifier with no item gives null.
			Assert.Null(root.FindItem(Identifier.MACAddress));
		}

		[Fact]
		public void WriteToXmlWritesTheSavedItemsThatTheFileLoadReads()
		{
			var root = new ListItemRoot();
			ListItemBase unit = root.AddChild(new ListItemEdit("DisplayUnit", "", HelpTopic.HelpTopic_Display,
				Identifier.EngineeringUnit, eType.stringVal, true, new MsgEngineeringUnit()));
			ListItemBase sens = root.AddChild(new ListItemEdit("Sensitivity", "pC/{0}", HelpTopic.HelpTopic_Scaling,
				Identifier.ChannelSensorSensitivity, eType.floatVal, true, new MsgChannelSensorSensitivity()));
			// The device name is built with false as that argument and is left out of the written
			// XML.
			ListItemBase name = root.AddChild(new ListItemEdit("Devicename", "", HelpTopic.HelpTopic_Identification,
				Identifier.DeviceName, eType.stringVal, false, new MsgDeviceName()));
			unit.SetColValue(1, "N", FormatHint.Device);
			sens.SetColValue(1, "4.5", FormatHint.Device);
			name.SetColValue(1, "Press", FormatHint.Device);

			var doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-16", null));
			XmlElement elements = doc.CreateElement("Elements");
			doc.AppendChild(elements);
			ListItemBase item = null;
			while ((item = root.GetNextItem(ref item)) != null)
				item.WriteToXML(doc, elements);

			// Only the two items built with true are written, each as an element named after its
			// Identifier and holding its device-format text.
			Assert.Equal("<Elements><EngineeringUnit>N</EngineeringUnit><ChannelSensorSensitivity>4.5</ChannelSensorSensitivity></Elements>",
				elements.OuterXml);
			// Read back as FormMain's openDeviceFile does: element name = Identifier, text in device format.
			var file = new ListItemRoot();
			ListItemBase fileSens = file.AddChild(new ListItemEdit("Sensitivity", "pC/{0}", HelpTopic.HelpTopic_Scaling,
				Identifier.ChannelSensorSensitivity, eType.floatVal, true, new MsgChannelSensorSensitivity()));
			// The document's first child is the declaration; its next sibling is Elements, whose
			// children are read one by one.
			for (XmlNode node = doc.FirstChild.NextSibling.FirstChild; node != null; node = node.NextSibling)
			{
				// The element name is parsed back into an Identifier; names with no item in this
				// tree are skipped.
				ListItemBase target = file.FindItem((Identifier)Enum.Parse(typeof(Identifier), node.Name));
				if (target != null)
					target.SetColValue(1, node.InnerText, FormatHint.Device);
			}
			// The unit pattern pC/{0} is filled from the static DeviceUnit, so it has to be set
			// before the unit column is read.
			ListItemBase.DeviceUnit = "N";
			Assert.Equal("4.5", fileSens.GetColValue(1, FormatHint.Device));
			Assert.Equal("pC/N", fileSens.GetColValue(2));
		}
	}
}
