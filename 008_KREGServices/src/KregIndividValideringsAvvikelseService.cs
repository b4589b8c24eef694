/*
 * Manages validation deviation records for individuals: one method deletes all stored deviations
 * for a given individual, and another builds a new deviation from a sample type, an optional
 * parameter subtype, a rule and a message.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregIndividValideringsAvvikelseService : IKregIndividValideringsAvvikelseService
    {
        private readonly IRepository<KregIndividValideringsAvvikelser> repo;

        public KregIndividValideringsAvvikelseService(IRepository<KregIndividValideringsAvvikelser> kregIndividprovValideringsfelRepo)
        {
            repo = kregIndividprovValideringsfelRepo;
        }

        public void RemoveAllValideringsAvvikelserForIndivid(KregIndivid kregIndivid)
        {
            // Selects the deviations whose IndividId equals the individual's Id; the individual
            // must not be null, since its Id is read.
            IEnumerable<KregIndividValideringsAvvikelser> kregValideringsAvvikelser = repo.GetAll().Where(i => i.IndividId == kregIndivid.Id);
            repo.RemoveRange(kregValideringsAvvikelser);
        }

        public KregIndividValideringsAvvikelser CreateValideringsAvvikelse(AdwIndProvtyp adwIndProvtyp, int? parameterSubTyp, string rule, string message)
        {
            // The object is neither added to the repository nor given an IndividId here; linking
            // it to an individual and saving it are left to the caller.
            return new KregIndividValideringsAvvikelser()
            {
                Avvikelse = message,
                Rule = rule,
                AdwIndProvtyp = adwIndProvtyp,
                ParameterSubTypId = parameterSubTyp
            };
        }
    }
}
