/*
 * Holds one discovered serial link: the port name used to open it, its direction, and a display
 * name built from the Bluetooth device.
 */
using MeasurementBoards.Enums;

namespace MeasurementBoards
{
    public class ComPort
    {
        public string ComPortPort { get; set; }
        public Direction ComPortDirection { get; set; }
        public string ComPortName { get; set; }

        public ComPort(string comPortPort, Direction comPortDirection, string comPortName)
        {
            ComPortPort = comPortPort;
            ComPortDirection = comPortDirection;
            ComPortName = comPortName;
        }
    }
}
