/*
 * Two states a serial port can be in: open or closed.
 */
namespace MeasurementBoards.Enums
{
    public enum PortStatus
    {
        Open,
        Closed
    }
}
