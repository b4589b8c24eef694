/*
 * Pairs an IndividProvTyp with a decimal Value that may be null.
 */
using KREG.Common.Enums;

namespace KREG.Models.DTO
{
    public class DtoIndividProvTypWithValue
    {
        public IndividProvTyp IndividProvTyp { get; set; }

        public decimal? Value { get; set; }
    }
}
