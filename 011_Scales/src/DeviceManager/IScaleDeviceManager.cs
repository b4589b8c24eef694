/*
 * Contract for finding scales, resetting opened ports, reporting the discovered ports and
 * publishing received weight readings as events.
 */
namespace Scales.DeviceManager
{
    #region Using Directives
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Dto;
    #endregion

    public interface IScaleDeviceManager
    {        
        void ResetDeviceManager();

        void FindDevices();

        event EventHandler<ScaleEventArgs> ScaleWeightReceived;

        ICollection<ComPort> GetScalesStatus();
    }
}
