using System.Collections.Generic;

namespace MELDEVO
{
    /// <summary>
    /// The measurements carried by one datagram of the data stream, oldest first.
    /// </summary>
    public class PacketData
    {
        public List<Measurement> _ListOfMeasurements = new List<Measurement>();
    }
}
