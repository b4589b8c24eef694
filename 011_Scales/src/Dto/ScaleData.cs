/*
 * One parsed weight reading: its model, unit, numeric value and the raw text it came from.
 */
namespace Scales.Dto
{
    using Enums;

    public class ScaleData
    {
        public Units Unit { get; set; }

        public decimal Weight { get; set; }

        public ScaleNames ScaleName { get; set; }

        public string RawData { get; set; }
    }
}
