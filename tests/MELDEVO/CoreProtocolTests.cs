/*
 * Checks Transmute's string and number conversions and how each message class judges a module's
 * reply. Replies are fed straight into the message's private AnswerAnalysis step, with no
 * connection. The tests cover the ok prefix, the matching command, the echo of a set value, field
 * counts and the scaled values stored under each Identifier.
 */
extern alias MELDEVO001;
using System.Reflection;
using MELDEVO001::MELDEVO;
using Xunit;

namespace MELDEVO.Tests.Core
{
	/// <summary>
	/// Transmute's conversions and the reply rules of the text protocol,
	/// run on the program's message classes with the replies a module sends.
	/// </summary>
	public class CoreProtocolTests
	{
		/// <summary>Runs the message's own reply parser on one reply.</summary>
		private static bool Reply(TcpIpMessage msg, string answer)
		{
			// AnalyseAnswer is non-public, so it is found by reflection; the cast assumes it takes
			// one string and returns bool.
			MethodInfo analyse = typeof(TcpIpMessage).GetMethod("AnalyseAnswer", BindingFlags.Instance | BindingFlags.NonPublic);
			return (bool)analyse.Invoke(msg, new object[] { answer });
		}

		[Fact]
		public void TransmuteReadsDeviceFormatAndStripsUnits()
		{
			float f;
			// With the device hint, an exponent form such as 4E-12 parses.
			Assert.True(Transmute.StringToFloat("4E-12", out f, ConversionHint.StringIsDevice));
			Assert.Equal(4e-12f, f);
			// Without the device hint, a comma as the decimal separator is refused.
			Assert.False(Transmute.StringToFloat("1,5", out f, false));
			Assert.Equal("1E+10", Transmute.FloatToString(1e10f, false));
			string text = "12.5 pC";
			// The unit after the number is cut off in place and the call reports success.
			Assert.True(Transmute.StripUnitOfFloat(ref text));
			Assert.Equal("12.5", text);
			text = "pC";
			// A text with only a unit and no number is refused.
			Assert.False(Transmute.StripUnitOfFloat(ref text));
			int i;
			Assert.False(Transmute.ToInt("1.5", out i));
			// 10.5 counts as in range for 10 with 1, and 11.5 does not.
			Assert.True(Transmute.IsInRange(10.5f, 10f, 1f));
			Assert.False(Transmute.IsInRange(11.5f, 10f, 1f));
		}

		[Fact]
		public void GenericReplyNeedsOkTheSameCommandAndTheEcho()
		{
			var unit = new MsgEngineeringUnit();
			// The reply needs the ok prefix and the message's own command name, and the text after
			// '=' is stored under the message's Identifier.
			Assert.True(Reply(unit, "ok,engineering_unit=N"));
			Assert.Equal("N", unit._mapAnswers[Identifier.EngineeringUnit]);
			Assert.False(Reply(new MsgEngineeringUnit(), "notok,engineering_unit"));
			var other = new MsgEngineeringUnit();
			// A well-formed reply for another command is refused and leaves Success false.
			Assert.False(Reply(other, "ok,device_name=N"));
			Assert.False(other.Success);
			var name = new MsgDeviceName();
			name.SetMessage("Press", Identifier.DeviceName);
			// The set value must come back unchanged: Press sent and press echoed is refused, so
			// the comparison is case-sensitive.
			Assert.False(Reply(name, "ok,device_name=press"));
			// A reply with no '=' part is enough for a command without a value.
			Assert.True(Reply(new MsgRestart(), "ok,restart"));
		}

		[Fact]
		public void WireScalingsAndFieldCounts()
		{
			var gain = new MsgChannelGain();
			Assert.True(Reply(gain, "ok,ch_gain=1E+10,0,2"));
			// The wire value 1E+10 is stored as 1000, and the range comes from the third field.
			Assert.Equal("1000", gain._mapAnswers[Identifier.ChannelGainActual]);
			Assert.Equal("2", gain._mapAnswers[Identifier.ChannelGainRange]);
			// A reply with only two of the three fields is refused.
			Assert.False(Reply(new MsgChannelGain(), "ok,ch_gain=1E+10,0"));
			var sensitivity = new MsgChannelSensorSensitivity();
			Assert.True(Reply(sensitivity, "ok,ch_sensor_sensitivity=4E-12"));
			// The wire sensitivity 4E-12 is stored as 4.
			Assert.Equal("4", sensitivity._mapAnswers[Identifier.ChannelSensorSensitivity]);
			var reset = new MsgReset();
			Assert.True(Reply(reset, "ok,reset=0,0"));
			// The reply 0,0 is stored as 1.
			Assert.Equal("1", reset._mapAnswers[Identifier.Reset]);
		}

		[Fact]
		public void StatusAndMultiLineReplies()
		{
			var status = new MsgChannelExtendedStatus();
			Assert.True(Reply(status, "ok,ch_status_extended=12.5,0,-2.5,20,1,0,0,1,0,2"));
			Assert.Equal("12.5", status._mapAnswers[Identifier.ChannelValueOutputUnit]);
			// 22.5 is the fourth field minus the third, 20 - (-2.5).
			Assert.Equal("22.5", status._mapAnswers[Identifier.ChannelPeakValueUnitDiff]);
			Assert.Equal("1", status._mapAnswers[Identifier.DigitalOutput0Set]);
			Assert.Equal("2", status._mapAnswers[Identifier.ParPacketSwitch]);
			// Nine fields instead of ten are refused, and so is a field that is not a number.
			Assert.False(Reply(new MsgChannelExtendedStatus(), "ok,ch_status_extended=12.5,0,-2.5,20,1,0,0,1,0"));
			Assert.False(Reply(new MsgChannelExtendedStatus(), "ok,ch_status_extended=12.5,0,-2.5,20,1,0,0,1,0,x"));

			var outputs = new MsgDigitalOutput();
			// Two reply lines, separated by \n\r, each carry one output's settings.
			Assert.True(Reply(outputs, "ok,digital_output=2,1,0,2\n\rok,digital_output=1,0,1,3"));
			Assert.Equal("2", outputs._mapAnswers[Identifier.DigitalOutputMode1]);
			Assert.Equal("1", outputs._mapAnswers[Identifier.DigitalOutputInverted0]);
			// Two lines that both start with 1 are refused.
			Assert.False(Reply(new MsgDigitalOutput(), "ok,digital_output=1,1,0,2\n\rok,digital_output=1,0,1,3"));

			Assert.True(Reply(new MsgChannelLimitSwitch(1, "10", "0", "-3"), "ok,ch_limit_switch=1,10.5,0,3"));
			// The limit switch value comes back as 12 instead of the 10 that was set, so the reply
			// is refused; 10.5 is accepted.
			Assert.False(Reply(new MsgChannelLimitSwitch(1, "10", "0", "-3"), "ok,ch_limit_switch=1,12,0,3"));
			Assert.False(Reply(new MsgChannelLimitSwitch(1, "10", "0", "-3"), "ok,ch_limit_switch"));
			// The echo 1 does not match the value 2 that was set, so the reply is refused.
			Assert.False(Reply(new MsgParPacketSwitch("2"), "ok,par_packet_switch=1"));
			Assert.True(Reply(new MsgSetDigitalOutput(2, "1"), "ok,set_digital_output=2,1"));
		}
	}
}
