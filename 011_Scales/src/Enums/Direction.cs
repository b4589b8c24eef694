/*
 * Side of a Bluetooth serial port pair; Undefined is the default.
 */
namespace Scales.Enums
{
    public enum Direction
    {
        Undefined = 0,
        Incoming,
        Outgoing,
    }
}
