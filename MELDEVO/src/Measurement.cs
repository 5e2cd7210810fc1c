namespace MELDEVO
{
    /// <summary>
    /// One value of the module's data stream: the module's time stamp and the charge at that time.
    /// </summary>
    public class Measurement
    {
        public float TimeInSeconds;
        public float Charge;

        public Measurement(float p_timeInSeconds, float p_charge)
        {
            TimeInSeconds = p_timeInSeconds;
            Charge = p_charge;
        }
    }
}
