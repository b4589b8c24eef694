/*
 * Contract for Bluetooth measuring-board handling: three length events, a reset, a device scan,
 * and access to the discovered ComPort entries.
 */
using System;
using System.Collections.Generic;

namespace MeasurementBoards
{
    public interface IDeviceManager
    {
        event EventHandler<AquaMeasBoardEventArgs> AquaMeasBoardLengthClick;
        event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthHalfCmClick;
        event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthMmClick;
        void ResetDeviceManager();
        void FindDevices();
        ICollection<ComPort> GetMeasurementBoardsStatus();
    }
}
