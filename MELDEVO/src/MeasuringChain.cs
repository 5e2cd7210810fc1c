using System.Globalization;


namespace MELDEVO
{
    /// <summary>
    /// Holds the calibration inputs and derives the new sensitivity and gain strings for the
    /// measuring chain.
    /// </summary>
    internal class MeasuringChain : IMeasuringChainInput
    {
        #region Variables

        #region IMeasuringChainInput Members

        /// <summary>
        /// The new force value the user entered.
        /// </summary>
        public float PhysicalCalibrationForce { get; set; }

        public float PhysicalMeasurementRange { get; set; }


        /// <summary>
        /// calculates new transducer sensitivity from physical values according to
        /// gui input
        /// </summary>
        public float NewSensitivity
        {
            // A zero or negative force would make the division meaningless, so the sensitivity
            // falls back to 1. Example: charge 50 with force 10 gives 5.
            get { return (PhysicalCalibrationForce > 0) ? (Charge / PhysicalCalibrationForce) : 1; }
        }

        
        #endregion

        #region Measuring chain internal

        internal string OriginalUnit { get; set; }
        internal string OriginalSensitivity { get; set; }
        internal string OriginalActualGain { get; set; }
        internal string OriginalLowPassFilter { get; set; }
        internal float Charge { get; set; }


        internal string NewSensitivityString
        {
            get { return FloatToString(NewSensitivity); }
        }


        internal string GainActualString
        {
            // Actual gain is the range times the new sensitivity. Example: range 10 with
            // sensitivity 5 gives "50".
            get { return FloatToString(PhysicalMeasurementRange * NewSensitivity); }
        }

        #endregion

        #endregion

        #region Constructor

        internal MeasuringChain()
        {
            PhysicalCalibrationForce = 1;     // X
            PhysicalMeasurementRange = 10f;    // Q
        }

        #endregion

        #region public methods

        /// <summary>
        /// Calculates new gain from the calibration force.
        /// </summary>
        /// <param name="fSensitivity">new sensitivity</param>
        /// <returns>new gain as floating point string</returns>
        internal string NewGainStringFromSensitivity(float fSensitivity)
        {
            // The gain is six times the charge of the calibration force. Example: force 2 with
            // sensitivity 4 gives "48".
            float fGain = PhysicalCalibrationForce * fSensitivity * 6f;
            return FloatToString(fGain);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// en-US formatting gives a '.' decimal point whatever the user's locale is.
        /// </summary>
        CultureInfo _CultureInfo_enUS = new CultureInfo("en-US", true);

        private string FloatToString(float val)
        {
            return val.ToString(_CultureInfo_enUS);
        }
        #endregion
    }
}
