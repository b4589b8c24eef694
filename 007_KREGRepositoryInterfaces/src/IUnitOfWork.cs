/*
 * Groups data access for the KREG database behind one interface. It exposes a KregDbContext, and
 * one generic IRepository per entity type: Adw lookup and admin types, and Kreg registration
 * types. It also declares Complete to save pending changes and several Reload methods. Callers
 * reach each entity set through its property, then call Complete to write their edits.
 */
using KREG.DataLayer.Context;
using KREG.Models;
using System;

namespace KREG.Repository.Interfaces;

/// <summary>
/// Because the interface inherits IDisposable, code that obtains an instance should dispose it, for
/// example with a using block, when its work is done; what disposal releases is up to the
/// implementing class.
/// </summary>
public interface IUnitOfWork : IDisposable
{
    /// <summary>
    /// Exposes the KregDbContext itself, so callers can reach the data layer directly as well as
    /// through the typed repositories below; like every member here, it is a get-only property.
    /// </summary>
    KregDbContext Context { get; }

    //-- Admin
    IRepository<AdwPerson> AdwPerson { get; }
    /// <summary>
    /// Each repository is a get-only property typed by its entity, so adding a table means adding a
    /// property here and in every implementing class.
    /// </summary>
    IRepository<AdwRoll> AdwRoll { get; }
    IRepository<AdwArea> AdwArea { get; }
    IRepository<AdwFangstomrade> AdwFangstomrade { get; }
    IRepository<AdwStation> AdwStation { get; }
    IRepository<AdwSyfte> AdwSyfte { get; }

    //-- Gear
    IRepository<AdwRedskapsgrundtyp> AdwRedskapgrundtyp { get; }
    IRepository<AdwRedskaptyp> AdwRedskaptyp { get; }
    IRepository<AdwRedskap> AdwRedskap { get; }
    IRepository<AdwRedskapsdetaljniva> AdwRedskapsdetaljniva { get; }

    //-- Fiske
    IRepository<AdwLangdstandard> AdwLangdstandard { get; }
    IRepository<AdwProgram> AdwProgram { get; }
    IRepository<AdwTidtyp> AdwTidtyp { get; }

    //-- Fångst
    IRepository<AdwFiske> AdwFiske { get; }
    IRepository<AdwFisketyp> AdwFisketyp { get; }

    //-- Individprov
    IRepository<AdwRedskapsdetalj> AdwRedskapsdetalj { get; }
    IRepository<AdwUndersokplan> AdwUndersokplan { get; }
    IRepository<AdwKonserveringsmetod> AdwKonserveringsmetod { get; }
    IRepository<AdwOrsak> AdwOrsak { get; }

    //-- Skadetyper mm.
    IRepository<AdwSymptomsjukdom> AdwSymptomsjukdom { get; }
    IRepository<AdwSkadetyp> AdwSkadetyp { get; }
    IRepository<AdwStorningstyp> AdwStorningstyp { get; }
    /// <summary>
    /// Property AdwFangsttyp returns the repository for type AdwFangstyp; the two spellings differ,
    /// so search by both when tracing usages.
    /// </summary>
    IRepository<AdwFangstyp> AdwFangsttyp { get; }
    IRepository<AdwOmgivningsdatatyp> AdwOmgivningsdatatyp { get; }

    // OM
    IRepository<AdwArtbestamning> AdwArtbestamning { get; }

    //-- Ålder
    IRepository<AdwAldersstruktur> AdwAldersstruktur { get; }
    IRepository<AdwAldersstrukturKombination> AdwAldersstrukturKombination { get; }

    //-- Vegetation
    IRepository<AdwVegetationArt> AdwVegetationArt { get; }
    IRepository<AdwVegetationArtLista> AdwVegetationArtLista { get; }
    /// <summary>
    /// The property name AdwVegetationsArtListaOmrade differs from its entity type
    /// AdwVegetationslistaOmrade.
    /// </summary>
    IRepository<AdwVegetationslistaOmrade> AdwVegetationsArtListaOmrade { get; }

