/*
 * Receives UDP packets on a background thread and hands them to MessageReceived subscribers from a
 * second thread, through a synchronized queue. PortIsAvailable must run first, because it creates
 * the UdpClient bound to the local address and port that Start then connects to the remote
 * endpoint. While the queue is overfull, the receiver drops packets until the feeder has drained
 * it. Stop clears Running and closes the socket, which ends both loops.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace MELDEVO.ThreadedQueue
{
    public class MessageQueue
    {
        #region Variables

        private Queue _receivedMessages;
        private bool _running = false;
        /// <summary>
        /// The receiver sets this once the queue holds more than 25 packets, and the feeder clears
        /// it after emptying the queue. While it is set, valid packets are dropped.
        /// </summary>
        private bool _discardPackages = false;
        private UdpClient _udpClient = null;

        #endregion

        #region Properties

        private Queue ReceivedMessages { get { return _receivedMessages; } set { _receivedMessages = value; } }
        private bool Running { get { return _running; } set { _running = value; } }

        #endregion

        #region Constructors

        public MessageQueue()
        {
        }

        #endregion

        #region Delegates and events

        public delegate void MessageReceivedEventHandler(PacketData p_packetData, Int32 p_countInQueue);
        public event MessageReceivedEventHandler MessageReceived;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns false when binding throws, for example when the port is already in use. On
        /// success the bound client is kept for Start.
        /// </summary>
        public Boolean PortIsAvailable(byte[] p_IPAddressLocal, Int32 p_portLocal)
        {
            try
            {
                _udpClient = new UdpClient(new IPEndPoint(new IPAddress(p_IPAddressLocal), p_portLocal));
            }
            catch (SocketException e)
            {
                SocketError errorCode = e.SocketErrorCode;
                return false;
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public void Start(byte[] p_IPAddressConnected, Int32 p_PortConnected)
        {
            // Connecting limits Receive to datagrams from this remote endpoint.
            _udpClient.Connect(new IPEndPoint(new IPAddress(p_IPAddressConnected), p_PortConnected));
            Thread doStartSampling = new Thread(new ThreadStart(StartSampling));
            doStartSampling.IsBackground = true;
            doStartSampling.Start();
        }

        public void Stop()
        {
            Running = false;
            if (_udpClient != null) { _udpClient.Close(); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Abruf und Einspeisung der Packete über die entsprechenden Threads.
        /// </summary>
        private void StartSampling()
        {
            // The queue is created before the feeder thread starts, so the feeder finds it
            // assigned.
            ReceivedMessages = Queue.Synchronized(new Queue());
            Running = true;
            Thread doSending = new Thread(new ThreadStart(StartFeeding));
            doSending.IsBackground = true;
            doSending.Start();
            IPEndPoint remote = null;
            while (Running)
            {
                try
                {
                    // Blocks until a datagram arrives. After Stop closes the client this throws,
                    // the exception is caught, and the loop ends because Running is false.
                    Byte[] receivedBytes = _udpClient.Receive(ref remote);
                    Packet sample = new Packet(receivedBytes);
                    if (sample.IsValid)
                    {
                        if (_discardPackages) { continue; }
                        // Example: with 26 packets queued, the next valid packet is dropped and
                        // discarding begins, so the queue does not grow further.
                        if (ReceivedMessages.Count > 25)
                        {
                            _discardPackages = true;
                        }
                        else { ReceivedMessages.Enqueue(sample); }
                    }
                }
                catch (SocketException) { }
                catch (Exception ex) { Console.WriteLine("Exception: " + ex); }
            }
            Console.WriteLine("MessageQueue stopped!");
            ReceivedMessages.Clear();
        }

        /// <summary>
        /// einspeisung QuerySample
        /// </summary>
        private void StartFeeding()
        {
            while (Running)
            {
                // The count handed to subscribers is taken before the dequeue, so it includes the
                // packet being delivered.
                int count = ReceivedMessages.Count;

                if (count > 0)
                { MessageReceived((PacketData)ReceivedMessages.Dequeue(), count); }

                // abarbeitung uebertragung
                while (ReceivedMessages.Count > 0)
                {
                    count = ReceivedMessages.Count;

                    if (count > 0)
                    { MessageReceived((PacketData)ReceivedMessages.Dequeue(), count); }
                }
                // Reached after the inner loop finds the queue empty, so the receiver accepts
                // packets again only after a full drain.
                _discardPackages = false;
                // kleine pause 
                Thread.Sleep(5);
            }
            Console.WriteLine("QueueEngine stopped!");
            ReceivedMessages.Clear();
        }

        #endregion
    }
}
