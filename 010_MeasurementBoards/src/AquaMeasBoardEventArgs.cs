/*
 * Carries one decimal length value to handlers of the Aqua measuring board event.
 */
using System;

namespace MeasurementBoards
{
    public class AquaMeasBoardEventArgs : EventArgs
    {
        public decimal LengthAsDecimal { get; }

        public AquaMeasBoardEventArgs(decimal lengthAsDecimal)
        {
            LengthAsDecimal = lengthAsDecimal;
        }
    }
}