    //
    // Registering tables
    //
    IRepository<KregFiske> KregFiske { get; }
    IRepository<KregDbinfo> KregDbinfo { get; }
    IRepository<KregObservation> KregObservation { get; }
    IRepository<KregOmgivningsData> KregOmgivningsData { get; }
    IRepository<KregOmgivningsDataParameter> KregOmgivningsDataParameter { get; }
    IRepository<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkada { get; }
    IRepository<KregOmgivningsStorning> KregOmgivningsStorning { get; }
    IRepository<KregOmgivningsLista> KregOmgivningsLista { get; }
    IRepository<KregResa> KregResa { get; }
    IRepository<KregUndanlagdaLangdklasser> KregUndanlagdaLangdklasser { get; }
    IRepository<KregIndividProv> KregIndividProv { get; }
    IRepository<KregIndivid> KregIndivid { get; }
    IRepository<KregKommentar> KregKommentar { get; }
    IRepository<KregBiologisktProv> KregBiologisktProv { get; }
    IRepository<KregBifangst> KregBifangst { get; }
    IRepository<KregBiologiskLangdklass> KregBiologiskLangdklass { get; }
    IRepository<KregBiologiskSkada> KregBiologisktSkada { get; }
    IRepository<KregBiologisktSjuk> KregBiologisktSjuk { get; }
    IRepository<KregBatch> KregBatch { get; }

    // -------
    // Metod
    // -------



    IRepository<AdwKon> AdwKon { get; }
    IRepository<AdwIndProvMalbild> AdwIndProvMalbild { get; }
    IRepository<AdwMetodind> AdwMetodInd { get; }
    IRepository<AdwIndProvtyp> AdwIndProvtyp { get; }
    IRepository<AdwKvalitetsFragor> AdwKvalitetsFragor { get; }
    IRepository<KregMalbild> KregMalbild { get; }
    IRepository<AdwFiskeMall> AdwFiskeMall { get; }
    IRepository<AdwGonadstatusTyp> AdwGonadstatusTyp { get; }
    IRepository<AdwGonadstatus> AdwGonadstatus { get; }
    IRepository<KregReseObservation> KregReseObservation { get; }

    //-- Artlistor
    IRepository<AdwArtlistaOmrade> AdwArtlistaOmraden { get; }
    IRepository<AdwArtlista> AdwArtlistor { get; }
    IRepository<AdwMetodProvtypSortering> AdwMetodProvtypSortering { get; }

    //-- Vegetation
    IRepository<AdwVegetationKarteringsmetod> AdwVegetationKarteringsmetod { get; }
    IRepository<AdwVegetationInventeringsmetod> AdwVegetationInventeringsmetod { get; }
    IRepository<AdwPavextAlgtyp> AdwPavextAlgtyp { get; }
    IRepository<KregOmgivningsVegetation> KregOmgivningsVegetation { get; }
    IRepository<KregOmgivningsSubstrat> KregOmgivningsSubstrat { get; }
    IRepository<KregSammansattUndersokning> KregSammansattUndersokning { get; }
    /// <summary>
    /// Property KregFiskeSammansattUndersokning serves entity type
    /// KregFiskeSammanasattUndersokning, whose name is spelled differently.
    /// </summary>
    IRepository<KregFiskeSammanasattUndersokning> KregFiskeSammansattUndersokning { get; }
    IRepository<KregTotalmalbild> KregTotalmalbilder { get; }
    IRepository<AdwArtvikt> AdwArtvikt { get; }
    IRepository<AdwArsUndersokning> AdwArsUndersokning { get; }
    /// <summary>
    /// The property is spelled AdwVegatationTackningTyp while its type is AdwVegetationTackningTyp.
    /// </summary>
    IRepository<AdwVegetationTackningTyp> AdwVegatationTackningTyp { get; }

    IRepository<KregMostFrequentArts> KregMostFrequentArts { get; }
    IRepository<KregMostFrequentVegArts> KregMostFrequentVegArts { get; }

    #region -------- METHODS -------

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <returns>The number of objects written to the underlying database.</returns>
    int Complete();

    /// <summary>
    /// Takes no arguments, so what gets reloaded is decided wholly by the implementation; the
    /// meaning of the returned int is not documented here, unlike the return value of Complete.
    /// </summary>
    int Reload();


    /// <summary>
    /// Narrower than Reload in name only; which KregIndividProv rows are refreshed, and what the
    /// int counts, depend on the implementing class.
    /// </summary>
    int ReloadKregIndividProv();

    int ReloadKregBioProv();

    /// <summary>
    /// Like the other reload methods, it takes no filter, so callers cannot limit which
    /// KregReseObservation rows it touches.
    /// </summary>
    int ReloadKregReseObservationer();


    #endregion
}
