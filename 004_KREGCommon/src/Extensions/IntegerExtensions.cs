/*
 * Converts whole millimetres and centimetres; integer division truncates, so 19 mm becomes 1 cm.
 */
namespace KREG.Common.Extensions
{
    public static class IntegerExtensions
    {
        public static int MmToCm(this int value)
        {
            return value / 10;
        }

        public static int CmToMm(this int value)
        {
            return value * 10;
        }
    }
}
