using System.Collections.Generic;

namespace KREG.Models.DTO
{
    /// <summary>
    /// Groups the individual samples of one sample type, with a flag for whether the app validates
    /// that type.
    /// </summary>
    public class DtoProvtypForIndividProver
    {
        public AdwIndProvtyp AdwProvTyp { get; set; }

        public List<KregIndividProv> IndividproverForProvtyp { get; set; }

        // Indikerar om detta adw-värde ska valideras i app eller ej.
        public bool Valideras { get; set; }
    }
}
