/*
 * Pairs a DateTime with an AdwPerson held as Faltansvarig.
 */
using System;

namespace KREG.Models.DTO
{
    public class DtoEditResaOverlayResult
    {
        public DateTime DateTime { get; set; }
        public AdwPerson Faltansvarig { get; set; }
    }
}
