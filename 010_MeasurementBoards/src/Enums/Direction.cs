/*
 * Marks whether a serial link sends or receives; Undefined is the default value.
 */
namespace MeasurementBoards.Enums
{
    public enum Direction
    {
        Undefined,
        Incoming,
        Outgoing
    }
}
