/*
 * Declares how measurement boards are found on COM ports, how their status is reported and how the
 * device manager is reset, and re-raises Aqua length clicks and BigFin half-cm and mm clicks as
 * routed events.
 */
using MeasurementBoards;
using System;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IMeasurementBoardsService
    {                
        event EventHandler<AquaMeasBoardEventArgs> AquaMeasBoardLengthClickRouted;
        event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthHalfCmClickRouted;
        event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthMmClickRouted;                             

        void ResetDeviceManager();
        void FindDevices();

        ICollection<ComPort> GetMeasurementBoardsStatus();
    }
}
