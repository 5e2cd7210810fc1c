using System;

namespace MELDEVO
{
    /// <summary>
    /// One UDP datagram of the module's data stream (data_stream_enabled 1, sent to data_stream_target
    /// from port data_stream_target + 1). Layout, all numbers big-endian (network byte order):
    ///   bytes 0..1        UInt16  N, the number of measurements in this datagram (at least 1)
    ///   then N times 8 bytes, consecutive measurements, oldest first:
    ///     bytes 0..3      Single  time in seconds since the stream was enabled
    ///     bytes 4..7      Single  charge in the module's unit
    /// A datagram is valid when its length is exactly 2 + 8 * N.
    /// </summary>
    public class Packet : PacketData
    {
        private const int _headerLength = 2;
        private const int _measurementLength = 8;

        private bool _isValid;

        public bool IsValid { get { return _isValid; } }

        public Packet(byte[] p_udpDatagram)
        {
            if (p_udpDatagram.Length < _headerLength) return;
            int count = (p_udpDatagram[0] << 8) | p_udpDatagram[1];
            if (count == 0 || p_udpDatagram.Length != _headerLength + count * _measurementLength) return;

            for (int i = 0; i < count; i++)
            {
                int offset = _headerLength + i * _measurementLength;
                _ListOfMeasurements.Add(new Measurement(ReadSingle(p_udpDatagram, offset), ReadSingle(p_udpDatagram, offset + 4)));
            }
            _isValid = true;
        }

        private static float ReadSingle(byte[] p_bytes, int p_offset)
        {
            byte[] value = new byte[4];
            Array.Copy(p_bytes, p_offset, value, 0, 4);
            if (BitConverter.IsLittleEndian) Array.Reverse(value);
            return BitConverter.ToSingle(value, 0);
        }
    }
}
