/*
 * Declares an interface for a calibration force, a measurement range and a read-only new
 * sensitivity, plus two enums marking local or device direction.
 */
using MELDEVO.Dialogs;
using MELDEVO.Persistence;
using MELDEVO.Language;

namespace MELDEVO
{
    #region interfaces
    public interface IMeasuringChainInput
    {
        float PhysicalCalibrationForce { get; set; }

        float PhysicalMeasurementRange { get; set; }

        float NewSensitivity { get; }
    }

    public enum ConversionHint
    {
        StringIsLocal,
        StringIsDevice
    }

    public enum AdjustmentHint
    {
        ToLocal,
        ToDevice
    }
    #endregion
}
