namespace KREG.Common.Extensions
{
    public static class DecimalExtensions
    {
        /// <summary>
        /// A null input stays null.
        /// </summary>
        public static decimal? Normalize(this decimal? value)
        {
            if (!value.HasValue) return null;
            return value.Value.Normalize();
        }

        public static decimal Normalize(this decimal value)
        {
            // The round trip through double drops trailing zeros, e.g. 2.50m becomes 2.5m. Values
            // needing more than about 15 significant digits are rounded along the way.
            return (decimal)(double)value;
        }

        /// <summary>
        /// Konvertera gram till kilo (grundenheten för vikt inom KREG)
        /// Observera att måttet passas in utan dimension. Måttet för vikt behöver med andra ord inte specificeras i Kilo eller Gram.
        /// </summary>
        /// <param name="value">Gram</param>
        /// <returns>Kilo</returns>
        public static decimal GramToKg(this decimal? value)
        {
            // A null input yields 0, not null. Example: 1500 gives 1.5, and null gives 0.
            return value.GetValueOrDefault() / 1000;
        }

        /// <summary>
        /// Konvertera kilo till gram (grundenheten för vikt inom KREG är kilo)
        /// Observera att måttet passas in utan dimension. Måttet för vikt behöver med andra ord inte specificeras i Kilo eller Gram.
        /// </summary>
        /// <param name="value">Kilo</param>
        /// <returns>Gram</returns>
        public static decimal KgToGram(this decimal? value)
        {
            return value.GetValueOrDefault() * 1000;
        }

        /// <summary>
        /// Konvertera millimeter till centimeter (grundenheten för mått inom KREG är mm)
        /// Observera att måttet passas in utan dimension. Måttet för längd behöver med andra ord inte specificeras i mm eller cm.
        /// </summary>
        /// <param name="value">Millimeter</param>
        /// <returns>Centimeter</returns>
        public static decimal MmToCm(this decimal? value)
        {
            // A null input yields 0. Example: 127 mm gives 12.7 cm.
            return value.GetValueOrDefault() / 10;
        }

        /// <summary>
        /// Konvertera centimeter till millimeter (grundenheten för mått inom KREG är mm)
        /// Observera att måttet passas in utan dimension. Måttet för längd behöver med andra ord inte specificeras i mm eller cm.
        /// </summary>
        /// <param name="value">Centimeter</param>
        /// <returns>Millimeter</returns>
        public static decimal CmToMm(this decimal? value)
        {
            return value.GetValueOrDefault() * 10;
        }

        /// <summary>
        /// Konvertera millimeter till centimeter (grundenheten för mått inom KREG är mm)
        /// Observera att måttet passas in utan dimension. Måttet för längd behöver med andra ord inte specificeras i mm eller cm.
        /// </summary>
        /// <param name="value">Millimeter</param>
        /// <returns>Centimeter</returns>
        public static decimal MmToCm(this decimal value)
        {
            return value / 10;
        }

        /// <summary>
        /// Konvertera centimeter till millimeter (grundenheten för mått inom KREG är mm)
        /// Observera att måttet passas in utan dimension. Måttet för längd behöver med andra ord inte specificeras i mm eller cm.
        /// </summary>
        /// <param name="value">Centimeter</param>
        /// <returns>Millimeter</returns>
        public static decimal CmToMm(this decimal value)
        {
            return value * 10;
        }

        /// <summary>
        /// Decimal division keeps the fraction, e.g. 2500 g gives 2.5 kg and 1 g gives 0.001 kg.
        /// </summary>
        public static decimal GramToKilo(this decimal value)
        {
            return value / 1000;
        }

        public static decimal KiloToGram(this decimal value)
        {
            return value * 1000;
        }

        /// <summary>
        /// Cuts digits toward zero without rounding. Example: 2.789 with 2 places gives 2.78, and
        /// -2.789 gives -2.78.
        /// </summary>
        public static decimal TruncateDecimal(this decimal value, int decimalPlaces)
        {
            var unroundedIntegerPart = System.Math.Truncate(value);
            var unroundedDecimalPart = value - unroundedIntegerPart;
            // The power is computed as a double. A decimalPlaces above 28 exceeds the decimal
            // range, so the cast throws OverflowException.
            var divider = (decimal)System.Math.Pow(10, decimalPlaces);
            var roundedDecimalPart = System.Math.Truncate(unroundedDecimalPart * divider) / divider;
            return unroundedIntegerPart + roundedDecimalPart;
        }
    }
}
