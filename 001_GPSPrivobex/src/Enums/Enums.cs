/*
 * Defines status, direction and GGA fix-quality values; their Display names give the text that
 * GetDisplayName puts into responses.
 */
using System.ComponentModel.DataAnnotations;

namespace GPSPrivobex.Enums
{
    public enum GpsResponseStatus
    {
        [Display(Name = "OK")]
        Ok,
        [Display(Name = "No GPS found on device")]
        NoGpsFound
    }

    public enum CompassDirection
    {
        NE,
        SE,
        NW,
        SW,
        Undefined
    }

    /// <summary>
    /// Member order matters because values are cast straight from the GGA fix field: 0 maps to
    /// Invalid, 1 to GPSfix and 8 to SimulationMode.
    /// </summary>
    public enum GpsFixQuality
    {
        [Display(Name = "Invalid")]
        Invalid,
        [Display(Name = "Good")]
        GPSfix,
        [Display(Name = "High")]
        DGPSfix,
        [Display(Name = "PPS fix")]
        PPSfix,
        [Display(Name = "Real Time Kinematic")]
        RealTimeKinematic,
        [Display(Name = "Float RTK")]
        FloatRTK,
        [Display(Name = "Estimated (dead reckoning)")]
        Estimated,
        [Display(Name = "Manual input mode")]
        ManualInputMode,
        [Display(Name = "Simulation mode")]
        SimulationMode
    }
}
