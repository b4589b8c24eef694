/*
 * Pairs one KregIndividProv with a list of others; the list stays null until assigned.
 */
using System.Collections.Generic;

namespace KREG.Models.DTO
{
    public class DtoIndividProv
    {
        public KregIndividProv KregIndividprov { get; set; }
        public List<KregIndividProv> KregIndividprovAdditiva { get; set; }

    }
}
