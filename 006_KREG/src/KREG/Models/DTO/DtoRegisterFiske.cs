/*
 * Carries FiskeId and ResaId as public fields rather than properties, and [NotMapped] leaves it
 * out of the database model.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.Models.DTO
{
    [NotMapped]
    public class DtoRegisterFiske
    {
        public int FiskeId;
        public int ResaId;
    }
}
