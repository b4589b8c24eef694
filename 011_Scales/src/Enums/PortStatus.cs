/*
 * Open or closed state of a port.
 */
namespace Scales.Enums
{
    public enum PortStatus
    {
        Open,
        Closed
    }
}
