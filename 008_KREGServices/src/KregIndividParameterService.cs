using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Answers per-fish sample checks and reads or writes parameter values. Some sample types are
    /// stored on the individ itself; the rest are rows in the parameter table.
    /// </summary>
    public class KregIndividParameterService : IKregIndividParameterService
    {
         
        private readonly IRepository<KregIndividParametrar> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="KregIndividParameterService"/> class.
        /// </summary>
        /// <param name="kregindividParameterRepo">The kregindivid parameter repo.</param>
        public KregIndividParameterService(IRepository<KregIndividParametrar> kregindividParameterRepo)
        {
            this.repo = kregindividParameterRepo;
        }

        /// <summary>
        /// Checks if prov typ value exists for individ.
        /// </summary>
        /// <param name="kregIndivid">The kreg individ.</param>
        /// <param name="individProvTyp">Provtyp for individen</param>
        /// <returns></returns>
        public bool CheckIfProvtypValueExistsForIndivid(KregIndivid kregIndivid, IndividProvTyp individProvTyp)
        {
            // These sample types are kept as fields or collections on the individ, so they are
            // checked there and not in the repository.
            switch (individProvTyp)
            {
                case IndividProvTyp.Könsmognad:
                    return kregIndivid.GonadStatusId != null;
                case IndividProvTyp.Aldersstruktur:
                    return kregIndivid.AldersstrukturKombination != null;
                case IndividProvTyp.Kön:
                    // A sex that is not given counts as missing, as a null does.
                    return kregIndivid.Kon != null && kregIndivid.Kon != Common.Enums.Kon.IkkeAngiven;
                case IndividProvTyp.MageInnehåll:
                    // A null collection and an empty collection both count as no value.
                    return kregIndivid.KregKommentarer != null && kregIndivid.KregKommentarer.Count > 0;
                case IndividProvTyp.Kärlsjukdomarprover:
                    return kregIndivid.KregIndividSjuka != null && kregIndivid.KregIndividSjuka.Count > 0;
                default:
                    // Any other sample type needs a row whose parameter type id equals the enum's
                    // integer value. This ties the enum numbering to the stored ids.
                    return repo.GetAll().Any(i => (i.IndividId == kregIndivid.Id) && (i.ParameterTypId == (int)individProvTyp));
            }
        }

        /// <summary>
        /// Gets the value for given parametertyp and individ.
        /// </summary>
        /// <param name="kregIndivid">The kreg individ.</param>
        /// <param name="individProvTyp">The individ prov typ.</param>
        /// <returns></returns>
        public decimal? GetValueForParametertypAndIndivid(KregIndivid kregIndivid, IndividProvTyp individProvTyp)
        {
            // Returns null when there is no row and also when the row holds a null value. The
            // caller cannot tell these two cases apart.
            return repo.GetAll().FirstOrDefault(i => (i.IndividId == kregIndivid.Id) && (i.ParameterTypId == (int)individProvTyp))?.ParameterTypVarde;
        }

        /// <summary>
        /// Creates the parameter for parametertyp and individ.
        /// </summary>
        /// <param name="kregIndivid">The kreg individ.</param>
        /// <param name="individProvTyp">The individ prov typ.</param>
        /// <param name="parameterVarde">The parameter varde.</param>
        /// <returns></returns>
        public KregIndividParametrar CreateParameterForParametertypAndIndivid(KregIndivid kregIndivid, IndividProvTyp individProvTyp, decimal? parameterVarde)
        {
            // The object is only built here and not added to the repository. The caller decides
            // whether to persist it.
            return new KregIndividParametrar
            {
                IndividId = kregIndivid.Id,
                ParameterTypId = (int)individProvTyp,
                ParameterTypVarde = parameterVarde
            };
        }

        /// <summary>
        /// Updates the value for parametertyp and individ.
        /// </summary>
        /// <param name="individParameterList">The individ parameter list.</param>
        /// <param name="individProvTyp">The individ prov typ.</param>
        /// <param name="newParameterVarde">The new parameter varde.</param>
        public void UpdateValueForParametertypAndIndivid(IEnumerable<KregIndividParametrar> individParameterList, IndividProvTyp individProvTyp, decimal? newParameterVarde)
        {
            // First throws when the list has no row of this type. Only the first matching row is
            // changed, so a duplicate keeps its old value.
            individParameterList.First(i => (i.ParameterTypId == (int)individProvTyp)).ParameterTypVarde = newParameterVarde;
        }
    }
}
