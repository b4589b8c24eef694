/*
 * Wraps an IScaleDeviceManager. Device search, reset and status calls pass straight through, and
 * each received weight is re-raised as ScaleDataRecivedRouted with the original sender and
 * arguments.
 */
using KREG.Services.Interfaces;
using Scales.DeviceManager;
using Scales.Dto;
using System;
using System.Collections.Generic;

namespace KREG.Services
{
    public class ScaleService : IScaleService
    {
        private readonly IScaleDeviceManager scaleDeviceManager;

        public event EventHandler<ScaleEventArgs> ScaleDataRecivedRouted;

        public ScaleService(IScaleDeviceManager scaleDeviceManager)
        {
            this.scaleDeviceManager = scaleDeviceManager;
            // Attached once at construction and not detached here. A weight that arrives while
            // nobody listens to the routed event is dropped.
            scaleDeviceManager.ScaleWeightReceived += (sender, e) => ScaleDataRecivedRouted?.Invoke(sender, e);
        }

        public void FindDevices()
        {
            scaleDeviceManager.FindDevices();
        }

        public ICollection<ComPort> GetScaleStatus()
        {
            return scaleDeviceManager.GetScalesStatus();
        }

        public void ResetDeviceManager()
        {
            scaleDeviceManager.ResetDeviceManager();
        }
    }
}
