/*
 * Declares scale discovery, COM port status, device manager reset and a routed event for received
 * scale data.
 */
using Scales.Dto;
using System;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IScaleService
    {                
        event EventHandler<ScaleEventArgs> ScaleDataRecivedRouted;

        void FindDevices();

        ICollection<ComPort> GetScaleStatus();

        void ResetDeviceManager();
    }
}
