/*
 * Event arguments that carry one ScaleData reading to ScaleWeightReceived subscribers.
 */
namespace Scales.Dto
{
    #region Using Directives

    using System;
    #endregion

    public class ScaleEventArgs : EventArgs
    {
        public ScaleEventArgs(ScaleData scaleData)
        {
            ScaleData = scaleData;
        }

        public ScaleData ScaleData { get; }
    }
}
