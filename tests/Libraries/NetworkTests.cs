/*
 * Tests the UDP service messages and the interface address helpers. Requests built by the code are
 * turned into replies by setting their transaction byte, then parsed back, and each damaged byte
 * is matched to the error code it produces. Scan and upgrade-status payloads are built byte by
 * byte and parsed into fields. NicInfo's host range is checked for /28, /22 and /16 masks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELDEVO.Network;
using MELDEVO.Network.UDP.ServiceMessages;
using Xunit;

namespace MELDEVO.Tests.Libraries
{
	public class NetworkTests
	{
		static readonly byte[] Pc = { 0x02, 0, 0, 0, 0, 0x10 };
		static readonly byte[] Module = { 0x02, 0, 0, 0, 0, 0x20 };

		// A request built by the code, turned into the module's reply (transaction 2 = Response).
		static byte[] Reply(ServiceMessage request)
		{
			byte[] bytes = request.MessageToSend;
			bytes[22] = 2;
			return bytes;
		}

		[Fact]
		public void RequestHeaderParsesBackWithItsFields()
		{
			var write = new ServiceMessageWrite(Pc, Module, new byte[] { 1, 2, 3 });
			byte[] bytes = write.MessageToSend;
			// The first eight header bytes are compared as constants. The module's address lies at
			// offsets 14 to 19 and the payload starts at offset 32, so the header here is 32 bytes
			// long.
			Assert.Equal(new byte[] { 0x79, 0x56, 0x34, 0x12, 1, 0, 32, 0 }, bytes.Take(8));
			Assert.Equal(Module, bytes.Skip(14).Take(6));
			// Byte 22 holds the transaction type, 1 in a request, and byte 24 the service ID; the
			// rejection test below changes each of them.
			Assert.Equal(new byte[] { 3, 0, 1, 0, 2, 0, 0, 0 }, bytes.Skip(20).Take(8));
			Assert.Equal(new byte[] { 1, 2, 3 }, bytes.Skip(32));

			eErrorSM error;
			ServiceMessage reply = ServiceMessage.CreateMessageFromReceivedBytes(Reply(write), out error);
			Assert.Equal(eErrorSM.errorSM_OK, error);
			Assert.True(reply.IsService(eServiceID.Write));
			Assert.Equal("02:00:00:00:00:10", reply.MACSenderAsString);
		}

		[Fact]
		public void WrongRepliesAreRejected()
		{
			eErrorSM error;
			byte[] bytes = Reply(new ServiceMessageWrite(Pc, Module, null));
			bytes[0] = 0x78;
			Assert.Null(ServiceMessage.CreateMessageFromReceivedBytes(bytes, out error));
			Assert.Equal(eErrorSM.errorSM_Not_MELDEVO, error);

			// The program's own looped-back request
			Assert.Null(ServiceMessage.CreateMessageFromReceivedBytes(new ServiceMessageWrite(Pc, Module, null).MessageToSend, out error));
			Assert.Equal(eErrorSM.errorSM_Wrong_Transaction_Type, error);

			bytes = Reply(new ServiceMessageWrite(Pc, Module, null));
			bytes[24] = 0x99;
			Assert.Null(ServiceMessage.CreateMessageFromReceivedBytes(bytes, out error));
			Assert.Equal(eErrorSM.errorSM_Unknown_ServiceID, error);

			bytes = Reply(new ServiceMessageWrite(Pc, Module, null));
			bytes[31] = 0x80;
			Assert.Null(ServiceMessage.CreateMessageFromReceivedBytes(bytes, out error));
			Assert.Equal(eErrorSM.errorSM_ResultCode_Error, error);

			// A datagram shorter than the header, and a reply from another module than the one asked
			Assert.Null(ServiceMessage.CreateMessageFromReceivedBytes(new byte[10], out error));
			Assert.Equal(eErrorSM.errorSM_Not_MELDEVO, error);
			// The optional last argument is the expected sender. This reply's sender field is
			// still the PC address from the request, so expecting Module fails with Wrong_Sender.
			Assert.Null(ServiceMessage.CreateMessageFromReceivedBytes(Reply(new ServiceMessageWrite(Pc, Module, null)), out error, Module));
			Assert.Equal(eErrorSM.errorSM_Wrong_Sender, error);
		}

		[Fact]
		public void ScanPayloadParsesToItsFields()
		{
			var payload = new List<byte>();
			// Five zero-terminated UTF-8 strings come first, then 26 binary bytes; the first
			// string is not asserted.
			foreach (string s in new[] { "MELDEVO600", "Module A", "3.1_1.2.2014", "3.4_2.6.2013", "SN42" })
				payload.AddRange(Encoding.UTF8.GetBytes(s + "\0"));
			payload.AddRange(new byte[] { 192, 0, 2, 20, 23, 0, 0, 0, 255, 255, 255, 0, 192, 0, 2, 1, 0, 2, 0xB0, 0x04, 0, 0, 192, 0, 2, 10 });

			eErrorSM error;
			MessageData data = MessageData.CreateDataFromReceivedBytes(payload.ToArray(), out error);
			Assert.Equal(eErrorSM.errorSM_OK, error);
			Assert.Equal("Module A", data.DeviceName);
			Assert.Equal("3.1_1.2.2014", data.FirmwareStatus);
			Assert.Equal("3.4_2.6.2013", data.HardwareStatus);
			Assert.Equal("SN42", data.SerialNumber);
			Assert.Equal("192.0.2.20", data.IpAddressString);
			Assert.Equal("255.255.255.0", data.SubnetMaskString);
			Assert.True(data.DHCPMode);

			Assert.Null(MessageData.CreateDataFromReceivedBytes(new byte[39], out error));
			Assert.Equal(eErrorSM.errorSM_Wrong_Data_Length, error);
		}

		[Fact]
		public void UpgradeStatusParsesAndRejectsUnknownValues()
		{
			// Byte 0 is the header type and byte 2 the progress, where 2 gives Programming; the
			// two zero-terminated revision strings follow.
			var payload = new List<byte> { 1, 0, 2, 0, 0, 0, 0, 0 };
			payload.AddRange(Encoding.UTF8.GetBytes("3.2_13.8.2014\0" + "3.4_2.6.2013\0"));

			eErrorSM error;
			IUpgradeStatusData status = UpgradeStatusData.CreateDataFromReceivedBytes(payload.ToArray(), out error);
			Assert.Equal(eErrorSM.errorSM_OK, error);
			Assert.Equal(eUpgradeProgress.Programming, status.Progress);
			Assert.Equal("3.2_13.8.2014", status.FirmwareRevision);
			Assert.Equal("3.4_2.6.2013", status.HardwareRevision);

			payload[2] = 9;
			Assert.Null(UpgradeStatusData.CreateDataFromReceivedBytes(payload.ToArray(), out error));
			Assert.Equal(eErrorSM.errorSM_Unknown_Progress, error);
			payload[2] = 0;
			payload[0] = 2;
			Assert.Null(UpgradeStatusData.CreateDataFromReceivedBytes(payload.ToArray(), out error));
			Assert.Equal(eErrorSM.errorSM_Unknown_Header_Type, error);
		}

		[Fact]
		public void AddressRangeFollowsAddressAndMask()
		{
			var nic = new NicInfo("veth", Pc, new byte[] { 192, 0, 2, 37 }, new byte[] { 255, 255, 255, 240 }, new List<byte[]>());
			Assert.Equal("192.0.2.33", nic.MinIPAddressString);
			Assert.Equal("192.0.2.46", nic.MaxIPAddressString);
			Assert.Equal(new byte[] { 192, 0, 2, 47 }, nic.BroadcastAddress);
			Assert.False(nic.IPAddressIsReachable(new byte[] { 192, 0, 2, 47 }));

			bool startWrong, endWrong;
			// The count is inclusive, so .40 to .44 gives 5. An end of .50 lies past .46, so the
			// result is -1 and endWrong is set.
			Assert.Equal(5, nic.GetNumberIpsInAddressSpace(new byte[] { 192, 0, 2, 40 }, new byte[] { 192, 0, 2, 44 }, out startWrong, out endWrong));
			Assert.Equal(-1, nic.GetNumberIpsInAddressSpace(new byte[] { 192, 0, 2, 40 }, new byte[] { 192, 0, 2, 50 }, out startWrong, out endWrong));
			Assert.True(endWrong);

			nic.ExpandStartAndEndAddressRange();
			// After expanding to the whole host range, 14 addresses are generated, and index 2,
			// counting from 0, is .35.
			Assert.Equal(14, nic.GenerateIpAddressRange());
			Assert.Equal("192.0.2.35", nic.GetIpAddressStringInRange(2));

			// /22 and /16: the first hosts are x.x.4.1 and x.x.0.1, a third byte of 0..255 counts 256 values
			nic = new NicInfo("veth", Pc, new byte[] { 10, 1, 6, 9 }, new byte[] { 255, 255, 252, 0 }, new List<byte[]>());
			Assert.Equal("10.1.4.1", nic.MinIPAddressString);
			// Every third-byte value in the block counts 254 hosts, with .0 and .255 left out:
			// four values for /22 and 256 for /16.
			Assert.Equal(4 * 254, nic.NumberIPs);
			nic = new NicInfo("veth", Pc, new byte[] { 172, 16, 5, 9 }, new byte[] { 255, 255, 0, 0 }, new List<byte[]>());
			Assert.Equal("172.16.0.1", nic.MinIPAddressString);
			Assert.Equal(256 * 254, nic.NumberIPs);
		}
	}
}
