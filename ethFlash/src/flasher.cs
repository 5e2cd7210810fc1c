using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Collections;
using System.Net;
using System.Threading;

namespace ethFlash {
	/// <summary>
	/// This class runs on a worker thread and sends the hex file one line per packet. Each line
	/// waits for a matching OK reply taken from the shared response queue.
	/// </summary>
	class flasher {
		private string HexFile;
		private int lines;
		private Queue responseQue;
		private Form1 parent;

		public flasher(string filename, int nlines, Queue response, Form1 frm) {
			HexFile = filename;
			lines = nlines;
			responseQue = response;
			parent = frm;
		}
		/// <summary>
		/// Compare recieved MELDEVO600 response and ethernet frame sent to eth interface
		/// </summary>
		/// <param name="src">Sent ethernet frame</param>
		/// <param name="dst">Returned ethernet frame</param>
		private int  compareBuffers(byte[] src, byte[] dst) {
			// Payload length of the reply frame, after the 42 header bytes.
			int length = dst.Length - Form1.ETH_HEADER_SIZE - Form1.IP_HEADER_SIZE - Form1.UDP_HEADER_SIZE;
			if (length < src.Length) {
				return -1;
			}
			//
			//	Compare commands
			//
			for (int i = 1; i < src.Length; i++) {
				if (src[i] != dst[i + Form1.ETH_HEADER_SIZE + Form1.IP_HEADER_SIZE + Form1.UDP_HEADER_SIZE]) {
					return -2;
				}
			}

			return 0;
		}

		public void doFlash() {
			int curLine = 0;
			StreamReader readFile = new StreamReader(HexFile);
			// A short pause lets the capture side settle before the first line is sent.
			System.Threading.Thread.Sleep(500);
			UdpClient udpClient = new UdpClient(1235);
			IPEndPoint remoteEP = new IPEndPoint(parent.MELDEVO600_address, 1234);
			int tryCount;
			using (readFile) {
				string textLine;
				byte[] buffer;
				byte[] myBuf;
				/// 
				/// Loop will end when all text from hex is recieved
				/// 
				byte[] bufInit = new byte[2];
				while ((textLine = readFile.ReadLine()) != null) {
					tryCount = 10;
					// Three newlines are added to every line. The length byte then counts only
					// this text, not the 2-byte header as the other commands do.
					byte[] sendBytes = Encoding.ASCII.GetBytes(textLine + "\n\n\n");
					//
					//	Concatenate two buffs
					//
					buffer = new byte[sendBytes.Length + bufInit.Length];
					bufInit[0] = Form1.WRITE_MELDEVO600;
					// Lines longer than 255 bytes with the newlines wrap in this byte cast.
					bufInit[1] = (byte)sendBytes.Length;
					Buffer.BlockCopy(bufInit, 0, buffer, 0, bufInit.Length);
					Buffer.BlockCopy(sendBytes, 0, buffer, bufInit.Length, sendBytes.Length);
					while (true) {
						Thread.Sleep(10);
						udpClient.Send(buffer, sendBytes.Length + bufInit.Length, remoteEP);
						//
						//	Now we can wait for response
						//
						myBuf = null;
						// The poll waits about 1000 ms at 1 ms steps for a reply.
						int timeout = 1000;
						while (responseQue.Count == 0) {
							Thread.Sleep(1);
							timeout--;
							if (timeout <= 0) {
								break;
							}
						}
						if (timeout > 0) {
							myBuf = (byte[])responseQue.Dequeue();
						}
						if (myBuf != null) {
							//
							//	Recieved the response
							//
							switch (compareBuffers(buffer, myBuf)) {
								case 0:
									//
									//	OK
									//
									break;
								case -1:
									//
									//	Error
									//
									parent.AddText("Error: Wrong returned size");
									break;
								case -2:
									//
									//	Error
									//
									parent.AddText("Error: Wrong returned data");
									break;
							}
							// Only status 0 ends the retry loop, unless a cancel is pending. A mismatch
							// is reported but still accepted when the status is OK.
							if (myBuf[Form1.ETH_HEADER_SIZE + Form1.IP_HEADER_SIZE + Form1.UDP_HEADER_SIZE] == Form1.MELDEVO600_OK && parent.thrCancle == 0) {
								break;
							}
						}
						//
						//	Sending or response timeout
						//	10 attempts
						//
						tryCount--;
						if (tryCount <= 0) {
							//
							//	Error!
							//	disconnect
							//
							udpClient.Close();
							return;
						}
						if (parent.thrCancle > 0) {
							udpClient.Close();
							// The flag and progress are reset so the next run starts from zero.
							parent.thrCancle = 0;
							parent.pregressLines = 0;
							return;
						}
					}
					curLine++;
					// Progress is written as a line count and read by timer1 on the UI thread.
					parent.pregressLines = curLine;
				}
			}

			udpClient.Close();


		}
	}
}
