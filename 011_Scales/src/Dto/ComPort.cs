/*
 * Describes one discovered Bluetooth serial port: the port name handed to SerialPort (such as
 * "COM5"), whether it is the outgoing or incoming side, and a display name used to recognise the
 * scale model.
 */
namespace Scales.Dto
{
    #region Using Directives
    using System.Diagnostics.CodeAnalysis;
    using Enums;
    #endregion

    public class ComPort
    {
        public ComPort(string comPortPort, Direction comPortDirection, string comPortName)
        {
            ComPortPort = comPortPort;
            ComPortDirection = comPortDirection;
            ComPortName = comPortName;
        }

        public string ComPortPort { get; set; }

        public Direction ComPortDirection { get; set; }

        [SuppressMessage( "Style", "Wording",Justification = "Reviewed. Suppression is OK here.")]
        public string ComPortName { get; set; }
    }
}
