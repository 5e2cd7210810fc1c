/*
 * Builds and parses the fixed 32-byte header at the front of a service message. The header is kept
 * as a byte list, and typed properties read and write it at fixed offsets in host byte order
 * through BitConverter. The internal constructor makes an outgoing request header from defaults
 * plus a service ID, both MACs and the payload length. CreateHeaderFromReceivedBytes wraps a
 * received datagram, runs ValidateResponse once in the constructor, and can then check the sender
 * MAC. UDPNode.SendReceive relies on it to stop waiting once the expected module has replied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MELDEVO.Network.UDP.ServiceMessages
{
    internal class ServiceMessageHeader : NicByteHandler, IServiceMessageHeader
    {
        /// <summary>
        /// Field offsets: 0–3 start marker, 4–5 type, 6–7 header length, 8–13 sender MAC, 14–19
        /// receiver MAC, 20–21 data length, 22–23 transaction type, 24–27 service ID, 28–31 result
        /// code. Together they fill the 32 bytes of DEFAULT_HEADER_LENGTH.
        /// </summary>
        private const int POSITION_START = 0;
        private const int POSITION_TYPE = 4;
        private const int POSITION_HEADER_LENGTH = 6;
        private const int POSITION_MAC_SENDER = 8;
        private const int POSITION_MAC_RECEIVER = 14;
        private const int POSITION_DATA_LENGTH = 20;
        private const int POSITION_TRANSACTION_TYPE = 22;
        private const int POSITION_SERVICE_ID = 24;
        private const int POSITION_RESULT_CODE = 28;

        /// <summary>
        /// DefaultHeader writes these values; ValidateResponse requires a received start marker,
        /// type and header length to equal the first three exactly.
        /// </summary>
        private const UInt32 DEFAULT_HEADER_START = 0x12345679;
        private const UInt16 DEFAULT_HEADER_TYPE = 0x0001;
        private const UInt16 DEFAULT_HEADER_LENGTH = 32;
        private const eTransactionType DEFAULT_TRANSACTION_TYPE = eTransactionType.Request;
        private const eServiceID DEFAULT_SERVICE_ID = eServiceID.Scan;
        private const int DEFAULT_RESULT_CODE = 0;
        private const UInt16 DEFAULT_DATA_LENGTH_EMPTY = 0;

        /// <summary>
        /// The Length of this array also sets the six-byte width that the MAC properties read and
        /// replace.
        /// </summary>
        private static readonly byte[] DEFAULT_MAC_SENDER = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static readonly byte[] DEFAULT_MAC_RECEIVER = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Never changed, so every request carries result code 0.
        /// </summary>
        private static int _IncreasingResultCode = 0;

        /// <summary>
        /// Holds the ValidateResponse result for received headers; a header built for sending keeps
        /// the default, errorSM_OK.
        /// </summary>
        private eErrorSM _eErrorSM;
        private List<byte> _HeaderBytes = new List<byte>(DEFAULT_HEADER_LENGTH);

        /// <summary>
        /// Each field property works the same way: the getter copies its slice and converts it, and
        /// the setter removes the old bytes and inserts new ones at the same offset. The list must
        /// already hold all 32 bytes, which is why DefaultHeader starts from a zero-filled array.
        /// The number of bytes inserted must equal the number removed, or every later offset
        /// shifts.
        /// </summary>
        private UInt32 HeaderStart
        {
            get { return BitConverter.ToUInt32(_HeaderBytes.GetRange(POSITION_START, 4).ToArray(), 0); }
            set
            {
                _HeaderBytes.RemoveRange(POSITION_START, 4);
                _HeaderBytes.InsertRange(POSITION_START, BitConverter.GetBytes(value));
            }
        }

        private UInt16 HeaderType
        {
            get { return BitConverter.ToUInt16(_HeaderBytes.GetRange(POSITION_TYPE, 2).ToArray(), 0); }
            set
            {
                _HeaderBytes.RemoveRange(POSITION_TYPE, 2);
                _HeaderBytes.InsertRange(POSITION_TYPE, BitConverter.GetBytes(value));
            }
        }

        public UInt16 HeaderLength
        {
            get { return BitConverter.ToUInt16(_HeaderBytes.GetRange(POSITION_HEADER_LENGTH, 2).ToArray(), 0); }
            private set
            {
                _HeaderBytes.RemoveRange(POSITION_HEADER_LENGTH, 2);
                _HeaderBytes.InsertRange(POSITION_HEADER_LENGTH, BitConverter.GetBytes(value));
            }
        }

        /// <summary>
        /// The setter inserts whatever array it is given, so the value must be six bytes long; a
        /// MAC of any other length moves the receiver MAC and every field after it.
        /// </summary>
        public byte[] MacSender
        {
            get { return _HeaderBytes.GetRange(POSITION_MAC_SENDER, DEFAULT_MAC_SENDER.Length).ToArray(); }
            private set
            {
                _HeaderBytes.RemoveRange(POSITION_MAC_SENDER, DEFAULT_MAC_SENDER.Length);
                _HeaderBytes.InsertRange(POSITION_MAC_SENDER, value);
            }
        }

        public string MacSenderAsString => BytesToMACAddressString(MacSender);

        private byte[] MacReceiver
        {
            get { return _HeaderBytes.GetRange(POSITION_MAC_RECEIVER, DEFAULT_MAC_RECEIVER.Length).ToArray(); }
            set
            {
                _HeaderBytes.RemoveRange(POSITION_MAC_RECEIVER, DEFAULT_MAC_RECEIVER.Length);
                _HeaderBytes.InsertRange(POSITION_MAC_RECEIVER, value);
            }
        }

        private UInt16 DataLength
        {
            get { return BitConverter.ToUInt16(_HeaderBytes.GetRange(POSITION_DATA_LENGTH, 2).ToArray(), 0); }
            set
            {
                _HeaderBytes.RemoveRange(POSITION_DATA_LENGTH, 2);
                _HeaderBytes.InsertRange(POSITION_DATA_LENGTH, BitConverter.GetBytes(value));
            }
        }

        /// <summary>
        /// The getter casts without checking that the value is defined; ValidateResponse checks the
        /// raw OriginalTransactionType before relying on this cast.
        /// </summary>
        private eTransactionType TransactionType
        {
            get { return (eTransactionType)OriginalTransactionType; }
            set
            {
                _HeaderBytes.RemoveRange(POSITION_TRANSACTION_TYPE, 2);
                _HeaderBytes.InsertRange(POSITION_TRANSACTION_TYPE, BitConverter.GetBytes((UInt16)value));
            }
        }

        private UInt16 OriginalTransactionType => BitConverter.ToUInt16(_HeaderBytes.GetRange(POSITION_TRANSACTION_TYPE, 2).ToArray(), 0);

        public eServiceID ServiceID
        {
            get { return (eServiceID)OriginalServiceID; }
            private set
            {
                _HeaderBytes.RemoveRange(POSITION_SERVICE_ID, 4);
                _HeaderBytes.InsertRange(POSITION_SERVICE_ID, BitConverter.GetBytes((UInt32)value));
            }
        }

        private UInt32 OriginalServiceID => BitConverter.ToUInt32(_HeaderBytes.GetRange(POSITION_SERVICE_ID, 4).ToArray(), 0);

        private Int32 ResultCode
        {
            get { return BitConverter.ToInt32(_HeaderBytes.GetRange(POSITION_RESULT_CODE, 4).ToArray(), 0); }
            set
            {
                _HeaderBytes.RemoveRange(POSITION_RESULT_CODE, 4);
                _HeaderBytes.InsertRange(POSITION_RESULT_CODE, BitConverter.GetBytes(value));
            }
        }

        /// <summary>
        /// Reflects only the validation done in the constructor; a wrong sender reported by
        /// CreateHeaderFromReceivedBytes leaves this true.
        /// </summary>
        public bool IsValid => _eErrorSM == eErrorSM.errorSM_OK;
        private eErrorSM ErrorSM => _eErrorSM;

        /// <summary>
        /// The header records only the payload length, not the payload itself.
        /// </summary>
        internal ServiceMessageHeader(eServiceID serviceID, byte[] macSender, byte[] macReceiver, byte[] data = null)
        {
            DefaultHeader();

            ServiceID = serviceID;

            MacSender = macSender;
            MacReceiver = macReceiver;

            // In the default unchecked context the cast keeps the low 16 bits, so a payload of
            // 65,536 bytes would be recorded as length 0.
            if (data == null)
                DataLength = DEFAULT_DATA_LENGTH_EMPTY;
            else
                DataLength = (UInt16)data.Length;

            ResultCode = _IncreasingResultCode;
        }

        /// <summary>
        /// Keeps every received byte, including any payload after the first 32, so GetArray on a
        /// parsed header returns the whole datagram.
        /// </summary>
        private ServiceMessageHeader(byte[] bytes)
        {
            _HeaderBytes = new List<byte>(bytes);

            _eErrorSM = ValidateResponse();
        }

        /// <summary>
        /// Returns null only for input shorter than 32 bytes, with the same error code as a wrong
        /// start marker. Otherwise it returns the header even when errorSM reports a failure, so
        /// callers must check errorSM and not test for null.
        /// </summary>
        public static IServiceMessageHeader CreateHeaderFromReceivedBytes(byte[] bytes, byte[] expectedSender, out eErrorSM errorSM)
        {
            if (bytes.Length < DEFAULT_HEADER_LENGTH)
            {
                errorSM = eErrorSM.errorSM_Not_MELDEVO;
                return null;
            }

            ServiceMessageHeader l_return = new ServiceMessageHeader(bytes);
            errorSM = l_return.ErrorSM;

            // The sender check runs only when the header is otherwise valid and expectedSender is
            // given; a null expectedSender accepts any sender.
            if (errorSM == eErrorSM.errorSM_OK)
                if (expectedSender != null)
                    if (!ByteArraysAreEqual(l_return.MacSender, expectedSender))
                        errorSM = eErrorSM.errorSM_Wrong_Sender;

            return l_return;
        }

        public byte[] GetArray()
        {
            return _HeaderBytes.ToArray();
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns the first failure. A received request
        /// (transaction type 1) therefore gives errorSM_Wrong_Transaction_Type, even when every
        /// other field matches.
        /// </summary>
        private eErrorSM ValidateResponse()
        {
            if (HeaderStart != DEFAULT_HEADER_START)
                return eErrorSM.errorSM_Not_MELDEVO;

            if (HeaderType != DEFAULT_HEADER_TYPE)
                return eErrorSM.errorSM_Unknown_Header_Type;

            if (HeaderLength != DEFAULT_HEADER_LENGTH)
                return eErrorSM.errorSM_Wrong_Header_Length;

            if (ResultCode < 0)
                return eErrorSM.errorSM_ResultCode_Error;

            // The raw value is cast to int because Enum.IsDefined requires a value of the enum's
            // underlying type.
            if (!Enum.IsDefined(typeof(eTransactionType), (int)OriginalTransactionType))
                return eErrorSM.errorSM_Unknown_Transaction_Type;

            if (TransactionType != eTransactionType.Response)
                return eErrorSM.errorSM_Wrong_Transaction_Type;

            if (!Enum.IsDefined(typeof(eServiceID), (int)OriginalServiceID))
                return eErrorSM.errorSM_Unknown_ServiceID;

            return eErrorSM.errorSM_OK;
        }

        /// <summary>
        /// The result is a scan request with zero MACs, no payload and result code 0, which the
        /// constructor then partly overwrites.
        /// </summary>
        private void DefaultHeader()
        {
            _HeaderBytes = new List<byte>(new byte[DEFAULT_HEADER_LENGTH]);

            HeaderStart = DEFAULT_HEADER_START;
            HeaderType = DEFAULT_HEADER_TYPE;
            HeaderLength = DEFAULT_HEADER_LENGTH;
            MacSender = DEFAULT_MAC_SENDER;
            MacReceiver = DEFAULT_MAC_RECEIVER;
            DataLength = DEFAULT_DATA_LENGTH_EMPTY;
            TransactionType = DEFAULT_TRANSACTION_TYPE;
            ServiceID = DEFAULT_SERVICE_ID;
            ResultCode = DEFAULT_RESULT_CODE;
        }
    }
}
