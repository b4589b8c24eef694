/*
 * Groups one KregIndivid with a list of further KregIndivid.
 */
using System.Collections.Generic;

namespace KREG.Models.DTO
{
    public class DtoIndivid
    {
        /// <summary>
        /// AdditivaIndivier starts as an empty list, so callers can add without a null check, while
        /// Individ stays null until set.
        /// </summary>
        public DtoIndivid()
        {
            AdditivaIndivier = new List<KregIndivid>();
        }
        public KregIndivid Individ { get; set; }

        public List<KregIndivid> AdditivaIndivier { get; set; }
    }
}
