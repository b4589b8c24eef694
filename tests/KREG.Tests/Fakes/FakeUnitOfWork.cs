/*
 * Hands out one FakeRepository per entity type, made on first request and then kept. Items a test
 * adds through Repo<T>() are therefore the items a service sees through the matching IUnitOfWork
 * property. Every property goes through Repo<T>(), so it is the only place repositories are made.
 * Complete counts calls so a test can assert that a save was requested. The reload methods and
 * Dispose do nothing, leaving the lists as they are.
 */
using System;
using System.Collections.Generic;
using KREG.DataLayer.Context;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Tests.Fakes;

/// <summary>
/// IUnitOfWork over FakeRepository instances, one per entity type, shared with services built
/// from Repo&lt;T&gt;(). There is no context; Complete only counts its calls.
/// </summary>
public class FakeUnitOfWork : IUnitOfWork
{
    /// <summary>
    /// Maps each entity type to its repository, stored as object. Because the key is the type
    /// itself, the cast back in Repo&lt;T&gt; always matches.
    /// </summary>
    private readonly Dictionary<Type, object> repos = new Dictionary<Type, object>();

    /// <summary>
    /// The number of Complete calls since construction. Nothing is persisted, so tests read this to
    /// see whether a save was requested.
    /// </summary>
    public int Completed { get; private set; }

    /// <summary>
    /// The key is used only when the repository is first made.
    /// </summary>
    public FakeRepository<T> Repo<T>(Func<T, int> key = null) where T : class
    {
        // A property read creates the repository with the default Id key. So a test needing
        // another key must call Repo<T>(key) before any code touches that type; a key passed later
        // is ignored. The default key reads an Id property by reflection, which throws on Get for
        // a type without one.
        if (!repos.TryGetValue(typeof(T), out var repo))
            repos[typeof(T)] = repo = new FakeRepository<T>(key);
        return (FakeRepository<T>)repo;
    }

    /// <summary>
    /// A service that reaches for the context here gets null.
    /// </summary>
    public KregDbContext Context => null;

