/*
 * Builds and queries total sampling targets per fiske and species, each covering one length class
 * (MaxKlass null) or a closed range of classes. Init derives them from the targets of the fiske's
 * own individual samples and of its linked composite surveys. Additive sources are combined by
 * taking the maximum, while each non-additive survey adds its own maximum on top. Single classes
 * are computed class by class, while ranges are projected onto arrays indexed by length class,
 * summed, and cut into runs of equal value. The query methods read stored totals from the
 * repository and compare them with per-trip counts of set-aside fish.
 */
using KREG.BusinessRules.Rules;
using KREG.BusinessRules.Rules.Adw;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregTotalmalbildService : IKregTotalmalbildService
    {
        /// <summary>
        /// Stored totals; the read methods load all rows and filter them in memory.
        /// </summary>
        private readonly IRepository<KregTotalmalbild> repo;
        /// <summary>
        /// Supplies the active target rows of the fiske's own individual samples for the single and
        /// interval projections.
        /// </summary>
        private readonly IKregMalbildService KregMalbildService;
        /// <summary>
        /// Supplies counts of set-aside fish per trip, either for one length class or for a range
        /// of classes.
        /// </summary>
        private readonly IKregUndanlagdaLangdklasserService KregUndanlagdaLangdklasserService;


        public KregTotalmalbildService(IRepository<KregTotalmalbild> malbildLkTotalRepo, IKregMalbildService kregMalbildService, IKregUndanlagdaLangdklasserService kregUndanlagdaLangdklasserService)
        {
            repo = malbildLkTotalRepo;
            KregMalbildService = kregMalbildService;
            KregUndanlagdaLangdklasserService = kregUndanlagdaLangdklasserService;
        }

        public KregTotalmalbild Get(int id)
        {
            return repo.Get(id);
        }

        public IEnumerable<KregTotalmalbild> GetAll()
        {
            return repo.GetAll();
        }

        public IEnumerable<KregTotalmalbild> GetAllForFiskeLkAndArt(KregFiske fiske, int lk, AdwArtbestamning art)
        {
            // Keeps totals of the given fiske and species that start at lk, whether single or
            // interval, plus intervals that contain lk. For example, with lk 12, an interval 10–14
            // and a single at 12 are kept, but a single at 11 is not.
            return repo.GetAll().Where(t =>
            {
                if (t.KregFiske.Id == fiske.Id && t.AdwArtbestamning.ArtbestId == art.ArtbestId)
                {
                    if (t.MinKlass != lk)
                    {
                        // A single total (MaxKlass null) that starts elsewhere can never contain
                        // lk, so it is rejected before the range test.
                        return t.MaxKlass != null && t.MinKlass <= lk && t.MaxKlass >= lk;
                    }

                    return true;
                }
                return false;
            });
        }

        public bool UndanlagdaForResaSatisfiesTotalmalbild(KregTotalmalbild kregTotalmalbild, KregResa resa, bool convertMnToCm)
        {
            var kregFiske = kregTotalmalbild.KregFiske;
            var adwArtbestamning = kregTotalmalbild.AdwArtbestamning;
            // Looked up before counting, because the business rule needs to know whether the
            // target is split by gender.
            var fiskeIsGenderDistributed = FiskeIsGenderDistributed(kregFiske, adwArtbestamning);
            // The set-aside count is taken over the whole range for an interval total and for just
            // MinKlass for a single one.
            int? count = kregTotalmalbild.MaxKlass != null
                ? KregUndanlagdaLangdklasserService.GetAntalForIntervallAndResa(kregTotalmalbild.MinKlass, kregTotalmalbild.MaxKlass.Value, resa.Id, adwArtbestamning.ArtbestId, convertMnToCm)
                : KregUndanlagdaLangdklasserService.GetAntalForLangdklassAndResa(kregTotalmalbild.MinKlass, resa.Id, adwArtbestamning.ArtbestId, convertMnToCm);

            // A null count means nothing could be counted for this trip, which is treated as not
            // satisfying the target.
            return count != null && BusinessRulesMalbilder.SavedFishSatisfiesTotalTarget(count.Value, kregTotalmalbild.Antal, fiskeIsGenderDistributed);
        }

        /// <summary>
        /// Returns the other length classes that share an interval total with lk, without lk
        /// itself.
        /// </summary>
        public IEnumerable<int> GetAllLangdklassWithinSameIntervall(int lk, AdwArtbestamning art, KregFiske fiske)
        {
            var list = new List<int>();
            foreach (var total in GetAllForFiskeLkAndArt(fiske, lk, art))
            {
                // starting at the min value, up until and including the maxvalue of this total,
                // add every lk within the span except the given lk
                for (int i = total.MinKlass; i <= total.MaxKlass; i++)
                {
                    if (i != lk)
                    {
                        list.Add(i);
                    }
                }
            }
            // Overlapping intervals can add the same class more than once, so duplicates are
            // removed here.
            return list.Distinct().Select(i => i).ToList();
        }

        public void Add(KregTotalmalbild totalmalbild)
        {
            repo.Add(totalmalbild);
        }

        /// <summary>
        /// Appends the computed totals to the fiske's own KregTotalmalbilder collection rather than
        /// to the repository. Existing entries are neither checked nor removed.
        /// </summary>
        public void Init(KregFiske fiske)
        {
            foreach (var art in GetAllIndprovArterForFiske(fiske).ToList())
            {
                // Singles and intervals are built separately, and a run of just one class gets
                // MaxKlass equal to MinKlass rather than null, so the two kinds never merge.
                AddSingleTotMalbilderForArt(art, fiske);
                AddIntarvalTotMalbilderForArt(art, fiske);
            }
        }

        /// <summary>
        /// Builds one display row per stored total of the fiske and species, with the target and
        /// how many fish have been set aside on the trip.
        /// </summary>
        public List<DtoMalbildsData> GetTotalmalbildDataForArtAndResa(KregFiske fiske, AdwArtbestamning art, int resaId, bool convertMmToCm)
        {
            var dtos = new List<DtoMalbildsData>();
            // Filters on the foreign-key values FiskeId and ArtId rather than on the navigation
            // objects.
            var totals = repo.GetAll().Where(m => m.FiskeId == fiske.Id && art.ArtbestId == m.ArtId).ToList();
            // Returning early skips the gender lookup below, which uses First and needs a matching
            // sample for the species.
            if (totals.Count == 0)
            {
                return dtos;
            }
            var isGenderDistributed = FiskeIsGenderDistributed(fiske, art);
            foreach (var total in totals)
            {
                var count = total.MaxKlass == null
                    ? KregUndanlagdaLangdklasserService.GetAntalForLangdklassAndResa(total.MinKlass, resaId, art.ArtbestId, convertMmToCm)
                    : KregUndanlagdaLangdklasserService.GetAntalForIntervallAndResa(total.MinKlass, total.MaxKlass.Value, resaId, art.ArtbestId, convertMmToCm);
                // A null count from the service is shown as zero set aside.
                var howManyExist = count ?? 0;
                dtos.Add(new DtoMalbildsData
                {
                    LangdklassMin = total.MinKlass,
                    LangdklassMax = total.MaxKlass == null ? null : total.MaxKlass,
                    Kon = "-",
                    Mal = total.Antal,
                    Prov = "-",
                    Provtagna = -1,
                    Undanlagda = howManyExist,
                    Konsfordelad = isGenderDistributed
                });
            }
            return dtos;
        }

        /// <summary>
        /// Turns the summed interval projection into interval totals, one per maximal run of equal
        /// non-zero values. For example, sums [0,0,3,3,5,0] give 2–3 with 3 and 4–4 with 5.
        /// </summary>
        private void AddIntarvalTotMalbilderForArt(AdwArtbestamning art, KregFiske fiske)
        {
            var arrayAdditive = Total_GetArrayProjectionAdditiveIntervalMalbilder(art, fiske); //(First)
            var arrayNonAdditive = Sammansatt_GetArrayProjectionNonAdditiveIntervalMalbilder(art, fiske); //(Second)
            // Both arrays have the length of the species' maximum length plus one, so Zip pairs
            // every class.
            var arraySum = arrayAdditive.Zip(arrayNonAdditive, (x, y) => x + y).ToArray(); //(Third)
            // antal carries the value of the previous index, so a run that closes gets the value
            // it held, not the new one.
            var antal = 0;
            var prevMaxLangdklass = 0;
            var hasOpenIntervall = false;
            for (var curMaxLangdklass = 0; curMaxLangdklass < arraySum.Length; ++curMaxLangdklass)
            {

                if (hasOpenIntervall)
                {
                    // A run closes when the value changes. A run still open after the loop is
                    // closed at the last index below.
                    if (antal != arraySum[curMaxLangdklass])
                    {
                        fiske.KregTotalmalbilder.Add(new KregTotalmalbild
                        {
                            KregFiske = fiske,
                            MaxKlass = curMaxLangdklass - 1,
                            MinKlass = prevMaxLangdklass,
                            AdwArtbestamning = art,
                            Antal = antal
                        });
                        hasOpenIntervall = false;
                    }
                }
                // encountered the start of an interval
                if (!hasOpenIntervall && arraySum[curMaxLangdklass] != 0)
                {
                    hasOpenIntervall = true;
                    prevMaxLangdklass = curMaxLangdklass;
                }
                antal = arraySum[curMaxLangdklass];
            }
            // A run still open after the loop reaches the last class, which is the species'
            // maximum length.
            if (hasOpenIntervall)
            {
                fiske.KregTotalmalbilder.Add(new KregTotalmalbild
                {
                    KregFiske = fiske,
                    MaxKlass = arraySum.Length - 1,
                    MinKlass = prevMaxLangdklass,
                    AdwArtbestamning = art,
                    Antal = antal
                });
            }
        }

        /// <summary>
        /// Collects the species from the fiske's own individual samples and from the sample behind
        /// each linked composite survey. Repeats are dropped by the type's equality, so Init
        /// handles each species once.
        /// </summary>
        private IEnumerable<AdwArtbestamning> GetAllIndprovArterForFiske(KregFiske fiske)
        {
            var artsForIndProv = fiske.KregIndividProver.Select(i => i.AdwArtbestamning);
            var artsForSamask = fiske.KregFiskeSamannasattUndersokning.Select(fsu => fsu.KregSammansattUndersokning.KregIndividProv.AdwArtbestamning);
            return artsForIndProv.Concat(artsForSamask).Distinct();
        }

        /// <summary>
        /// Create KregTotalmalbild entries of singles.
        /// Compute the amount of each langdklass and add them to the data layer unique to this fiske
        /// ie: create a new KregTotalmalbild for that specific fiske
        /// </summary>
        /// <param name="art">The art to create the entries for.</param>
        private void AddSingleTotMalbilderForArt(AdwArtbestamning art, KregFiske fiske)
        {
            // Example: an own single at class 20 wanting 5, an additive survey single wanting 8
            // and a non-additive survey single wanting 3 give 8 plus 3, which is 11.
            foreach (var lk in Total_GetDistinctActiveSingleLks(fiske, art).ToList())
            {
                fiske.KregTotalmalbilder.Add(new KregTotalmalbild
                {
                    KregFiske = fiske,
                    MaxKlass = null,
                    MinKlass = lk,
                    AdwArtbestamning = art,
                    Antal = Total_GetMaxAntalForAdditiveSingleLk(lk, fiske, art) + Sammansatt_GetAdditionalAntalFromNonAdditiveSingleLk(lk, fiske, art)
                });
            }
        }

        private IEnumerable<int> Total_GetDistinctActiveSingleLks(KregFiske fiske, AdwArtbestamning art)
        {
            var malbildsFromIndProv = GetAllActiveSingleForArtAndFiske(art.ArtbestId, fiske.Id).ToList();
            var malbildsFromAdditiveKregSammansaattUndersokning = Sammansatt_GetAllActiveAdditiveSingleForArtAndFiske(art, fiske).ToList();
            var malbildsFromNonAdditiveKregSammansaattUndersokning = Sammansatt_GetAllActiveNonAdditiveSingleForArtAndFiske(art, fiske).ToList();
            // Only the class numbers matter here. Distinct keeps one entry per class no matter how
            // many sources target it.
            return malbildsFromIndProv.Concat(malbildsFromAdditiveKregSammansaattUndersokning).Concat(malbildsFromNonAdditiveKregSammansaattUndersokning).Select(m => m.MinKlass).Distinct();
        }

        /// <summary>
        /// If the fiske contains any additive kreg_sammansatt_undersokningar, they should be considered when accounting for
        /// singles
        /// </summary>
        private IEnumerable<KregMalbild> Sammansatt_GetAllActiveAdditiveSingleForArtAndFiske(AdwArtbestamning art, KregFiske fiske)
        {
            return Sammansatt_GetAllActiveAdditiveForArtAndFiske(art, fiske)?.Where(m => m.MaxKlass == null);
        }
        private IEnumerable<KregMalbild> Sammansatt_GetAllActiveNonAdditiveSingleForArtAndFiske(AdwArtbestamning art, KregFiske fiske)
        {
            return Sammansatt_GetAllActiveNonAdditiveForArtAndFiske(art, fiske)?.Where(m => m.MaxKlass == null);
        }

        private IEnumerable<KregMalbild> GetAllActiveSingleForArtAndFiske(int artId, int fiskeId)
        {
            // MaxKlass null marks a single-class target, and the filters below use it the same
            // way.
            return KregMalbildService.GetAllActiveForArtAndFiske(artId, fiskeId)?.Where(m => m.MaxKlass == null);
        }

        private IEnumerable<KregMalbild> GetAllActiveIntervallsForArtAndFiske(int artId, int fiskeId)
        {
            return KregMalbildService.GetAllActiveForArtAndFiske(artId, fiskeId)?.Where(m => m.MaxKlass != null);
        }

        private IEnumerable<KregMalbild> Sammansatt_GetAllActiveAdditiveIntervalsForArtAndFiske(AdwArtbestamning art, KregFiske fiske)
        {
            return Sammansatt_GetAllActiveAdditiveForArtAndFiske(art, fiske)?.Where(m => m.MaxKlass != null);
        }

        private IEnumerable<KregMalbild> Sammansatt_GetAllActiveAdditiveForArtAndFiske(AdwArtbestamning art, KregFiske fiske)
        {
            // Additive surveys are those whose link has Additiv set. Only targets marked
            // Uppfyllbar are kept, and the species is matched by ArtId.
            return fiske.KregFiskeSamannasattUndersokning?.Where(fsu => fsu.Additiv)
                .Select(fsu => fsu.KregSammansattUndersokning.KregIndividProv)
                .Where(i => i.ArtId == art.ArtbestId)
                ?.SelectMany(i => i.KregMalbilder)
                ?.Where(m => m.Uppfyllbar);
        }

        private IEnumerable<KregMalbild> Sammansatt_GetAllActiveNonAdditiveForArtAndFiske(AdwArtbestamning art, KregFiske fiske)
        {
            // Same chain as the additive one, but for links with Additiv cleared.
            return fiske.KregFiskeSamannasattUndersokning?.Where(fsu => !fsu.Additiv)
                .Select(fsu => fsu.KregSammansattUndersokning.KregIndividProv)
                .Where(i => i.ArtId == art.ArtbestId)
                ?.SelectMany(i => i.KregMalbilder)
                ?.Where(m => m.Uppfyllbar);
        }

        /// <summary>
        /// Construct the total array for the malbilds of an art and fiske. This includes both KregIndividProv singles and intervals that could be found.
        /// These are used directly when not encountering a conflicting kreg_sammansatt_undersokning in which the additive flag is false.
        /// </summary>
        private int[] Total_GetArrayProjectionAdditiveIntervalMalbilder(AdwArtbestamning art, KregFiske fiske)
        {
            // The array is indexed directly by length class, covering 0 up to and including the
            // species' maximum length.
            var gamlaMaxValue = BusinessRulesAdwArtbestamning.GetMaxLengthForArt(art) + 1;
            var totalMalbilds = new int[gamlaMaxValue]; // -> 0...forGamleMaxValue
            var artIntervalls = GetAllActiveIntervallsForArtAndFiske(art.ArtbestId, fiske.Id);
            var sammansattArtIntervalls = Sammansatt_GetAllActiveAdditiveIntervalsForArtAndFiske(art, fiske);

            foreach (var intervall in artIntervalls.Concat(sammansattArtIntervalls))
            {
                var inputLkMin = intervall.MinKlass;
                // Classes above the species' maximum are clipped, so a range reaching past it
                // still fits the array.
                while (inputLkMin <= Math.Min(intervall.MaxKlass.Value, gamlaMaxValue - 1))
                {
                    // Overlapping additive ranges take the larger target rather than adding up.
                    // With 10–14 wanting 4 and 12–16 wanting 6, classes 10–11 hold 4 and classes
                    // 12–16 hold 6.
                    totalMalbilds[inputLkMin] = Math.Max(intervall.AdwIndProvMalbild.AntalIndivider, totalMalbilds[inputLkMin]);
                    inputLkMin++;
                }
            }
            return totalMalbilds;
        }

        private int Total_GetMaxAntalForAdditiveSingleLk(int lk, KregFiske fiske, AdwArtbestamning art)
        {
            var artSingles = GetAllActiveSingleForArtAndFiske(art.ArtbestId, fiske.Id).Where(m => m.MinKlass == lk).ToList();
            var sammansattArtSingles = Sammansatt_GetAllActiveAdditiveSingleForArtAndFiske(art, fiske).Where(m => m.MinKlass == lk).ToList();
            // A source with no single at this class contributes 0, and Max is only called on a
            // non-empty list, where it would otherwise throw.
            var indProvMax = artSingles.Any() ? artSingles.Select(m => m.AdwIndProvMalbild.AntalIndivider).Max() : 0;
            var sammansattMax = sammansattArtSingles.Any() ? sammansattArtSingles.Select(m => m.AdwIndProvMalbild.AntalIndivider).Max() : 0;
            return Math.Max(indProvMax, sammansattMax);

        }

        /// <summary>
        /// If the fiske contains a kreg_sammansatt_undersokning without the additive flag enabled, we need to derive the max value of the malbilds for said sammansatt_undersokning
        /// and add it to the value Total_GetMaxAntalForAdditiveSingleLk returns.
        /// </summary>
        /// <returns>only the nonadditive part of the fiske. returns 0 if no such exists for that fiske/art.</returns>
        private int Sammansatt_GetAdditionalAntalFromNonAdditiveSingleLk(int lk, KregFiske fiske, AdwArtbestamning art)
        {
            var counter = 0;
            // Each non-additive survey for the species contributes separately, so two surveys each
            // wanting 3 at this class add 6.
            foreach (var ksu in fiske.KregFiskeSamannasattUndersokning.Where(fsu => fsu.KregSammansattUndersokning.KregIndividProv.AdwArtbestamning == art && !fsu.Additiv).Select(fsu => fsu.KregSammansattUndersokning))
            {
                var singles = ksu.KregIndividProv.KregMalbilder.Where(m => m.Uppfyllbar && m.MaxKlass == null && m.MinKlass == lk).ToList();
                if (singles.Any())
                {
                    // Within one survey, several singles at the same class count only once, at
                    // their largest target.
                    counter += singles.Select(m => m.AdwIndProvMalbild.AntalIndivider).Max();
                }
            }
            return counter;
        }
        private int[] Sammansatt_GetArrayProjectionNonAdditiveIntervalMalbilder(AdwArtbestamning art, KregFiske fiske)
        {
            var forGamleMaxValue = BusinessRulesAdwArtbestamning.GetMaxLengthForArt(art) + 1;
            var totalMalbilds = new int[forGamleMaxValue];
            // For each KregSammansattUndersokning...
            foreach (var ksu in fiske.KregFiskeSamannasattUndersokning.Where(fsu => fsu.KregSammansattUndersokning.KregIndividProv.AdwArtbestamning == art && !fsu.Additiv).Select(fsu => fsu.KregSammansattUndersokning))
            {
                // A fresh array per survey keeps overlaps inside one survey combined by maximum
                // before the surveys are summed.
                var nonAdditiveMalbilds = new int[forGamleMaxValue];
                // For each Kreg_Malbild...
                foreach (var malbild in ksu.KregIndividProv.KregMalbilder.Where(m => m.Uppfyllbar && m.MaxKlass.HasValue).ToList())
                {
                    // Overwrite all accomodating langdklasser with the specific Kreg_Malbild's indProvMalbild value
                    var lk = malbild.MinKlass;
                    while (lk <= Math.Min(malbild.MaxKlass.Value, forGamleMaxValue - 1))
                    {
                        nonAdditiveMalbilds[lk] = Math.Max(malbild.AdwIndProvMalbild.AntalIndivider, nonAdditiveMalbilds[lk]);
                        lk++;
                    }
                }
                // Add the non-additive malbilds for this particular KregSammansattUndersokning to the total
                totalMalbilds = totalMalbilds.Zip(nonAdditiveMalbilds, (x, y) => x + y).ToArray();
            }
            return totalMalbilds;
        }

        public bool FiskeHasConflictingKonsfordelningForArt(KregFiske fiske, AdwArtbestamning art)
        {
            // find any individprov where konsfordelningsflaggan indicates false
            // if such prov is found, the fiske has conflicting konsfordelning for the art
            var vals = new List<bool>();
            // Only the first own individual sample for the species is consulted, while every
            // composite survey sample for it is.
            var konsForArtIndprov = fiske.KregIndividProver.FirstOrDefault(i => i.AdwArtbestamning == art)?.AdwMetodind.Konsfordelad;
            var konsForArtSammansattIndprov = fiske.KregFiskeSamannasattUndersokning.Select(fsu => fsu.KregSammansattUndersokning.KregIndividProv)
                .Where(i => i.AdwArtbestamning == art)?.Select(i => i.AdwMetodind.Konsfordelad);
            if (konsForArtIndprov != null)
            {
                vals.Add(konsForArtIndprov.Value);
            }
            vals.AddRange(konsForArtSammansattIndprov);
            // A conflict needs at least one true and one false flag. All false, all true, or no
            // flags at all return false.
            if (vals.Any(k => k))
            {
                return vals.Any(k => !k);
            }
            return false;
        }

        /// <summary>
        /// Determines whether or not the specific fiske is gender distributed for the sent art.
        /// </summary>
        private bool FiskeIsGenderDistributed(KregFiske fiske, AdwArtbestamning art)
        {
            // For a collecting fiske the first composite survey for the species decides, and for
            // any other fiske the first own sample decides. A matching entry must exist, since
            // First throws otherwise. If KregIndividProver is null, the == true comparison yields
            // false.
            return fiske.InsamlingsFiske
                ? fiske.KregFiskeSamannasattUndersokning.First(fsu => fsu.KregSammansattUndersokning.KregIndividProv.AdwArtbestamning == art).KregSammansattUndersokning.KregIndividProv.AdwMetodind.Konsfordelad
                : fiske.KregIndividProver?.First(i => i.AdwArtbestamning == art).AdwMetodind.Konsfordelad == true;
        }

    }
}
