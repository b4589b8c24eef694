/*
 * Creates and queries individual records (KregIndivid) that belong to an individual sample. New
 * individuals start as Preliminär, and their default age-structure combination comes from the
 * owning sample. Sequence numbers are derived from the sample's existing individuals. A main
 * individual and its additive individuals are handled as one group through DtoIndivid, with the
 * main individual listed first. Weight lookup and the weight-completeness check pool parameters
 * across that group, where the main individual's value wins for a parameter type. Length class is
 * read from the main individual only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.BusinessRules.Rules;

namespace KREG.Services
{
    public class KregIndividService : IKregIndividService
    {
        private readonly IRepository<KregIndivid> repo;
        private readonly IKregIndividParameterService KregIndividParameterService;
        private readonly IAdwIndividProvTypService AdwIndividProvTypService;
        private readonly IAdwArtviktService AdwArtviktService;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly IAdwAldersstrukturService AdwAldersstrukturService;

        public KregIndividService(
            IRepository<KregIndivid> kregindividRepo,
            IKregIndividParameterService kregIndividParameterService,
            IAdwIndividProvTypService adwIndividProvTypService,
            IAdwArtviktService adwArtviktService,
            IKregIndividProvService kregIndividProvService,
            IAdwAldersstrukturService adwAldersstrukturService)
        {
            repo = kregindividRepo;
            KregIndividParameterService = kregIndividParameterService;
            AdwIndividProvTypService = adwIndividProvTypService;
            AdwArtviktService = adwArtviktService;
            KregIndividProvService = kregIndividProvService;
            AdwAldersstrukturService = adwAldersstrukturService;
        }

        public IEnumerable<KregIndivid> GetAllIndividerForIndividProv(int individProvid)
        {
            // Deferred query, so it is filtered again each time it is enumerated.
            return repo.GetAll().Where(i => i.IndividprovId == individProvid);
        }

        public KregIndivid CreateIndivid(Kon kon, KregBatch selectedBatch, Guid guid, bool additiv = false, int? individprovId = null)
        {
            AldersstrukturKombination? aldersstrukturKombination;

            // Only an additive individual that is given its own sample id takes its default age
            // structure from that sample. Every other case uses the batch's IndividprovId.
            if (additiv && individprovId.HasValue)
            {
                aldersstrukturKombination = GetDefaultAldersstukturValue(individprovId.Value);
            }
            else
            {
                aldersstrukturKombination = GetDefaultAldersstukturValue(selectedBatch.IndividprovId);
            }
            
            // The individual is only built here, not added to the repository. The default is
            // marked accepted exactly when the sample supplied one.
            return new KregIndivid
            {
                KregBatch = selectedBatch,
                Kon = kon,
                Status = ProvStatus.Preliminär,
                Additiv = additiv,
                Guid = guid,
                KregIndividParametrar = new List<KregIndividParametrar>(),
                AldersstrukturKombination = aldersstrukturKombination,
                DefaultAldersstrukturKombinationAccepted = aldersstrukturKombination.HasValue
            };
        }

        public KregIndivid GetLatestIndivdForIndividProv(int individProvId)
        {
            // The individual with the highest Id in the sample is taken as the latest, and it is
            // then loaded again through Get.
            var id = repo.GetAll().Where(p => p.IndividprovId == individProvId).Max(i => i.Id);
            return repo.Get(id);
        }

        public void RemoveIndivid(KregIndivid kregIndivid)
        {
            repo.Remove(kregIndivid);
        }

        public KregIndivid Get(int individId)
        {
            return repo.Get(individId);
        }

        public int GetNextLopNummer(int kregIndividProvId)
        {
            // The addition binds tighter than ??. Existing numbers 1, 2 and 5 give 6. A sample
            // with no numbered individuals gives null + 1 = null, so the result falls back to 1.
            return repo.GetAll().Where(r => r.IndividprovId == kregIndividProvId).Max(i => i.LopNummer) + 1 ?? 1;
        }

        public IEnumerable<KregIndivid> GetAllForFiskeValidatedWithAnomaly(int fiskeId)
        {
            // Keeps every status other than Validerat and Preliminär. It reads KregIndividProv, so
            // each individual must have its sample loaded.
            return repo.GetAll().Where(i => i.Status != ProvStatus.Validerat && i.Status != ProvStatus.Preliminär && i.KregIndividProv.FiskeId == fiskeId);
        }

        public IEnumerable<KregIndivid> GetAllForFiske(int fiskeId)
        {
            return repo.GetAll().Where(i => i.KregIndividProv.FiskeId == fiskeId);
        }

        public IEnumerable<KregIndivid> GetAllIndividerForIndivid(DtoIndivid dtoIndivid)
        {
            // The main individual comes first. The first-wins DistinctBy calls in the weight
            // methods rely on this order to prefer its parameters over the additives'.
            var otList = new List<KregIndivid> { dtoIndivid.Individ };
            otList.AddRange(dtoIndivid.AdditivaIndivier);

            return otList;
        }

        public IEnumerable<KregIndivid> CreateAddtivaIndivider(IEnumerable<KregIndividProv> addtivaIndividProv, Kon kon, KregBatch kregBatch, Guid individGuid)
        {
            var list = new List<KregIndivid>();

            foreach (var prov in addtivaIndividProv)
            {
                // Every additive shares the main individual's sex, batch and guid. Its default age
                // structure comes from its own sample.
                var individ = CreateIndivid(kon, kregBatch, individGuid, true, prov.Id);

                // The new individual is attached to its sample's collection and returned in input
                // order.
                prov.KregIndivider.Add(individ);
                list.Add(individ);
            }

            return list;
        }

        public Guid CreateGuidForIndivid()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// Hämta individens langdklass (i cm)
        /// </summary>
        /// <param name="individ"></param>
        /// <returns></returns>
        public int GetLangdklassForIndivid(KregIndivid individ)
        {
            // The length parameter is normalized and converted to centimetres.
            var langdKlass = KregIndividParameterService.GetValueForParametertypAndIndivid(individ, IndividProvTyp.Längd).Normalize();
            
            // Math.Floor drops the fraction after the conversion, so 34.7 cm gives length class
            // 34.
            return (int)Math.Floor(langdKlass.MmToCm());
        }

        /// <summary>
        /// Hämta Vikt och provtyp för individen.
        /// Hämtar totalvikt först om det finns total annars hämtas delvikt. ex med individens alla Additiva individ
        /// </summary>
        /// <param name="dtoIndivid"></param>
        /// <returns></returns>
        public DtoIndividProvTypWithValue GetViktParameterWithValueForIndivid(DtoIndivid dtoIndivid)
        {
            decimal? value = null;
            // Weight parameters are gathered from the whole group. DistinctBy keeps one per
            // parameter type, taking the main individual's first, and the descending sort puts the
            // highest type id first.
            var parametrar = GetAllIndividerForIndivid(dtoIndivid)
                .SelectMany(s => s.KregIndividParametrar)
                .ToList()
                .Where(BusinessRulesRegisterFiske.CheckWehightProvtyper)
                .DistinctBy(d => d.ParameterTypId)
                .OrderByDescending(o => o.ParameterTypId)
                .ToList();

            // If no weight parameter is registered anywhere in the group, the method returns null.
            if (!parametrar.Any())
            {
                return null;
            }

            // Checks whether any method in the group defines a total-weight sample type. If one
            // does, the total-weight parameter is used, and its value may be null if it was never
            // registered.
            if (ProvtypTotalViktExixtsForIndivid(
                GetAllIndividerForIndivid(dtoIndivid)
                .SelectMany(s => s.KregIndividProv.AdwMetodind.AdwIndProvtyper)
                .ToList()
                .Where(BusinessRulesRegisterFiske.CheckWehightProvtyper)
                .DistinctBy(d => d.Id)
                .OrderByDescending(o => o.Id).ToList()))
            {

                value = parametrar.FirstOrDefault(p => p.ParameterTypId == (int)IndividProvTyp.TotalVikt)?.ParameterTypVarde;
            }
            else
            {
                // Without a total-weight type, the partial weight with the highest type id is
                // used. It is converted to a total with the species correction factor when one
                // exists.
                value = parametrar.FirstOrDefault(w => w.ParameterTypId != (int)IndividProvTyp.TotalVikt)?.ParameterTypVarde;
                var vikt = AdwArtviktService.GetKorrektionForArt(dtoIndivid.Individ.KregIndividProv.AdwArtbestamning);

                // A null species entry, or a factor of 0 or less, leaves the partial value
                // uncorrected. GetValueOrDefault passes a missing value on as 0.
                if (vikt?.Korrektionsfaktor > 0)
                {
                    value = BusinessRulesRegisterFiske.CalculateTotalvikt(vikt, value.GetValueOrDefault());
                }
            }

            return new DtoIndividProvTypWithValue()
            {
                IndividProvTyp = (IndividProvTyp)parametrar.First().ParameterTypId,
                Value = value
            };
        }

        /// <summary>
        /// Metoden kollar om individen har vikter registrerat för alla registrerade vikttyper
        /// </summary>
        /// <param name="dtoIndivid"></param>
        /// <returns></returns>
        public bool HasAllWeigtProvtyperValueForIndivid(DtoIndivid dtoIndivid)
        {
            // One weight parameter per type across the group, taking the main individual's first.
            var alllindividProvTypParameter = GetAllIndividerForIndivid(dtoIndivid)
                .SelectMany(s => s.KregIndividParametrar)
                .Where(BusinessRulesRegisterFiske.CheckWehightProvtyper)
                .DistinctBy(d => d.ParameterTypId)
                .ToList();

            var allProvtyperForIndivid = AdwIndividProvTypService.GetAllIndvidProvtyperForIndivid(dtoIndivid).DistinctBy(d => d.Id).ToList();

            // Every weight sample type required for the group needs a parameter with a value. If
            // there are no weight types at all, the loop is skipped and the result is true.
            foreach (var adwProvtyp in BusinessRulesRegisterFiske.GetWeigtProvtyper(allProvtyperForIndivid))
            {
                var param = alllindividProvTypParameter.FirstOrDefault(w => w.ParameterTypId == adwProvtyp.Id);
                if (param == null || !param.ParameterTypVarde.HasValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Metoden kollar om individen har värdet för totallängd
        /// </summary>
        /// <param name="individ"></param>
        /// <returns></returns>
        public bool DoesTotalLangdValueExistsForIndivid(KregIndivid individ)
        {
            // Looks only at the main individual. If its method has no length type, the result is
            // false even when a length parameter is stored.
            if (individ.KregIndividProv.AdwMetodind.AdwIndProvtyper.Any(a => a.Id == (int)IndividProvTyp.Längd))
            {
                return individ.KregIndividParametrar.Any(i => i.ParameterTypId == (int)IndividProvTyp.Längd && i.ParameterTypVarde != null);
            }

            return false;

        }

        private static bool ProvtypTotalViktExixtsForIndivid(IEnumerable<AdwIndProvtyp> weightProvtypList)
        {
            // True when the given sample types include TotalVikt by id.
            return weightProvtypList.Select(w => w.Id).Contains((int)IndividProvTyp.TotalVikt);
        }

        private AldersstrukturKombination? GetDefaultAldersstukturValue(int individProvId)
        {
            // The sample must exist. A sample without an AldersstrukturId yields null, so the new
            // individual gets no default and is not marked accepted.
            var provAldersstrukturId = KregIndividProvService.Get(individProvId).AldersstrukturId;
            return provAldersstrukturId == null ? null : AdwAldersstrukturService.GetDefaultAldersstrukturkombination(provAldersstrukturId.Value);
        }
    }
}
