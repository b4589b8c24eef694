/*
 * Wraps an IDeviceManager for the measurement boards. Device search, reset and port status calls
 * pass straight through. The three board click events are re-raised under this service's own event
 * names, with the original sender and arguments.
 */
using KREG.Services.Interfaces;
using MeasurementBoards;
using System;
using System.Collections.Generic;

namespace KREG.Services
{
    public class MeasurementBoardsService : IMeasurementBoardsService
    {
        private readonly IDeviceManager deviceManager;

        public event EventHandler<AquaMeasBoardEventArgs> AquaMeasBoardLengthClickRouted;
        public event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthHalfCmClickRouted;
        public event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthMmClickRouted;

        public MeasurementBoardsService(IDeviceManager deviceManager)
        {
            this.deviceManager = deviceManager;
            // The handlers are attached once, when the service is built, and are not detached in
            // this class. If a routed event has no subscriber, the ?. drops the click.
            deviceManager.AquaMeasBoardLengthClick += (sender, e) => AquaMeasBoardLengthClickRouted?.Invoke(sender, e);
            deviceManager.BigFinMeasBoardLengthHalfCmClick += (sender, e) => BigFinMeasBoardLengthHalfCmClickRouted?.Invoke(sender, e);
            deviceManager.BigFinMeasBoardLengthMmClick += (sender, e) => BigFinMeasBoardLengthMmClickRouted?.Invoke(sender, e);
        }

        public void ResetDeviceManager()
        {
            deviceManager.ResetDeviceManager();
        }

        public void FindDevices()
        {
            deviceManager.FindDevices();
        }

        public ICollection<ComPort> GetMeasurementBoardsStatus()
        {
            return deviceManager.GetMeasurementBoardsStatus();
        }
    }
}
