/*
 * One row per length class range: Mal beside the Provtagna and Undanlagda counts, with Kon, Prov
 * and Metodik as text.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.Models.DTO
{
    [NotMapped] // Utelämna dessa fält från databasen
    public class DtoMalbildsData
    {
        public decimal LangdklassMin { get; set; }
        /// <summary>
        /// Nullable, so a row can leave the upper end unset while LangdklassMin always has a value.
        /// </summary>
        public decimal? LangdklassMax { get; set; }
        public int Mal { get; set; } 

        public int Provtagna { get; set; } 

        public int Undanlagda { get; set; }
        public string Kon { get; set; }
        
        public string Prov { get; set; }
        /// <summary>
        /// Möter kravet på Mal
        /// </summary>
        public bool Uppfylld { get; set; }
        public bool Konsfordelad { get; set; }
        public string Metodik { get; set; }
    }
}
