/*
 * Updates a networked device's firmware over UDP from a WinForms window. Start opens a packet
 * capture on the chosen adapter, and every captured frame passes through ReceivePacket and
 * checkPacket, which keep only UDP replies from the configured device address and push whole
 * frames into the synchronized respQueue. timer2_Tick runs a state machine that resends unlock and
 * then erase commands until OK replies arrive, starts a flasher thread that sends the hex file
 * line by line, and then sends the lock command and closes the capture. The flasher and the form
 * share respQueue, pregressLines and thrCancle, and timer1 copies pregressLines into the progress
 * bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.IO;

namespace ethFlash {
	public partial class Form1 : Form {

		#region OpCodes
		/// <summary>
		/// First byte of every command datagram. The second byte is a length field: here in the
		/// form it holds the whole datagram size, in flasher the payload size, and for erase and
		/// lock it is zero.
		/// </summary>
		public const byte ERASE_MELDEVO600 = 0;
		public const byte WRITE_MELDEVO600 = 1;
		public const byte REBOOT_MELDEVO600 = 2;
		public const byte UNLOCK_MELDEVO600 = 3;
		public const byte LOCK_MELDEVO600 = 4;
		#endregion

		#region Response codes
		/// <summary>
		/// Status codes are read from the first payload byte, at offset 42 (14 + 20 + 8) in a
		/// captured frame.
		/// </summary>
		public const byte MELDEVO600_OK = 0;
		public const byte MELDEVO600_WRONG_COMMAND = 1;
		public const byte MELDEVO600_FLASH_ERROR = 2;
		#endregion

		#region constants

		/// <summary>
		/// These are the sizes of an untagged Ethernet header, an IPv4 header without options and a
		/// UDP header. checkPacket and flasher add them up to find the payload.
		/// </summary>
		public const int ETH_HEADER_SIZE = 14;
		public const int IP_HEADER_SIZE = 20;
		public const int UDP_HEADER_SIZE = 8;
		#endregion

		//
		//	Flash machine states
		//
		public const int FLASH_UNKNOWN = 0;
		/// <summary>
		/// The timer2_Tick machine moves through UNKNOWN, CONNECTING, ERASING, PROGRAMMING and
		/// PROTECTING, then back to UNKNOWN.
		/// </summary>
		public const int FLASH_CONNECTING = 1;
		public const int FLASH_UPROTECTING = 2;
		public const int FLASH_ERASING = 3;
		public const int FLASH_PROGRAMMING = 4;
		public const int FLASH_PROTECTING = 5;

		//
		//	Hex File
		//	We cannot open and close this file for  we will read it line by line
		//
		private string HexFile;
		/// <summary>
		/// These hold the worker started when FLASH_PROGRAMMING is entered, so the references
		/// outlive the tick that created them.
		/// </summary>
		private flasher doFlash;
		private Thread flashThread;

		/// <summary>
		/// Network interface capture variables
		/// </summary>
		private dotnetWinpCap wpcap = null;
		/// <summary>
		/// devlist is filled in Form1_Load in the same order as the cbAdapters items, so
		/// SelectedIndex indexes it directly. rcvPack is attached to the capture only once.
		/// </summary>
		private ArrayList devlist = null;
		private dotnetWinpCap.ReceivePacket rcvPack = null;
		private long pack_count = 0;
		/// <summary>
		/// MELDEVO600 address
		/// </summary>
		internal System.Net.IPAddress MELDEVO600_address = System.Net.IPAddress.Parse(Properties.Settings.Default.DeviceAddress);
		//
		// MELDEVO600 response queue, filled by the capture thread and emptied by the timer and
		// the flasher thread
		//
		public Queue respQueue = Queue.Synchronized(new Queue());


		[DllImport("advapi32.dll", EntryPoint = "GetUserName")]
		public static extern bool GetUserName(System.Text.StringBuilder name, ref int size);
		
		/// <summary>
		/// allLines is the hex file's line count and becomes the progress maximum. pregressLines is
		/// written by the flasher thread after each accepted line and read by both timers.
		/// </summary>
		private int allLines = 0;
		public int pregressLines = 0;
		
		//
		// Flash Machine states
		//
		int flash_status = FLASH_UNKNOWN;
		/// <summary>
		/// flash_oldstatus differs from flash_status only on the first tick in a new state, which
		/// runs that state's entry actions once. Entry sets flasf_timeout to -1 so the first
		/// command goes out at once.
		/// </summary>
		int flash_oldstatus = FLASH_UNKNOWN;
		int flasf_timeout = 0;

		/// <summary>
		/// A nonzero value asks the flasher to stop. The flasher sets it back to 0 when it exits
		/// for that reason.
		/// </summary>
		public int thrCancle = 0;
		public Form1() { InitializeComponent(); }
		/// <summary>
		/// Packet capturing controls
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button1_Click(object sender, EventArgs e) {
			if (wpcap == null) {
				wpcap = new dotnetWinpCap();
			}
			if (wpcap.IsOpen) {
				wpcap.Close();
			}
			// An open capture is closed first so the same instance can reopen, possibly on another
			// adapter. The snapshot length is 65536 bytes.
			if (!wpcap.Open(((Device)(devlist[cbAdapters.SelectedIndex])).Name, 65536, 1, 0)) {
				Debug.WriteLine(wpcap.LastError);
				rtb.AppendText(wpcap.LastError + "\n");
			} else {
				Debug.WriteLine("opened successfully: " + ((Device)(devlist[0])).Name);
				rtb.AppendText("Opened successfully: " + ((Device)(devlist[cbAdapters.SelectedIndex])).Name + "\n");
			}
			wpcap.SetMinToCopy(100);
			// The handler is attached only the first time, so reopening the capture does not
			// deliver each frame twice.
			if (rcvPack == null) {
				rcvPack = ReceivePacket;
				wpcap.OnReceivePacket += rcvPack;
			}
			wpcap.StartListen();
			rtb.AppendText("Capturing. . .\n");

		}

		private void checkPacket(object sender, PacketHeader p, byte[] s) {

			// Taking the smaller of the two lengths keeps every read within the bytes actually
			// delivered. A frame of 42 bytes or less has no payload byte and is dropped, which
			// also guarantees that index 42 exists below.
			int frameLength = Math.Min(p.Length, s.Length);
			//
			//	Check packet size
			//
			if (frameLength <= (ETH_HEADER_SIZE + IP_HEADER_SIZE + UDP_HEADER_SIZE)) {
				return;
			}
			int newSize = (frameLength - ETH_HEADER_SIZE);
			byte[] buf = new byte[newSize];
			//
			//	Check Eth protocol
			//
			if (!((s[12] == 0x08) && (s[13] == 0x00))) {
				return;
			}

			Array.Copy(s, ETH_HEADER_SIZE, buf, 0, newSize);
			// IPHeader is built from the bytes after the Ethernet header. Only its SourceAddress
			// is used, to keep frames sent by the device.
			IPHeader IPpacket = new IPHeader(buf, newSize);
			//
			//	Check IP
			//
			if (!IPpacket.SourceAddress.Equals(MELDEVO600_address))
				return;
			///
			///	Check UDP
			///
			newSize = frameLength - ETH_HEADER_SIZE - IP_HEADER_SIZE;
			// The UDP view starts 34 bytes into the frame, on the assumption of a 20-byte IP
			// header.
			buf = new byte[newSize];
			Array.Copy(s, ETH_HEADER_SIZE + IP_HEADER_SIZE, buf, 0, newSize);
			UDPHeader UDPpacket = new UDPHeader(buf, newSize);
			// The source port is compared as text with "1234", the port the commands are sent to.
			// A device frame from any other port is reported and dropped.
			if(UDPpacket.SourcePort != "1234") {
				AddText("ERROR, Wrong port\n");
				return;
			}
			// OK, wrong-command and flash-error frames are queued whole, headers included, so
			// readers index offset 42 again. An unknown code is only logged and never reaches the
			// queue.
			switch (s[ETH_HEADER_SIZE+IP_HEADER_SIZE+UDP_HEADER_SIZE]) {
				case MELDEVO600_OK:
					respQueue.Enqueue(s);
					break;
				case MELDEVO600_WRONG_COMMAND:
					AddText("Wrong Command\n");
					respQueue.Enqueue(s);
					break;
				case MELDEVO600_FLASH_ERROR:
					AddText("Flash error\n");
					respQueue.Enqueue(s);
					break;
				default:
					AddText("Wrong response\n");
					break;
			}

		}

		/// <summary>
		/// Counts every captured frame, whether or not checkPacket goes on to queue it.
		/// </summary>
		private void ReceivePacket(object sender, PacketHeader p, byte[] s) {
			pack_count++;
			checkPacket(sender, p, s);
		}

		/// <summary>
		/// Increment packet count
		/// </summary>
		/// <param name="str"></param>
		public void IncrementCount(String str) {
			// BeginInvoke posts the update to the thread that owns rtb and returns without
			// waiting, so the capture and flasher threads can call this.
			rtb.BeginInvoke(new MethodInvoker(delegate {
				labPacketCnt.Text = str;
			})
			);
		}
		/// <summary>
		/// Add text to the richtextbox
		/// </summary>
		/// <param name="str">The text</param>
		public void AddText(String str) {
			rtb.BeginInvoke(new MethodInvoker(delegate {
				rtb.AppendText(str);
			})
			);
		}

		private void Form1_Load(object sender, EventArgs e) {
			// With no adapters found, the combo stays empty and nothing is selected.
			devlist = dotnetWinpCap.FindAllDevs();
			for (int i = 0; i <= devlist.Count - 1; ++i) {
				cbAdapters.Items.Add(((Device)(devlist[i])).Name + ":" + ((Device)(devlist[i])).Description);
			}
			if (cbAdapters.Items.Count > 0) {
				cbAdapters.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Request "in wait" state from MELDEVO600
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button2_Click(object sender, EventArgs e) {
			// Sends the unlock command once. For a text of N bytes the datagram is opcode, then
			// length byte N + 2, then the text, so N + 2 must fit in a byte.
			UdpClient udpClient = new UdpClient(1235);
			IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
			byte[] sendBytes = Encoding.ASCII.GetBytes("This string should be present if you want to upgrade UNIAMP");
			byte[] bufInit = new byte[2];
			bufInit[0] = UNLOCK_MELDEVO600;
			bufInit[1] = (byte)(sendBytes.Length + bufInit.Length);
			//
			//	Concatenate two buffs
			//
			byte[] buf = new byte[sendBytes.Length + bufInit.Length];
			System.Buffer.BlockCopy(bufInit, 0, buf, 0, bufInit.Length);
			System.Buffer.BlockCopy(sendBytes, 0, buf, bufInit.Length, sendBytes.Length);
			udpClient.Send(buf, sendBytes.Length + bufInit.Length, IPEP);
			udpClient.Close();

		}
		/// <summary>
		/// Close the interface
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
			// Closing the capture stops any more frames from reaching checkPacket once the window
			// closes.
			if (wpcap == null) {
				return;
			}
			if (wpcap.IsOpen) {
				wpcap.Close();
			}
		}
		/// <summary>
		/// Erase Flash
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button3_Click(object sender, EventArgs e) {
			// Sends the erase command once: two bytes, with a zero length field and no payload.
			UdpClient udpClient = new UdpClient(1235);
			IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
			byte[] bufInit = new byte[2];
			bufInit[0] = ERASE_MELDEVO600;
			bufInit[1] = 0x0;
			udpClient.Send(bufInit, bufInit.Length, IPEP);
			udpClient.Close();

		}
		/// <summary>
		/// Load firmware file, File load is by openfiledialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button4_Click(object sender, EventArgs e) {
			// If the dialog is cancelled, HexFile falls back to whatever is typed in textBox1.
			DialogResult res = OpenHex.ShowDialog();
			if (res == DialogResult.OK) {
				HexFile = OpenHex.FileName;
				textBox1.Text = OpenHex.FileName;
			} else {
				HexFile = textBox1.Text;
			}
		}
		//
		// This function counts lines in provided file
		//
		private int CountLinesInFile(string fileName) {
			// Counts lines the same way ReadLine splits them in flasher, so the progress maximum
			// matches the number of lines the flasher sends. An empty file gives 0.
			int lines = 0;

			using (StreamReader sr = new StreamReader(fileName)) {
				while (sr.ReadLine() != null) {
					lines++;
				}
			}
			return lines;

		}
		/// <summary>
		/// Write flash button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button5_Click(object sender, EventArgs e) {
			// The queue is cleared first so stale replies are not matched to the first line. The
			// worker is kept only in locals here, not in the doFlash and flashThread fields.
			int lines = CountLinesInFile(HexFile);
			allLines = lines;
			respQueue.Clear();
			flasher doFlash = new flasher(HexFile, lines, respQueue, this);
			Thread flashThread = new Thread(doFlash.doFlash);
			flashThread.Start();

		}
		/// <summary>
		/// Write a single hex record
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button6_Click(object sender, EventArgs e) {
			// Sends one fixed hex record with the WRITE opcode, framed the same way as the unlock
			// command.
			UdpClient udpClient = new UdpClient(1235);
			IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
			byte[] sendBytes = Encoding.ASCII.GetBytes(":020000040800F2\n");
			byte[] bufInit = new byte[2];
			bufInit[0] = WRITE_MELDEVO600;
			bufInit[1] = (byte)(sendBytes.Length + bufInit.Length);
			//
			//	Concatenate two buffs
			//
			byte[] buf = new byte[sendBytes.Length + bufInit.Length];
			System.Buffer.BlockCopy(bufInit, 0, buf, 0, bufInit.Length);
			System.Buffer.BlockCopy(sendBytes, 0, buf, bufInit.Length, sendBytes.Length);
			udpClient.Send(buf, sendBytes.Length + bufInit.Length, IPEP);
			udpClient.Close();
		}
		/// <summary>
		/// Reboot command
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button7_Click(object sender, EventArgs e) {
			// Sends the REBOOT opcode with the same fixed record text as payload.
			UdpClient udpClient = new UdpClient(1235);
			IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
			byte[] sendBytes = Encoding.ASCII.GetBytes(":020000040800F2\n");
			byte[] bufInit = new byte[2];
			bufInit[0] = REBOOT_MELDEVO600;
			bufInit[1] = (byte)(sendBytes.Length + bufInit.Length);
			//
			//	Concatenate two buffs
			//
			byte[] buf = new byte[sendBytes.Length + bufInit.Length];
			System.Buffer.BlockCopy(bufInit, 0, buf, 0, bufInit.Length);		
			System.Buffer.BlockCopy(sendBytes, 0, buf, bufInit.Length, sendBytes.Length);
			udpClient.Send(buf, sendBytes.Length + bufInit.Length, IPEP);
			udpClient.Close();
		}
		/// <summary>
		/// Refresh Progress bar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timer1_Tick(object sender, EventArgs e) {
			// Runs on the UI thread, so the flasher's progress reaches the bar only through this
			// copy. timer2 also reads Progressbar.Value to detect completion.
			Progressbar.Maximum = allLines;
			Progressbar.Minimum = 0;
			Progressbar.Value = pregressLines;

		}

		private void button9_Click(object sender, EventArgs e) {
			rtb.Clear();
		}

		private void button10_Click(object sender, EventArgs e) {
			// Sends the lock command once: two bytes, with a zero length field.
			UdpClient udpClient = new UdpClient(1235);
			IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
			byte[] bufInit = new byte[2];
			bufInit[0] = LOCK_MELDEVO600;
			bufInit[1] = 0x0;
			udpClient.Send(bufInit, bufInit.Length, IPEP);
			udpClient.Close();
		}
		/// <summary>
		/// Interface opening
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button8_Click(object sender, EventArgs e) {
			// Disabled so a second update cannot start. Each early return enables it again, and
			// FLASH_PROTECTING or Cancel enable it after a run.
			button8.Enabled = false;

			// The file is read after the device flash is erased, so a missing one stops here.
			if (!File.Exists(HexFile)) {
				rtb.AppendText("File not found: " + HexFile + "\n");
				button8.Enabled = true;
				return;
			}
			if (wpcap == null) {
				wpcap = new dotnetWinpCap();
			}
			if (wpcap.IsOpen) {
				wpcap.Close();
			}
			if (!wpcap.Open(((Device)(devlist[cbAdapters.SelectedIndex])).Name, 65536, 1, 0)) {
				Debug.WriteLine(wpcap.LastError);
				rtb.AppendText(wpcap.LastError + "\n");
				button8.Enabled = true;
				return;
			} else {
				Debug.WriteLine("opened successfully: " + ((Device)(devlist[0])).Name);
				rtb.AppendText("Opened successfully: " + ((Device)(devlist[cbAdapters.SelectedIndex])).Name + "\n");
			}
			wpcap.SetMinToCopy(100);
			if (rcvPack == null) {
				rcvPack = ReceivePacket;
				wpcap.OnReceivePacket += rcvPack;
			}
			// This method only prepares the capture. Once it is listening, timer2_Tick sees
			// IsListening in FLASH_UNKNOWN and starts the update.
			wpcap.StartListen();
			rtb.AppendText("Waiting for MELDEVO600. . .\n");

		}

		private void timer2_Tick(object sender, EventArgs e) {
			byte[] reply;
			// With the WinForms default interval of 100 ms, a timeout of 20 ticks is about 2 s and
			// 60 ticks about 6 s.
			if (flasf_timeout > 0) flasf_timeout--;

			switch (flash_status) {
				//
				// Beggining
				//
				case FLASH_UNKNOWN:
					// The machine idles here until a capture exists and is listening.
					if (wpcap == null) {
						break;
					}
					if (wpcap.IsListening) {
						// Progress is reset so a previous run's full bar does not end the next
						// programming step at once.
						flash_status = FLASH_CONNECTING;
						pregressLines = 0;
						Progressbar.Value = 0;
					}
					break;
				//
				// MELDEVO600 waiting for connection
				//
				case FLASH_CONNECTING:
					if (flash_oldstatus != flash_status) {
						AddText("Hold down the EasyTeach button and connect the power to MELDEVO600\n");
						flash_oldstatus = flash_status;
						flasf_timeout = -1;
						AddText("Connecting\n");
					}
					if (flasf_timeout <= 0) {
						UdpClient udpClient = new UdpClient(1235);
						IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
						byte[] sendBytes = Encoding.ASCII.GetBytes("This string should be present if you want to upgrade UNIAMP");
						byte[] bufInit = new byte[2];
						bufInit[0] = UNLOCK_MELDEVO600;
						bufInit[1] = (byte)(sendBytes.Length + bufInit.Length);
						byte[] buf = new byte[sendBytes.Length + bufInit.Length];
						System.Buffer.BlockCopy(bufInit, 0, buf, 0, bufInit.Length);
						System.Buffer.BlockCopy(sendBytes, 0, buf, bufInit.Length, sendBytes.Length);
						udpClient.Send(buf, sendBytes.Length + bufInit.Length, IPEP);
						udpClient.Close();
						// The unlock request is resent every 20 ticks until an OK reply arrives.
						flasf_timeout = 20;
					}
					// At most one reply is taken per tick. A reply that is not OK is dropped while
					// the resend countdown goes on.
					if (respQueue.Count > 0) {
						reply = (byte[])respQueue.Dequeue();
						if (reply != null) {
							if (reply[ETH_HEADER_SIZE + IP_HEADER_SIZE + UDP_HEADER_SIZE] == MELDEVO600_OK) {
								flash_status = FLASH_ERASING;
								AddText("MELDEVO600 Connected\n");
							}
						}
					}

					break;
				//
				// Erasing flash
				//
				case FLASH_ERASING:
					// Erasing gets a longer resend period, 60 ticks, than unlocking.
					if (flash_oldstatus != flash_status) {
						flash_oldstatus = flash_status;
						flasf_timeout = -1;
						AddText("Erasing Flash\n");
					}
					if (flasf_timeout <= 0) {
						UdpClient udpClient = new UdpClient(1235);
						IPEndPoint IPEP = new IPEndPoint(MELDEVO600_address, 1234);
						byte[] bufInit = new byte[2];
						bufInit[0] = ERASE_MELDEVO600;
						bufInit[1] = 0x0;
						udpClient.Send(bufInit, bufInit.Length, IPEP);
						udpClient.Close();
						flasf_timeout = 60;
					}
					if (respQueue.Count > 0) {
						reply = (byte[])respQueue.Dequeue();
						if (reply != null) {
							if (reply[ETH_HEADER_SIZE + IP_HEADER_SIZE + UDP_HEADER_SIZE] == MELDEVO600_OK) {
								flash_status = FLASH_PROGRAMMING;
								AddText("Flash erased\n");
							}
						}
					}
					break;
				case FLASH_PROGRAMMING:
					if (flash_oldstatus != flash_status) {
						flash_oldstatus = flash_status;
						flasf_timeout = -1;
						AddText("Programming Flash\n");
						// On entry the lines are counted again and the queue is cleared of replies
						// left from connect and erase, so the flasher sees only its own. The
						// worker then sends the lines while this state just polls.
						int lines = CountLinesInFile(HexFile);
						allLines = lines;
						Progressbar.Maximum = lines;
						respQueue.Clear();
						thrCancle = 0;
						///
						///	Now we will run child thread
						///	
						doFlash = new flasher(HexFile, lines, respQueue, this);
						flashThread = new Thread(doFlash.doFlash);
						flashThread.Start();
					}
					//
					//	Program done, go to next step
					// 
					if (Progressbar.Value == Progressbar.Maximum) {
						AddText("Flash programming finished\n");
						flash_status = FLASH_PROTECTING;
					}
					break;
				//
				// Protect Flash
				//
				case FLASH_PROTECTING:
					if (flash_oldstatus != flash_status) {
						flash_oldstatus = flash_status;
						flasf_timeout = -1;
						AddText("Protecting Flash\n");
					}
					// The lock command is sent once without waiting for a reply, and the state
					// returns to FLASH_UNKNOWN in the same tick.
					UdpClient udpClient1 = new UdpClient(1235);
					IPEndPoint IPEP1 = new IPEndPoint(MELDEVO600_address, 1234);
					byte[] bufInit1 = new byte[2];
					bufInit1[0] = LOCK_MELDEVO600;
					bufInit1[1] = 0x0;
					udpClient1.Send(bufInit1, bufInit1.Length, IPEP1);
					udpClient1.Close();
					flash_status = FLASH_UNKNOWN;
					AddText("MELDEVO600 sucesfooly updated\n");
					// This flag is set so any flasher loop still running exits after its current attempt.
					thrCancle = 1;
					//
					//	Closing communications
					//
					if (wpcap == null) {
						break;
					}
					if (wpcap.IsOpen) {
						wpcap.Close();
					}
					button8.Enabled = true;

					break;
			}
		}

		private void button11_Click(object sender, EventArgs e) {
			// Reports the last line the flasher counted as accepted.
			AddText("Process stopped at line:" + pregressLines.ToString() + "\n");
			// Cancel reaches the flasher only through thrCancle; the thread checks it after each
			// attempt.
			thrCancle = 1;
			// Returning to FLASH_UNKNOWN stops the resending done in the other states.
			flash_status = FLASH_UNKNOWN;
			if (wpcap == null) {
				return;
			}
			if (wpcap.IsOpen) {
				wpcap.Close();
			}
			button8.Enabled = true;
		}

		private void textBox1_TextChanged(object sender, EventArgs e) {
			// Typing a path sets HexFile directly, so Start works without LoadFile.
			HexFile = textBox1.Text;
		}

	}
}