    /// <summary>
    /// Property names follow IUnitOfWork and sometimes differ from the entity type name. The
    /// repository is chosen by type alone.
    /// </summary>
    public IRepository<AdwPerson> AdwPerson => Repo<AdwPerson>();
    public IRepository<AdwRoll> AdwRoll => Repo<AdwRoll>();
    public IRepository<AdwArea> AdwArea => Repo<AdwArea>();
    public IRepository<AdwFangstomrade> AdwFangstomrade => Repo<AdwFangstomrade>();
    public IRepository<AdwStation> AdwStation => Repo<AdwStation>();
    public IRepository<AdwSyfte> AdwSyfte => Repo<AdwSyfte>();
    /// <summary>
    /// AdwRedskapgrundtyp serves type AdwRedskapsgrundtyp, so seed it through
    /// Repo&lt;AdwRedskapsgrundtyp&gt;().
    /// </summary>
    public IRepository<AdwRedskapsgrundtyp> AdwRedskapgrundtyp => Repo<AdwRedskapsgrundtyp>();
    public IRepository<AdwRedskaptyp> AdwRedskaptyp => Repo<AdwRedskaptyp>();
    public IRepository<AdwRedskap> AdwRedskap => Repo<AdwRedskap>();
    public IRepository<AdwRedskapsdetaljniva> AdwRedskapsdetaljniva => Repo<AdwRedskapsdetaljniva>();
    public IRepository<AdwLangdstandard> AdwLangdstandard => Repo<AdwLangdstandard>();
    public IRepository<AdwProgram> AdwProgram => Repo<AdwProgram>();
    public IRepository<AdwTidtyp> AdwTidtyp => Repo<AdwTidtyp>();
    public IRepository<AdwFiske> AdwFiske => Repo<AdwFiske>();
    public IRepository<AdwFisketyp> AdwFisketyp => Repo<AdwFisketyp>();
    public IRepository<AdwRedskapsdetalj> AdwRedskapsdetalj => Repo<AdwRedskapsdetalj>();
    public IRepository<AdwUndersokplan> AdwUndersokplan => Repo<AdwUndersokplan>();
    public IRepository<AdwKonserveringsmetod> AdwKonserveringsmetod => Repo<AdwKonserveringsmetod>();
    public IRepository<AdwOrsak> AdwOrsak => Repo<AdwOrsak>();
    public IRepository<AdwSymptomsjukdom> AdwSymptomsjukdom => Repo<AdwSymptomsjukdom>();
    public IRepository<AdwSkadetyp> AdwSkadetyp => Repo<AdwSkadetyp>();
    public IRepository<AdwStorningstyp> AdwStorningstyp => Repo<AdwStorningstyp>();
    /// <summary>
    /// AdwFangsttyp serves type AdwFangstyp; seed it through Repo&lt;AdwFangstyp&gt;().
    /// </summary>
    public IRepository<AdwFangstyp> AdwFangsttyp => Repo<AdwFangstyp>();
    public IRepository<AdwOmgivningsdatatyp> AdwOmgivningsdatatyp => Repo<AdwOmgivningsdatatyp>();
    public IRepository<AdwArtbestamning> AdwArtbestamning => Repo<AdwArtbestamning>();
    public IRepository<AdwAldersstruktur> AdwAldersstruktur => Repo<AdwAldersstruktur>();
    public IRepository<AdwAldersstrukturKombination> AdwAldersstrukturKombination => Repo<AdwAldersstrukturKombination>();
    public IRepository<AdwVegetationArt> AdwVegetationArt => Repo<AdwVegetationArt>();
    public IRepository<AdwVegetationArtLista> AdwVegetationArtLista => Repo<AdwVegetationArtLista>();
    /// <summary>
    /// AdwVegetationsArtListaOmrade serves type AdwVegetationslistaOmrade.
    /// </summary>
    public IRepository<AdwVegetationslistaOmrade> AdwVegetationsArtListaOmrade => Repo<AdwVegetationslistaOmrade>();
    public IRepository<KregFiske> KregFiske => Repo<KregFiske>();
    public IRepository<KregDbinfo> KregDbinfo => Repo<KregDbinfo>();
    public IRepository<KregObservation> KregObservation => Repo<KregObservation>();
    public IRepository<KregOmgivningsData> KregOmgivningsData => Repo<KregOmgivningsData>();
    public IRepository<KregOmgivningsDataParameter> KregOmgivningsDataParameter => Repo<KregOmgivningsDataParameter>();
    public IRepository<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkada => Repo<KregOmgivningsRedskapSkada>();
    public IRepository<KregOmgivningsStorning> KregOmgivningsStorning => Repo<KregOmgivningsStorning>();
    public IRepository<KregOmgivningsLista> KregOmgivningsLista => Repo<KregOmgivningsLista>();
    public IRepository<KregResa> KregResa => Repo<KregResa>();
    public IRepository<KregUndanlagdaLangdklasser> KregUndanlagdaLangdklasser => Repo<KregUndanlagdaLangdklasser>();
    public IRepository<KregIndividProv> KregIndividProv => Repo<KregIndividProv>();
    public IRepository<KregIndivid> KregIndivid => Repo<KregIndivid>();
    public IRepository<KregKommentar> KregKommentar => Repo<KregKommentar>();
    public IRepository<KregBiologisktProv> KregBiologisktProv => Repo<KregBiologisktProv>();
    public IRepository<KregBifangst> KregBifangst => Repo<KregBifangst>();
    public IRepository<KregBiologiskLangdklass> KregBiologiskLangdklass => Repo<KregBiologiskLangdklass>();
    /// <summary>
    /// KregBiologisktSkada serves type KregBiologiskSkada.
    /// </summary>
    public IRepository<KregBiologiskSkada> KregBiologisktSkada => Repo<KregBiologiskSkada>();
    public IRepository<KregBiologisktSjuk> KregBiologisktSjuk => Repo<KregBiologisktSjuk>();
    public IRepository<KregBatch> KregBatch => Repo<KregBatch>();
    public IRepository<AdwKon> AdwKon => Repo<AdwKon>();
    public IRepository<AdwIndProvMalbild> AdwIndProvMalbild => Repo<AdwIndProvMalbild>();
    public IRepository<AdwMetodind> AdwMetodInd => Repo<AdwMetodind>();
    public IRepository<AdwIndProvtyp> AdwIndProvtyp => Repo<AdwIndProvtyp>();
    public IRepository<AdwKvalitetsFragor> AdwKvalitetsFragor => Repo<AdwKvalitetsFragor>();
    public IRepository<KregMalbild> KregMalbild => Repo<KregMalbild>();
    public IRepository<AdwFiskeMall> AdwFiskeMall => Repo<AdwFiskeMall>();
    public IRepository<AdwGonadstatusTyp> AdwGonadstatusTyp => Repo<AdwGonadstatusTyp>();
    public IRepository<AdwGonadstatus> AdwGonadstatus => Repo<AdwGonadstatus>();
    public IRepository<KregReseObservation> KregReseObservation => Repo<KregReseObservation>();
    /// <summary>
    /// The plural names AdwArtlistaOmraden and AdwArtlistor serve the singular types.
    /// </summary>
    public IRepository<AdwArtlistaOmrade> AdwArtlistaOmraden => Repo<AdwArtlistaOmrade>();
    public IRepository<AdwArtlista> AdwArtlistor => Repo<AdwArtlista>();
    public IRepository<AdwMetodProvtypSortering> AdwMetodProvtypSortering => Repo<AdwMetodProvtypSortering>();
    public IRepository<AdwVegetationKarteringsmetod> AdwVegetationKarteringsmetod => Repo<AdwVegetationKarteringsmetod>();
    public IRepository<AdwVegetationInventeringsmetod> AdwVegetationInventeringsmetod => Repo<AdwVegetationInventeringsmetod>();
    public IRepository<AdwPavextAlgtyp> AdwPavextAlgtyp => Repo<AdwPavextAlgtyp>();
    public IRepository<KregOmgivningsVegetation> KregOmgivningsVegetation => Repo<KregOmgivningsVegetation>();
    public IRepository<KregOmgivningsSubstrat> KregOmgivningsSubstrat => Repo<KregOmgivningsSubstrat>();
    public IRepository<KregSammansattUndersokning> KregSammansattUndersokning => Repo<KregSammansattUndersokning>();
    /// <summary>
    /// KregFiskeSammansattUndersokning serves type KregFiskeSammanasattUndersokning, which is
    /// spelled differently.
    /// </summary>
    public IRepository<KregFiskeSammanasattUndersokning> KregFiskeSammansattUndersokning => Repo<KregFiskeSammanasattUndersokning>();
    public IRepository<KregTotalmalbild> KregTotalmalbilder => Repo<KregTotalmalbild>();
    public IRepository<AdwArtvikt> AdwArtvikt => Repo<AdwArtvikt>();
    public IRepository<AdwArsUndersokning> AdwArsUndersokning => Repo<AdwArsUndersokning>();
    /// <summary>
    /// AdwVegatationTackningTyp serves type AdwVegetationTackningTyp.
    /// </summary>
    public IRepository<AdwVegetationTackningTyp> AdwVegatationTackningTyp => Repo<AdwVegetationTackningTyp>();
    public IRepository<KregMostFrequentArts> KregMostFrequentArts => Repo<KregMostFrequentArts>();
    public IRepository<KregMostFrequentVegArts> KregMostFrequentVegArts => Repo<KregMostFrequentVegArts>();

    /// <summary>
    /// The prefix increment returns the new count, so the first call returns 1 and each later call
    /// one more.
    /// </summary>
    public int Complete() => ++Completed;
    /// <summary>
    /// Reloads return 0 and leave every list untouched, so changes made to items stay visible after
    /// a reload.
    /// </summary>
    public int Reload() => 0;
    public int ReloadKregIndividProv() => 0;
    public int ReloadKregBioProv() => 0;
    public int ReloadKregReseObservationer() => 0;
    /// <summary>
    /// There is nothing to release; the repositories stay usable after Dispose.
    /// </summary>
    public void Dispose() { }
}
