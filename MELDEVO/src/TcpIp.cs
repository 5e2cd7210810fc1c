using System;
using System.Net.Sockets;
using MELDEVO.ThreadedQueue;

namespace MELDEVO
{
    /// <summary>
    /// The one TCP connection to the module (text protocol, port 23) and the queue thread that
    /// runs the messages on it one after another. When the queue has been empty for IdleFreq ms
    /// the thread raises EventThreadIdle, which FormMain uses for the status poll.
    /// </summary>
    public class TcpIp : ThreadQueue
    {
        public delegate void CommunicationLogEventHandler(bool send, string msg);
        public event CommunicationLogEventHandler CommunicationLogEvent;

        /// <summary>
        /// Milliseconds of an empty queue before the idle poll.
        /// </summary>
        private const int IdlePollMs = 500;

        private static TcpIp _inst;

        private TcpClient _client;
        private NetworkStream _stream;

        public static TcpIp Inst
        {
            get { return _inst; }
        }

        public static void ClassInit()
        {
            _inst = new TcpIp();
            _inst.IdleFreq = IdlePollMs;
        }

        /// <summary>
        /// Opens the connection and starts the queue thread; false if the module can't be reached.
        /// </summary>
        public static bool Connect(string ip, int port)
        {
            Disconnect();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ip, port);
            }
            catch (Exception)
            {
                client.Close();
                return false;
            }
            _inst._client = client;
            _inst._stream = client.GetStream();
            _inst.StartThread("TcpIp");
            return true;
        }

        /// <summary>
        /// Ends the queue thread and closes the connection.
        /// </summary>
        public static void Disconnect()
        {
            _inst.EndThread();
            if (_inst._client != null)
            {
                _inst._client.Close();
                _inst._client = null;
                _inst._stream = null;
            }
        }

        /// <summary>
        /// Queues a message for the module (or a local marker such as MsgEndQuery); a message
        /// gets the connection's stream to talk on.
        /// </summary>
        public static void EnqueueMessage(ThreadObject msg)
        {
            TcpIpMessage tcpMsg = msg as TcpIpMessage;
            if (tcpMsg != null)
            {
                tcpMsg.NetworkStream = _inst._stream;
            }
            _inst.EnqueueThreadObject(msg);
        }

        /// <summary>
        /// Hands a sent request or a received reply to the communication log.
        /// </summary>
        public void CommunicationMessage(bool send, string msg)
        {
            if (CommunicationLogEvent != null)
            {
                CommunicationLogEvent(send, msg);
            }
        }
    }
}
