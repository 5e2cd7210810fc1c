/*
 * Checks the IP address user control both through its properties and by writing into its masked
 * text boxes, as typing would, before validating.
 */
using System.Windows.Forms;
using MELDEVO.Controls.IpAddress;
using Xunit;

namespace MELDEVO.Tests.Libraries
{
	public class IpAddressControlTests
	{
		/// <summary>
		/// Finds the named box among nested children; an unknown name throws, since the found array
		/// is then empty.
		/// </summary>
		static void Type(UsrCtrlIpAddress control, string field, string text)
		{
			((MaskedTextBox)control.Controls.Find(field, true)[0]).Text = text;
		}

		[Fact]
		public void AddressSetOrTypedGivesTextAndBytes()
		{
			var control = new UsrCtrlIpAddress();
			control.IpAddress = "192.0.2.20";
			Assert.Equal(new byte[] { 192, 0, 2, 20 }, control.IpAddressAsByteArray);
			// A three-part address is not taken, and the earlier address stays.
			control.IpAddress = "192.0.2";
			Assert.Equal("192.0.2.20", control.IpAddress);

			Type(control, "_maskedTextBoxIP4", "77");
			Assert.True(control.ValidateControl());
			Assert.Equal("192.0.2.77", control.IpAddress);
			Assert.Equal(new byte[] { 192, 0, 2, 77 }, control.IpAddressAsByteArray);
		}

		[Fact]
		public void ValidateControlRefusesAFieldOutsideAByte()
		{
			var control = new UsrCtrlIpAddress();
			control.IpAddressAsByteArray = new byte[] { 10, 0, 0, 1 };
			Type(control, "_maskedTextBoxIP3", "256");
			Assert.False(control.ValidateControl());
			Assert.True(control.CancelClosing);
			Type(control, "_maskedTextBoxIP3", "");
			Assert.False(control.ValidateControl());
		}
	}
}
