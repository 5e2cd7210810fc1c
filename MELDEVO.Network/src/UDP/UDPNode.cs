/*
 * Sends service messages as UDP broadcasts to port 1200 from a socket bound to the caller's local
 * IP address on the same port, and collects the replies. One background worker thread at a time
 * reads a datagram, stores it in m_BytesReceived and signals m_ReceiveEvent, while Receive waits
 * on that event for a limited time. SendReceive gathers every datagram within a time window and
 * can stop early on a valid reply from an expected sender; SendReceiveOne takes only the first
 * datagram. CloseClient closes the socket that all of these share.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;


using MELDEVO.Network.UDP.ServiceMessages;

namespace MELDEVO.Network.UDP
{
    internal class UDPNode
    {
        /// <summary>
        /// Used both as the local port to bind and as the broadcast destination port.
        /// </summary>
        private const Int32 MELDEVO_PORT = 1200;

        private IPEndPoint m_IPEndPointBroadcast;
        private IPEndPoint m_IPEndPointAny;
        private UdpClient m_UdpClient;
        private AutoResetEvent m_ReceiveEvent;
        private Byte[] m_BytesReceived;
        private Thread m_ReceiveThread;

        /// <summary>
        /// Traffic goes through the given local address; if that address and port are already
        /// bound, the UdpClient constructor throws.
        /// </summary>
        internal UDPNode(Byte[] p_senderIPAddress)
        {
            m_UdpClient = new UdpClient(new IPEndPoint(new IPAddress(p_senderIPAddress), MELDEVO_PORT));

            m_IPEndPointBroadcast = new IPEndPoint(IPAddress.Broadcast, MELDEVO_PORT);
            m_IPEndPointAny = new IPEndPoint(IPAddress.Any, MELDEVO_PORT);

            // Auto-reset, so each successful wait uses up exactly one signal from the worker.
            m_ReceiveEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Returns false only when the broadcast fails; a send that works returns true even with no
        /// reply, so callers must inspect p_response. Without expectedSender it always waits the
        /// whole timeout and collects every datagram. With expectedSender it returns as soon as a
        /// valid response header from that MAC arrives.
        /// </summary>
        internal bool SendReceive(Byte[] p_message, out List<Byte[]> p_response, Int32 p_timeoutMilliseconds, byte[] expectedSender = null)
        {
            p_response = new List<Byte[]>();

            if (Send(p_message))
            {
                Byte[] answer = null;

                DateTime timeoutDate = DateTime.Now + new TimeSpan(0, 0, 0, 0, p_timeoutMilliseconds);
                int timeMilliSeconds = p_timeoutMilliseconds;

                do
                {
                    // Each wait uses the time left, so the loop ends at the deadline.
                    if (Receive(out answer, timeMilliSeconds))
                    {
                        p_response.Add(answer);

                        // Every datagram stays in p_response, including those that fail this
                        // check.
                        if (expectedSender != null)
                        {
                            eErrorSM errorSM;

                            ServiceMessageHeader.CreateHeaderFromReceivedBytes(answer, expectedSender, out errorSM);
                            if (errorSM == eErrorSM.errorSM_OK)
                                return true;
                        }
                    }

                    // A tick is 100 ns, so dividing by 10,000 gives milliseconds; for example, a
                    // 1000 ms timeout with a reply at 300 ms leaves about 700 ms for the next
                    // wait.
                    timeMilliSeconds = (int)((timeoutDate - DateTime.Now).Ticks / 10000);
                }
                while (timeMilliSeconds > 0);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Waits for a single datagram of any content; returns false if the send fails or nothing
        /// arrives within p_timeout.
        /// </summary>
        internal bool SendReceiveOne(Byte[] p_message, out List<Byte[]> p_response, Int32 p_timeout)
        {
            p_response = null;
            p_response = new List<Byte[]>();

            if (!Send(p_message))
                return false;

            Byte[] answer = null;

            if (Receive(out answer, p_timeout))
            {
                p_response.Add(answer);
                Thread.Sleep(1);
                return true;
            }

            return false;
        }

        internal void CloseClient()
        {
            m_UdpClient.Close();
        }

        /// <summary>
        /// Every message goes to the broadcast address; the receiver is named only by the MAC in
        /// the header. Any exception during sending returns false.
        /// </summary>
        private bool Send(Byte[] p_message)
        {
            try
            {
                m_UdpClient.Send(p_message, p_message.Length, m_IPEndPointBroadcast);
            }
            catch (Exception exception)
            {
                String message = exception.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Receives on a worker thread so the wait can be bounded. A worker still waiting after a
        /// timeout is kept for the next call, so no second one reads the socket.
        /// </summary>
        private bool Receive(out Byte[] p_response, int p_timeToWait)
        {
            if (m_ReceiveThread == null)
            {
                m_ReceiveThread = new Thread(PerformMessageReceive);
                m_ReceiveThread.IsBackground = true;
                m_ReceiveThread.Start();
            }

            Boolean result = m_ReceiveEvent.WaitOne(p_timeToWait, false);

            if (result)
                p_response = m_BytesReceived;
            else
                p_response = null;

            // Cleared only after a signal, so the next call starts a new worker; after a timeout
            // the same worker stays pending, and a datagram arriving late goes to the next Receive
            // call.
            if (result)
                m_ReceiveThread = null;

            // If the worker failed, it still signals but leaves no data, so this returns false
            // while the worker slot has already been cleared.
            return p_response != null;
        }

        /// <summary>
        /// Sets the event even after an error, so a failed receive wakes the waiter early with no
        /// data.
        /// </summary>
        private void PerformMessageReceive()
        {
            try
            {
                // Blocks until a datagram arrives; m_IPEndPointAny is overwritten with the
                // sender's endpoint.
                m_BytesReceived = m_UdpClient.Receive(ref m_IPEndPointAny);
            }
            catch (Exception exception)
            {
                // Rethrows an abort, so the thread ends.
                if (exception is System.Threading.ThreadAbortException)
                    throw exception;

                if (exception is System.Net.Sockets.SocketException)
                {
                    int errorCode = (exception as System.Net.Sockets.SocketException).ErrorCode;
                    String message = exception.Message;
                }

                System.Diagnostics.Trace.Write("Exception in PerformMessageReceive :" + exception.Message + "\r\n");
                m_BytesReceived = null;
            }

            m_ReceiveEvent.Set();
        }
    }
}
