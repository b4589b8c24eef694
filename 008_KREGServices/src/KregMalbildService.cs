/*
 * Creates, counts and queries KregMalbild records that tie a KregIndividProv to one length class
 * or a MinKlass–MaxKlass range, and count sampled individuals in Provtagna against the template's
 * AntalIndivider. InitMalbilder expands the plan's AdwIndProvMalbild templates into records
 * through Create and Add. Registering or removing an individual finds the records covering its
 * length class and moves Provtagna up or down, recomputing Uppfylld. Other methods report
 * progress, join in set-aside counts from the undanlagda service, and say whether a class or
 * parameter still needs samples, merging composite-survey records with a fiske's where asked.
 */
using KREG.BusinessRules.Rules;
using KREG.BusinessRules.Rules.Adw;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregMalbildService : IKregMalbildService
    {
        private readonly IRepository<KregMalbild> repo;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly IKregUndanlagdaLangdklasserService KregUndanlagdaLangdklasserService;
        private readonly IKregIndividService KregIndividService;
        private readonly IAdwKonService AdwKonService;

        public KregMalbildService(IRepository<KregMalbild> kregMalbildRepository,
            IKregIndividProvService kregIndividProvService,
            IKregUndanlagdaLangdklasserService kregUndanlagdaLangdklasserService,
            IKregIndividService kregIndividService, IAdwKonService adwKonService)
        {
            repo = kregMalbildRepository;
            KregIndividProvService = kregIndividProvService;
            KregUndanlagdaLangdklasserService = kregUndanlagdaLangdklasserService;
            KregIndividService = kregIndividService;
            AdwKonService = adwKonService;
        }

        /// <summary>
        /// True when the plan still has a record that can be met but is not yet met; records with
        /// Uppfyllbar false never count here.
        /// </summary>
        public bool IsIndividProvInProgress(KregIndividProv kregIndividProv)
        {
            return repo.GetAll().Any(w => w.KregIndividProv == kregIndividProv && w.Uppfyllbar && !w.Uppfylld);
        }
        /// <summary>
        /// Joins the fiske's own active records for the species with the meetable records of every
        /// composite survey linked to the fiske whose plan has the same species. The second part
        /// walks navigation properties rather than the repository.
        /// </summary>
        public IEnumerable<KregMalbild> GetAllActiveAndSammansattForArtAndFiske(KregFiske fiske, AdwArtbestamning art)
        {
            var malbilder = GetAllActiveForArtAndFiske(art.ArtbestId, fiske.Id).ToList();
            var malbilderFromSammansatta = fiske.KregFiskeSamannasattUndersokning
                .Select(fsu => fsu.KregSammansattUndersokning.KregIndividProv)
                .Where(i => i.AdwArtbestamning == art)
                .SelectMany(i => i.KregMalbilder)
                .Where(m => m.Uppfyllbar).ToList();

            return malbilder.Concat(malbilderFromSammansatta);
        }

        /// <summary>
        /// KregFiske?.Id leaves plans without a fiske out, since null never equals fiske.Id, so
        /// only fiske-level plans match.
        /// </summary>
        public bool FiskeHasActiveMalbildForArt(KregFiske fiske, AdwArtbestamning art)
        {
            repo.GetAll();
            return repo.GetAll().Any(m => m.KregIndividProv.KregFiske?.Id == fiske.Id && m.KregIndividProv.AdwArtbestamning == art && m.Uppfyllbar);
        }

        /// <summary>
        /// Counterpart for composite surveys: a record counts when its plan has a composite survey
        /// linked to this fiske, the same species, and the record is meetable.
        /// </summary>
        public bool FiskeHasActiveSammansattaMalbilderForArt(KregFiske fiske, AdwArtbestamning art)
        {
            return repo.GetAll().Any(m => m.KregIndividProv.KregSammansattUndersokning != null &&
                                          m.KregIndividProv.AdwArtbestamning == art &&
                                          m.KregIndividProv.KregSammansattUndersokning.KregFiskeSamannasattUndersokning.Any(fsu => fsu.KregFiske == fiske) &&
                                          m.Uppfyllbar);
        }

        public KregMalbild Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Builds the record in memory only; nothing is stored until Add is called. Provtagna
        /// starts at 0 and Uppfylld at false, so even a meetable record begins unmet, and MaxKlass
        /// null marks a single-class record.
        /// </summary>
        public KregMalbild Create(KregIndividProv individProv, AdwIndProvMalbild adwIndProvMalbild, int min, int? max, bool uppfyllbar)
        {

            var malbild = new KregMalbild
            {
                KregIndividProv = individProv,
                AdwIndProvMalbild = adwIndProvMalbild,
                MinKlass = min,
                MaxKlass = max,

                Provtagna = 0,
                Uppfylld = false,
                Uppfyllbar = uppfyllbar
            };
            // A plan with FiskeId set takes its name from the fiske; otherwise its composite
            // survey supplies the name and the record is flagged as composite.
            malbild.UndersokningsNamn = individProv.FiskeId != null ?
                individProv.KregFiske.Namn : individProv.KregSammansattUndersokning.Namn;
            malbild.SammansattUndersokning = individProv.FiskeId == null;
            return malbild;
        }

        public void Add(KregMalbild malbild)
        {
            repo.Add(malbild);
        }

        /// <summary>
        /// Runs the template expansion once for every sample plan returned for the fiske.
        /// </summary>
        public void InitMalbilder(KregFiske fiske)
        {
            var individProver = KregIndividProvService.GetAllIndividProverForFiske(fiske.Id);
            foreach (var provtagning in individProver)
            {
                CreateMalbilderForIndividProv(provtagning);
            }
        }

        public void InitMalbilder(KregSammansattUndersokning sammansattUndersokning)
        {
            CreateMalbilderForIndividProv(sammansattUndersokning.KregIndividProv);
        }

        /// <summary>
        /// A record without a plan drops out because the null-conditional yields null, which equals
        /// neither int.
        /// </summary>
        public IEnumerable<KregMalbild> GetAllActiveForArtAndFiske(int artId, int fiskeId)
        {
            return repo.GetAll().Where(m => m.KregIndividProv?.ArtId == artId && m.KregIndividProv?.FiskeId == fiskeId && m.Uppfyllbar);
        }


        /// <summary>
        /// Builds one display row per record, pairing target and sampled counts with the number of
        /// set-aside individuals for the same class or range, counted over the whole fiske or, when
        /// resaId is given, over that resa. Example: a "J" record 20–25 with resaId null asks
        /// GetAntalForIntervallAndFiske(20, 25, fiskeId, artId, flag).
        /// </summary>
        public IEnumerable<DtoMalbildsData> AddUndanlagdaToMalbilder(IEnumerable<KregMalbild> malbilder, int fiskeId, LangdstandardUnit lgLangdstandard, int? resaId = null)
        {
            var returnList = new List<DtoMalbildsData>();
            // The flag passed to the counting service is true only when the length standard is cm.
            var convertMmToCm = lgLangdstandard == LangdstandardUnit.cm;

            foreach (var malbild in malbilder)
            {
                // Composite records get a bracketed prefix in front of the method name in Metodik;
                // others get an empty string.
                var sammansattInd = malbild.SammansattUndersokning ? "[" + malbild.SammansattUndersokning + "] " : "";
                int undanlagda;
                // "J" records are counted over their MinKlass–MaxKlass range; every other
                // Intervall value is counted by MinKlass alone.
                if (malbild.AdwIndProvMalbild.Intervall == "J")
                {
                    if (resaId == null)
                    {
                        undanlagda = KregUndanlagdaLangdklasserService.GetAntalForIntervallAndFiske(malbild.MinKlass,
                            (int)malbild.MaxKlass, fiskeId, malbild.KregIndividProv.ArtId, convertMmToCm);
                    }
                    else
                    {
                        undanlagda = (int)KregUndanlagdaLangdklasserService.GetAntalForIntervallAndResa(malbild.MinKlass,
                            (int)malbild.MaxKlass, (int)resaId, malbild.KregIndividProv.ArtId, convertMmToCm);
                    }
                }
                else
                {
                    if (resaId == null)
                    {
                        undanlagda = KregUndanlagdaLangdklasserService.GetAntalForLangdklassAndFiske(malbild.MinKlass, fiskeId, malbild.KregIndividProv.ArtId, convertMmToCm);
                    }
                    else
                    {
                        undanlagda =
                            (int)KregUndanlagdaLangdklasserService.GetAntalForLangdklassAndResa(malbild.MinKlass,
                                (int)resaId, malbild.KregIndividProv.ArtId, convertMmToCm);
                    }
                }

                returnList.Add(
                    new DtoMalbildsData
                    {
                        LangdklassMin = malbild.MinKlass,
                        LangdklassMax = malbild.MaxKlass == null ? (decimal?)null : malbild.MaxKlass,
                        Mal = malbild.AdwIndProvMalbild.AntalIndivider,
                        Provtagna = malbild.Provtagna,
                        Kon = malbild.AdwIndProvMalbild.AdwKon.KonNamn,
                        Prov = malbild.AdwIndProvMalbild.AdwIndProvtyp.Namn,
                        Undanlagda = undanlagda,
                        Uppfylld = malbild.Uppfylld,
                        Konsfordelad = malbild.KregIndividProv.AdwMetodind.Konsfordelad,
                        Metodik = sammansattInd + malbild.KregIndividProv.AdwMetodind.MetodNamn
                    });
                
            }
            return returnList;
        }

        /// <summary>
        /// Adds one sampled individual to each matching record for the current individual and each
        /// additive individual. When the plan's method is kön-divided and the individual has a Kön,
        /// records are narrowed to that kön or kön Id 4. BusinessRulesRegisterFiske decides per
        /// record whether it is counted.
        /// </summary>
        public void IncrementMalbilderForLangdklass(DtoIndivid dtoCurrentIndivid)
        {
            AdwKon adwKon = null;
            var allIndivider = new List<KregIndivid>() { dtoCurrentIndivid.Individ };
            allIndivider.AddRange(dtoCurrentIndivid.AdditivaIndivier);
            // All individuals in the list share this length class and the kön found below, both
            // taken from dtoCurrentIndivid.Individ.
            var langdklass = KregIndividService.GetLangdklassForIndivid(dtoCurrentIndivid.Individ);
            var konsfordelad = dtoCurrentIndivid.Individ.KregIndividProv.AdwMetodind.Konsfordelad;
            foreach (var kregIndivid in allIndivider)
            {
                // adwKon is declared outside the loop, so once set it stays set for the later
                // individuals in the list.
                if (konsfordelad)
                {
                    if (dtoCurrentIndivid.Individ.Kon != null)
                    {
                        adwKon = AdwKonService.Get((int)dtoCurrentIndivid.Individ.Kon);
                    }
                }

                // With no kön to filter by, every record covering the length class for this
                // individual's plan is considered.
                if (adwKon == null)
                {
                    var malbildForIndivid = GetMalbilderForLangdKlassAndIndProv(langdklass, kregIndivid.KregIndividProv.Id);
                    // Reuses the result if it already is an array, otherwise copies it, so the
                    // records are enumerated once while their counts change.
                    var malbilder = malbildForIndivid as KregMalbild[] ?? malbildForIndivid.ToArray();
                    foreach (var malbild in malbilder)
                    {
                        if (BusinessRulesRegisterFiske.CheckIfToIncrementMalbild(kregIndivid, malbild))
                        {
                            IncrementMalbild(malbild);
                        }
                    }
                }
                else
                {
                    var malbildForIndivid = GetMalbilderForLangdKlassAndIndProvAndKon(langdklass, kregIndivid.KregIndividProv.Id, adwKon);
                    var malbilder = malbildForIndivid as KregMalbild[] ?? malbildForIndivid.ToArray();
                    foreach (var malbild in malbilder)
                    {
                        if (BusinessRulesRegisterFiske.CheckIfToIncrementMalbild(kregIndivid, malbild))
                        {
                            IncrementMalbild(malbild);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of IncrementMalbilderForLangdklass with the same length class, kön lookup and
        /// record selection, but CheckIfToDecrementMalbild gates each record and DecrementMalbild
        /// lowers its count.
        /// </summary>
        public void DecrementMalbilderForLangdklass(DtoIndivid dtoCurrentIndivid)
        {
            AdwKon adwKon = null;
            var allIndivider = new List<KregIndivid>() { dtoCurrentIndivid.Individ };
            allIndivider.AddRange(dtoCurrentIndivid.AdditivaIndivier);
            var langdklass = KregIndividService.GetLangdklassForIndivid(dtoCurrentIndivid.Individ);
            var konsfordelad = dtoCurrentIndivid.Individ.KregIndividProv.AdwMetodind.Konsfordelad;
            foreach (var kregIndivid in allIndivider)
            {
                if (konsfordelad)
                {
                    if (dtoCurrentIndivid.Individ.Kon != null)
                    {
                        adwKon = AdwKonService.Get((int)dtoCurrentIndivid.Individ.Kon);
                    }
                }

                if (adwKon == null)
                {
                    
                    var malbildForIndivid = GetMalbilderForLangdKlassAndIndProv(langdklass, kregIndivid.KregIndividProv.Id);
                    var malbilder = malbildForIndivid as KregMalbild[] ?? malbildForIndivid.ToArray();
                    foreach (var malbild in malbilder)
                    {
                        if (BusinessRulesRegisterFiske.CheckIfToDecrementMalbild(kregIndivid, malbild))
                        {
                            DecrementMalbild(malbild);
                        }
                    }
                }
                else
                {
                    var malbildForIndivid = GetMalbilderForLangdKlassAndIndProvAndKon(langdklass, kregIndivid.KregIndividProv.Id, adwKon);
                    var malbilder = malbildForIndivid as KregMalbild[] ?? malbildForIndivid.ToArray();
                    foreach (var malbild in malbilder)
                    {
                        if (BusinessRulesRegisterFiske.CheckIfToDecrementMalbild(kregIndivid, malbild))
                        {
                            DecrementMalbild(malbild);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Provtagna never drops below zero. For meetable records Uppfylld is recomputed: with
        /// AntalIndivider 5, going from 5 to 4 turns it false. Records that can't be met keep their
        /// Uppfylld unchanged.
        /// </summary>
        private static void DecrementMalbild(KregMalbild malbild)
        {
            if (malbild.Provtagna > 0)
            {
                malbild.Provtagna--;
            }

            if (malbild.Uppfyllbar)
            {
                malbild.Uppfylld = malbild.Provtagna >= malbild.AdwIndProvMalbild.AntalIndivider;
            }
        }

        /// <summary>
        /// The count has no upper cap, so Provtagna may pass the target; with AntalIndivider 5,
        /// going from 4 to 5 sets Uppfylld true and it stays true at 6.
        /// </summary>
        private static void IncrementMalbild(KregMalbild malbild)
        {
            malbild.Provtagna++;
            if (malbild.Uppfyllbar)
            {
                malbild.Uppfylld = malbild.Provtagna >= malbild.AdwIndProvMalbild.AntalIndivider;
            }
        }

        /// <summary>
        /// Collects both kinds of records for one plan that cover a class: "J" records whose range
        /// holds it and "N" records whose MinKlass equals it. Example: for class 23, a "J" record
        /// 20–25 and an "N" record 23 are returned, an "N" record 22 is not.
        /// </summary>
        private IEnumerable<KregMalbild> GetMalbilderForLangdKlassAndIndProv(decimal langdKlass, int indProvId)
        {
            var collection = new List<KregMalbild>();
            collection.AddRange(repo.GetAll().Where
                (m => m.KregIndividProvId == indProvId && m.AdwIndProvMalbild.Intervall == "J" && m.MinKlass <= langdKlass && m.MaxKlass >= langdKlass));
            collection.AddRange(repo.GetAll().Where
                (m => m.KregIndividProvId == indProvId && m.AdwIndProvMalbild.Intervall == "N" && m.MinKlass == langdKlass));
            return collection;
        }

        /// <summary>
        /// Same two queries, further limited to records whose template kön is adwKon or has Id 4.
        /// </summary>
        private IEnumerable<KregMalbild> GetMalbilderForLangdKlassAndIndProvAndKon(decimal langdKlass, int indProvId, AdwKon adwKon)
        {
            var collection = new List<KregMalbild>();
            collection.AddRange(repo.GetAll().Where
                (m => m.KregIndividProvId == indProvId &&
                      (m.AdwIndProvMalbild.AdwKon.Id == 4 || m.AdwIndProvMalbild.AdwKon.Id == adwKon.Id) &&
                      m.AdwIndProvMalbild.Intervall == "J" && m.MinKlass <= langdKlass && m.MaxKlass >= langdKlass));
            collection.AddRange(repo.GetAll().Where
                (m => m.KregIndividProvId == indProvId &&
                      (m.AdwIndProvMalbild.AdwKon.Id == 4 || m.AdwIndProvMalbild.AdwKon.Id == adwKon.Id) &&
                      m.AdwIndProvMalbild.Intervall == "N" && m.MinKlass == langdKlass));
            return collection;
        }
        /// <summary>
        /// Each template is meetable only when its AntalIndivider is above zero; that flag is
        /// copied onto every record it produces.
        /// </summary>
        private void CreateMalbilderForIndividProv(KregIndividProv individProv)
        {

            foreach (var malbild in individProv.AdwMetodind.AdwIndProvMalbilder.ToList())
            {
                CreateAndAddMalbilderForMallAndArt(individProv, malbild, malbild.AntalIndivider > 0);
            }

        }

        /// <summary>
        /// "J" templates become one record spanning the template's range. "N" templates become one
        /// single-class record per class from MinLangdklass up to MaxLangdklass, or up to the
        /// species' maximum length when MaxLangdklass is null. Example: "N" with 10 and 12 gives
        /// three records, MinKlass 10, 11 and 12, MaxKlass null. Other Intervall values throw.
        /// </summary>
        private void CreateAndAddMalbilderForMallAndArt(KregIndividProv individProv, AdwIndProvMalbild mall, bool uppfyllbar)
        {
            var minLangdklass = (int)mall.MinLangdklass;
            var maxLangdklass = mall.MaxLangdklass;
            var maxLengthForArt = BusinessRulesAdwArtbestamning.GetMaxLengthForArt(individProv.AdwArtbestamning);

            switch (mall.Intervall)
            {
                case "J":
                    // A "J" template needs a MaxLangdklass; .Value throws
                    // InvalidOperationException when it is null.
                    Add(Create(individProv, mall, minLangdklass, (int)maxLangdklass.Value, uppfyllbar));
                    return;
                case "N":
                    if (maxLangdklass.HasValue)
                    {
                        for (var lk = minLangdklass; lk <= (int)maxLangdklass.Value; lk++)
                        {
                            Add(Create(individProv, mall, lk, null, uppfyllbar));
                        }
                    }
                    else
                    {
                        for (var lk = minLangdklass; lk <= maxLengthForArt; lk++)
                        {
                            Add(Create(individProv, mall, lk, null, uppfyllbar));
                        }
                    }
                    return;
                default:
                    throw new Exception("AdwIndProvMalbild is not formated correctly!");
            }
        }

        /// <summary>
        /// Sums Provtagna over every record of the plan whose template has the given sample type,
        /// giving the total sampled across all classes, or 0 when there are none.
        /// </summary>
        public int GetSomatiskViktUppfyllnad(int indProvId, IndividProvTyp individProvTyp)
        {
            return repo.GetAll().Where(m => m.KregIndividProv.Id == indProvId &&
            m.AdwIndProvMalbild.AdwIndProvtypId == (int)individProvTyp).Sum(s => s.Provtagna);
        }

        /// <summary>
        /// Returns the first record of that plan and sample type, or null when none exists; which
        /// one is first depends on repository order.
        /// </summary>
        public KregMalbild GetSomatiskViktTotalAntal(int indProvId, IndividProvTyp individProvTyp)
        {
            return repo.GetAll().FirstOrDefault(m => m.KregIndividProv.Id == indProvId &&
            m.AdwIndProvMalbild.AdwIndProvtypId == (int)individProvTyp);
        }

        /// <summary>
        /// Keeps only meetable records that already have samples or have set-aside individuals in
        /// their class or range for the plan's fiske. A plan without a fiske is queried with fiske
        /// id 0 through GetValueOrDefault.
        /// </summary>
        public IEnumerable<KregMalbild> GetAllActiveForIndProv(KregIndividProv indProv, bool convertMmtoCm)
        {
            var aktivaMalbilder = new List<KregMalbild>();
            var malbilder =
                repo.GetAll().Where(m => m.KregIndividProvId == indProv.Id);

            foreach (var malbild in malbilder)
            {
                if (malbild.Uppfyllbar)
                {
                    if (malbild.AdwIndProvMalbild.Intervall == "J")
                    {
                        if (KregUndanlagdaLangdklasserService.GetAntalForIntervallAndFiske(malbild.MinKlass,
                                (int)malbild.MaxKlass, indProv.FiskeId.GetValueOrDefault(), indProv.ArtId, convertMmtoCm) > 0 ||
                            malbild.Provtagna > 0)
                        {
                            aktivaMalbilder.Add(malbild);
                        }
                    }
                    else
                    {
                        if (KregUndanlagdaLangdklasserService.GetAntalForLangdklassAndFiske(malbild.MinKlass,
                                indProv.FiskeId.GetValueOrDefault(), indProv.ArtId, convertMmtoCm) > 0 || malbild.Provtagna > 0)
                        {
                            aktivaMalbilder.Add(malbild);
                        }
                    }
                }
            }

            return aktivaMalbilder;
        }


        /// <summary>
        /// For single-class records MaxKlass is null and the lifted comparison with it is false, so
        /// only the MinKlass equality can match them. ToList makes the result a fixed snapshot.
        /// </summary>
        public IEnumerable<KregMalbild> GetAllForLangdklass(decimal langdklass, int artId, int fiskeId)
        {

            return repo.GetAll().Where(m => m.KregIndividProv.FiskeId == fiskeId && m.KregIndividProv.ArtId == artId && (m.MinKlass == langdklass || (m.MinKlass <= langdklass && m.MaxKlass >= langdklass))).ToList();
        }

        /// <summary>
        /// Adds records from composite surveys linked to the fiske for the same species, filtered
        /// by the same class test, to those from GetAllForLangdklass.
        /// </summary>
        public IEnumerable<KregMalbild> GetAllForLangdklassSammansatt(int lk, AdwArtbestamning art, KregFiske fiske)
        {
            var malbildsInFiske = GetAllForLangdklass(lk, art.ArtbestId, fiske.Id);
            var malbildsInSammansattar = fiske.KregFiskeSamannasattUndersokning.Select(fsu => fsu.KregSammansattUndersokning)
                .Where(su => su.KregIndividProv.AdwArtbestamning == art)
                .SelectMany(su => su.KregIndividProv.KregMalbilder)
                    .Where(m => m.MinKlass == lk || (m.MinKlass <= lk && m.MaxKlass >= lk)).ToList();

            return malbildsInFiske.Concat(malbildsInSammansattar);
        }

        /// <summary>
        /// True when no record of the given plans covers the class; otherwise true only if one of
        /// them is unmet. Example: covering records met and unmet give true; met and met give
        /// false; none gives true.
        /// </summary>
        public bool LangdklassHasUnfinishedMalbild(decimal langdklass, IEnumerable<KregIndividProv> kregIndividProver)
        {
            var malbilder = kregIndividProver.SelectMany(i => i.KregMalbilder.Where(m => m.MinKlass == langdklass || (m.MinKlass <= langdklass && m.MaxKlass >= langdklass))).ToList();
            return malbilder.Any() ? malbilder.Any(malbild => !malbild.Uppfylld) : true;
        }

        /// <summary>
        /// Same rule restricted to meetable records, so a class covered only by records that can't
        /// be met also reads as unfinished.
        /// </summary>
        public bool LangdklassHasUnfinishedActiveMalbild(int lk, List<KregIndividProv> indProver)
        {
            var malbilder = indProver.SelectMany(i => i.KregMalbilder.Where(m => m.Uppfyllbar && (m.MinKlass == lk || (m.MinKlass <= lk && m.MaxKlass >= lk)))).ToList();
            return malbilder.Any() ? malbilder.Any(malbild => !malbild.Uppfylld) : true;
        }

        /// <summary>
        /// Lists the other classes sharing a range with the given class: every class of each
        /// covering record with MaxKlass set, minus the class itself, without duplicates. Example:
        /// class 22 with ranges 20–24 and 22–26 gives 20, 21, 23, 24, 25, 26.
        /// </summary>
        public IEnumerable<int> GetAllLangdklassWhitinSameInterval(int langdKlass, int artId, int fiskeId)
        {
            var distinctList = new List<int>();
            foreach (var malbild in GetAllForLangdklass(langdKlass, artId, fiskeId).Where(m => m.MaxKlass.HasValue).ToList())
            {
                for (var i = malbild.MinKlass; i <= malbild.MaxKlass; ++i)
                {
                    if (i == langdKlass) continue;
                    distinctList.Add(i);
                }
            }

            return distinctList.Select(i => i).Distinct().ToList();
        }

        /// <summary>
        /// Same listing over the fiske's records plus those of its linked composite surveys.
        /// </summary>
        public IEnumerable<int> GetAllLangdklassWhitinSameIntervalSammansatt(int lk, AdwArtbestamning art, KregFiske fiske)
        {
            var distinctList = new List<int>();
            foreach (var malbild in GetAllForLangdklassSammansatt(lk, art, fiske).Where(m => m.MaxKlass.HasValue))
            {
                for (var i = malbild.MinKlass; i <= malbild.MaxKlass; ++i)
                {
                    if (i == lk) continue;
                    distinctList.Add(i);
                }
            }

            return distinctList.Select(i => i).Distinct().ToList();
        }

        /// <summary>
        /// Highest class reached by any weight-related record of the plans, taking MaxKlass for
        /// range records and MinKlass otherwise; -1 means no such record. Example: records 20–30
        /// and 35 give 30, then 35.
        /// </summary>
        public int GetMaxLkThatHasWeightMalbild(IEnumerable<KregIndividProv> individprover)
        {
            var currentMaxLk = -1;
            foreach (var provtagning in individprover)
            {
                // Which sample types count as weight-related comes from
                // BusinessRulesMalbilder.GetListOfWightProvtyper, called inside the filter for
                // each record.
                var provToCheck = provtagning.KregMalbilder.Where(m =>
                    BusinessRulesMalbilder.GetListOfWightProvtyper().Contains(m.AdwIndProvMalbild.AdwIndProvtyp.Id)).ToList();
                foreach (var malbild in provToCheck)
                {
                    // A range record whose MaxKlass doesn't beat the current maximum still falls
                    // through to the MinKlass check below.
                    if (malbild.MaxKlass != null && malbild.MaxKlass > currentMaxLk)
                    {
                        currentMaxLk = (int)malbild.MaxKlass;
                        continue;
                    }
                    if (malbild.MinKlass > currentMaxLk)
                    {
                        currentMaxLk = malbild.MinKlass;
                    }
                }
            }

            return currentMaxLk;
        }

        /// <summary>
        /// Int32.MaxValue is only a starting point; hasMalbildLk turns the case with no
        /// weight-related record into -1.
        /// </summary>
        public int GetMinLkThatHasMalbildConcerningWeight(IEnumerable<KregIndividProv> individProver)
        {
            var currentMinLk = Int32.MaxValue;
            var hasMalbildLk = false;
            foreach (var provtagning in individProver)
            {
                var provToCheck = provtagning.KregMalbilder.Where(m =>
                    BusinessRulesMalbilder.GetListOfWightProvtyper().Contains(m.AdwIndProvMalbild.AdwIndProvtyp.Id)).ToList();
                foreach (var malbild in provToCheck)
                {
                    if (malbild.MinKlass < currentMinLk)
                    {
                        currentMinLk = malbild.MinKlass;
                        hasMalbildLk = true;
                    }
                }
            }

            return !hasMalbildLk ? -1 : currentMinLk;
        }

        /// <summary>
        /// Only the first plan whose species matches is examined. Unlike the finished check below,
        /// a record with null MaxKlass here matches every class at or above its MinKlass.
        /// </summary>
        public bool DoesAnyMalbildExistsForParamAndLangdKlass(decimal langdklass, AdwIndProvtyp provTyp, AdwArtbestamning adwArt,
            IEnumerable<KregIndividProv> kregIndividProver, AdwKon kon, bool konsfordelad)
        {
            var kregMalbilds = kregIndividProver.FirstOrDefault(indProv => indProv.AdwArtbestamning.ArtbestId == adwArt.ArtbestId)
                ?.KregMalbilder.Where(m => m.AdwIndProvMalbild.AdwIndProvtyp.Id == provTyp.Id && (
                    m.MinKlass == langdklass && m.MaxKlass == null || (m.MinKlass <= langdklass && (m.MaxKlass >= langdklass || m.MaxKlass == null))));

            // No plan for the species makes ?. yield null, which gives false.
            if (kregMalbilds == null)
            {
                return false;
            }

            // For kön-divided methods only records for the given kön or with kön Id 4 are kept.
            if (konsfordelad)
            {
                kregMalbilds = kregMalbilds.Where(m => m.AdwIndProvMalbild.AdwKon.Id == kon.Id || m.AdwIndProvMalbild.AdwKon.Id == 4);
            }

            return kregMalbilds.Any();
        }

        /// <summary>
        /// Here a null-MaxKlass record matches only its exact MinKlass. No plan for the species, or
        /// no matching record, both give true, since All on an empty sequence is true.
        /// </summary>
        public bool IsAllMalbilderForParamAndLangdKlassFinished(decimal langdklass, AdwIndProvtyp provTyp, AdwArtbestamning adwArt,
            IEnumerable<KregIndividProv> kregIndividProver, AdwKon kon, bool konsfordelad)
        {
            var kregMalbilds = kregIndividProver.FirstOrDefault(indProv => indProv.AdwArtbestamning.ArtbestId == adwArt.ArtbestId)
                ?.KregMalbilder.Where(m => m.AdwIndProvMalbild.AdwIndProvtyp.Id == provTyp.Id && (
                    m.MinKlass == langdklass && m.MaxKlass == null || (m.MinKlass <= langdklass && m.MaxKlass >= langdklass)));

            if (kregMalbilds == null)
            {
                return true;
            }

            if (konsfordelad)
            {
                kregMalbilds = kregMalbilds.Where(m => m.AdwIndProvMalbild.AdwKon.Id == kon.Id || m.AdwIndProvMalbild.AdwKon.Id == 4);
            }
            return kregMalbilds.All(m => m.Uppfylld);
        }
    }
}
