/*
 * Carries one decimal length value to handlers of the Big Fin measuring board events.
 */
using System;

namespace MeasurementBoards
{
    public class BigFinMeasBoardEventArgs : EventArgs
    {
        public decimal LengthAsDecimal { get; }

        public BigFinMeasBoardEventArgs(decimal lengthAsDecimal)
        {
            LengthAsDecimal = lengthAsDecimal;
        }
    }
}
