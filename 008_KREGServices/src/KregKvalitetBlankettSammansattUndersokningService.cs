/*
 * Handles quality forms for composite surveys: it creates a new form with the field lead as
 * performer, fetches a stored form by id, and tests whether a survey already has a form that
 * contains a given quality item.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Linq;

namespace KREG.Services
{
    public class KregKvalitetBlankettSammansattUndersokningService : IKregKvalitetBlankettSammansattUndersokningService
    {
        private readonly IRepository<KregKvalitetsblankettSammansattUndersokning> repo;

        public KregKvalitetBlankettSammansattUndersokningService(IRepository<KregKvalitetsblankettSammansattUndersokning> kregKvalitetsBlankettSammansattUndersokningRepo)
        {
            repo = kregKvalitetsBlankettSammansattUndersokningRepo;
        }

        public KregKvalitetsblankettSammansattUndersokning CreateKregKvalitetBlankettSammansattUndersokning(AdwPerson faltansvarig)
        {
            // Only AdwPersonUtforare is set, and the form is returned without being added to the
            // repository.
            return new KregKvalitetsblankettSammansattUndersokning()
            {
                AdwPersonUtforare = faltansvarig
            };
        }

        public KregKvalitetsblankettSammansattUndersokning Get(int sammansattUndersokningKvalitetsBlankettId)
        {
            return repo.Get(sammansattUndersokningKvalitetsBlankettId);
        }

        public bool KregKvalitetsItemExists(int sammansattUndersokningId, int kregKvalitetItemId)
        {
            // True when any form for the survey holds an item whose AdwKvalitetId equals the given
            // id; for example survey 7 with one form holding items 2 and 5 gives true for 5 and
            // false for 3, while forms of other surveys are ignored.
            return repo.GetAll().Any(r => r.SammansattUndersokningId == sammansattUndersokningId 
                                        && r.KregKvalitetItems.Any(k => k.AdwKvalitetId == kregKvalitetItemId));
        }
    }
}
