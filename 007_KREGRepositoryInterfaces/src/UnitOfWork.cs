/*
 * Bundles one generic repository per entity set, all built over a single KregDbContext, and adds
 * the operations that act on that whole context: saving, reloading and disposal. Callers stage
 * adds and removals through whichever repository properties they need, then call Complete once to
 * write them all in one SaveChanges. The Reload methods refresh entities the shared tracker
 * already holds, either all of them or one entity type, and overwrite unsaved edits to them.
 * Dispose ends the context, and with it every repository, so it must come last.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using KREG.DataLayer.Context;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Repository;

/// <summary>
/// Every repository works on the one context given here, so Complete saves what any of them
/// staged. The program builds it once per database connection.
/// </summary>
public class UnitOfWork : IUnitOfWork
{
    /// <summary>
    /// Takes the concrete KregDbContext rather than a plain DbContext and hands that same instance
    /// to every repository; nothing here queries the database, since each Repository constructor
    /// only stores the context.
    /// </summary>
    public UnitOfWork(KregDbContext context)
    {
        // The repositories below receive the constructor parameter, not this property, so the
        // order of these assignments does not matter.
        Context = context;
        AdwPerson = new Repository<AdwPerson>(context);
        AdwRoll = new Repository<AdwRoll>(context);
        AdwArea = new Repository<AdwArea>(context);
        AdwFangstomrade = new Repository<AdwFangstomrade>(context);
        AdwStation = new Repository<AdwStation>(context);
        AdwSyfte = new Repository<AdwSyfte>(context);
        // Several property names here differ in spelling or number from their entity types, for
        // example AdwRedskapgrundtyp for AdwRedskapsgrundtyp, AdwFangsttyp for AdwFangstyp,
        // KregBiologisktSkada for KregBiologiskSkada and KregTotalmalbilder for KregTotalmalbild,
        // so find a repository by its generic type argument rather than by guessing the name.
        AdwRedskapgrundtyp = new Repository<AdwRedskapsgrundtyp>(context);
        AdwRedskaptyp = new Repository<AdwRedskaptyp>(context);
        AdwRedskap = new Repository<AdwRedskap>(context);
        AdwRedskapsdetaljniva = new Repository<AdwRedskapsdetaljniva>(context);
        AdwLangdstandard = new Repository<AdwLangdstandard>(context);
        AdwProgram = new Repository<AdwProgram>(context);
        AdwTidtyp = new Repository<AdwTidtyp>(context);
        AdwFiske = new Repository<AdwFiske>(context);
        AdwFisketyp = new Repository<AdwFisketyp>(context);
        AdwRedskapsdetalj = new Repository<AdwRedskapsdetalj>(context);
        AdwUndersokplan = new Repository<AdwUndersokplan>(context);
        AdwKonserveringsmetod = new Repository<AdwKonserveringsmetod>(context);
        AdwOrsak = new Repository<AdwOrsak>(context);
        AdwSymptomsjukdom = new Repository<AdwSymptomsjukdom>(context);
        AdwSkadetyp = new Repository<AdwSkadetyp>(context);
        AdwStorningstyp = new Repository<AdwStorningstyp>(context);
        AdwFangsttyp = new Repository<AdwFangstyp>(context);
        AdwOmgivningsdatatyp = new Repository<AdwOmgivningsdatatyp>(context);
        AdwArtbestamning = new Repository<AdwArtbestamning>(context);
        AdwAldersstruktur = new Repository<AdwAldersstruktur>(context);
        AdwAldersstrukturKombination = new Repository<AdwAldersstrukturKombination>(context);
        AdwVegetationArt = new Repository<AdwVegetationArt>(context);
        AdwVegetationArtLista = new Repository<AdwVegetationArtLista>(context);
        AdwVegetationsArtListaOmrade = new Repository<AdwVegetationslistaOmrade>(context);
        // Adding a KregFiske through this repository and its KregObservation rows through another
        // one still ends up in the same SaveChanges, because both stage into one context.
        KregFiske = new Repository<KregFiske>(context);
        KregDbinfo = new Repository<KregDbinfo>(context);
        KregObservation = new Repository<KregObservation>(context);
        KregOmgivningsData = new Repository<KregOmgivningsData>(context);
        KregOmgivningsDataParameter = new Repository<KregOmgivningsDataParameter>(context);
        KregOmgivningsRedskapSkada = new Repository<KregOmgivningsRedskapSkada>(context);
        KregOmgivningsStorning = new Repository<KregOmgivningsStorning>(context);
        KregOmgivningsLista = new Repository<KregOmgivningsLista>(context);
        KregResa = new Repository<KregResa>(context);
        KregUndanlagdaLangdklasser = new Repository<KregUndanlagdaLangdklasser>(context);
        KregIndividProv = new Repository<KregIndividProv>(context);
        KregIndivid = new Repository<KregIndivid>(context);
        KregKommentar = new Repository<KregKommentar>(context);
        KregBiologisktProv = new Repository<KregBiologisktProv>(context);
        KregBifangst = new Repository<KregBifangst>(context);
        KregBiologiskLangdklass = new Repository<KregBiologiskLangdklass>(context);
        KregBiologisktSkada = new Repository<KregBiologiskSkada>(context);
        KregBiologisktSjuk = new Repository<KregBiologisktSjuk>(context);
        KregBatch = new Repository<KregBatch>(context);
        AdwKon = new Repository<AdwKon>(context);
        AdwIndProvMalbild = new Repository<AdwIndProvMalbild>(context);
        AdwMetodInd = new Repository<AdwMetodind>(context);
        AdwIndProvtyp = new Repository<AdwIndProvtyp>(context);
        AdwKvalitetsFragor = new Repository<AdwKvalitetsFragor>(context);
        KregMalbild = new Repository<KregMalbild>(context);
        AdwFiskeMall = new Repository<AdwFiskeMall>(context);
        AdwGonadstatusTyp = new Repository<AdwGonadstatusTyp>(context);
        AdwGonadstatus = new Repository<AdwGonadstatus>(context);
        KregReseObservation = new Repository<KregReseObservation>(context);
        AdwArtlistaOmraden = new Repository<AdwArtlistaOmrade>(context);
        AdwArtlistor = new Repository<AdwArtlista>(context);
        AdwMetodProvtypSortering = new Repository<AdwMetodProvtypSortering>(context);
        AdwVegetationKarteringsmetod = new Repository<AdwVegetationKarteringsmetod>(context);
        AdwVegetationInventeringsmetod = new Repository<AdwVegetationInventeringsmetod>(context);
        AdwPavextAlgtyp = new Repository<AdwPavextAlgtyp>(context);
        KregOmgivningsVegetation = new Repository<KregOmgivningsVegetation>(context);
        KregOmgivningsSubstrat = new Repository<KregOmgivningsSubstrat>(context);
        KregSammansattUndersokning = new Repository<KregSammansattUndersokning>(context);
        KregFiskeSammansattUndersokning = new Repository<KregFiskeSammanasattUndersokning>(context);
        KregTotalmalbilder = new Repository<KregTotalmalbild>(context);
        AdwArtvikt = new Repository<AdwArtvikt>(context);
        AdwArsUndersokning = new Repository<AdwArsUndersokning>(context);
        AdwVegatationTackningTyp = new Repository<AdwVegetationTackningTyp>(context);
        KregMostFrequentArts = new Repository<KregMostFrequentArts>(context);
        // Every property is assigned exactly once in this constructor; a new entity set needs a
        // line here and a matching property below, or its getter-only property stays null.
        KregMostFrequentVegArts = new Repository<KregMostFrequentVegArts>(context);
    }

    /// <summary>
    /// Exposed publicly, so callers can query or change the context directly; such changes share
    /// the repositories' tracker and are saved by the same Complete.
    /// </summary>
    public KregDbContext Context { get; }

    /// <summary>
    /// Getter-only, so a repository instance never changes during the unit of work's life and
    /// callers may keep a reference to it.
    /// </summary>
    public IRepository<AdwPerson> AdwPerson { get; }
    public IRepository<AdwRoll> AdwRoll { get; }
    public IRepository<AdwArea> AdwArea { get; }
    public IRepository<AdwFangstomrade> AdwFangstomrade { get; }
    public IRepository<AdwStation> AdwStation { get; }
    public IRepository<AdwSyfte> AdwSyfte { get; }
    public IRepository<AdwRedskapsgrundtyp> AdwRedskapgrundtyp { get; }
    public IRepository<AdwRedskaptyp> AdwRedskaptyp { get; }
    public IRepository<AdwRedskap> AdwRedskap { get; }
    public IRepository<AdwRedskapsdetaljniva> AdwRedskapsdetaljniva { get; }
    public IRepository<AdwLangdstandard> AdwLangdstandard { get; }
    public IRepository<AdwProgram> AdwProgram { get; }
    public IRepository<AdwTidtyp> AdwTidtyp { get; }
    public IRepository<AdwFiske> AdwFiske { get; }
    public IRepository<AdwFisketyp> AdwFisketyp { get; }
    public IRepository<AdwRedskapsdetalj> AdwRedskapsdetalj { get; }
    public IRepository<AdwUndersokplan> AdwUndersokplan { get; }
    public IRepository<AdwKonserveringsmetod> AdwKonserveringsmetod { get; }
    public IRepository<AdwOrsak> AdwOrsak { get; }
    public IRepository<AdwSymptomsjukdom> AdwSymptomsjukdom { get; }
    public IRepository<AdwSkadetyp> AdwSkadetyp { get; }
    public IRepository<AdwStorningstyp> AdwStorningstyp { get; }
    public IRepository<AdwFangstyp> AdwFangsttyp { get; }
    public IRepository<AdwOmgivningsdatatyp> AdwOmgivningsdatatyp { get; }
    public IRepository<AdwArtbestamning> AdwArtbestamning { get; }
    public IRepository<AdwAldersstruktur> AdwAldersstruktur { get; }
    public IRepository<AdwAldersstrukturKombination> AdwAldersstrukturKombination { get; }
    public IRepository<AdwVegetationArt> AdwVegetationArt { get; }
    public IRepository<AdwVegetationArtLista> AdwVegetationArtLista { get; }
    public IRepository<AdwVegetationslistaOmrade> AdwVegetationsArtListaOmrade { get; }
    public IRepository<KregFiske> KregFiske { get; }
    public IRepository<KregDbinfo> KregDbinfo { get; }
    public IRepository<KregObservation> KregObservation { get; }
    public IRepository<KregOmgivningsData> KregOmgivningsData { get; }
    public IRepository<KregOmgivningsDataParameter> KregOmgivningsDataParameter { get; }
    public IRepository<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkada { get; }
    public IRepository<KregOmgivningsStorning> KregOmgivningsStorning { get; }
    public IRepository<KregOmgivningsLista> KregOmgivningsLista { get; }
    public IRepository<KregResa> KregResa { get; }
    public IRepository<KregUndanlagdaLangdklasser> KregUndanlagdaLangdklasser { get; }
    public IRepository<KregIndividProv> KregIndividProv { get; }
    public IRepository<KregIndivid> KregIndivid { get; }
    public IRepository<KregKommentar> KregKommentar { get; }
    public IRepository<KregBiologisktProv> KregBiologisktProv { get; }
    public IRepository<KregBifangst> KregBifangst { get; }
    public IRepository<KregBiologiskLangdklass> KregBiologiskLangdklass { get; }
    public IRepository<KregBiologiskSkada> KregBiologisktSkada { get; }
    public IRepository<KregBiologisktSjuk> KregBiologisktSjuk { get; }
    public IRepository<KregBatch> KregBatch { get; }
    public IRepository<AdwKon> AdwKon { get; }
    public IRepository<AdwIndProvMalbild> AdwIndProvMalbild { get; }
    public IRepository<AdwMetodind> AdwMetodInd { get; }
    public IRepository<AdwIndProvtyp> AdwIndProvtyp { get; }
    public IRepository<AdwKvalitetsFragor> AdwKvalitetsFragor { get; }
    public IRepository<KregMalbild> KregMalbild { get; }
    public IRepository<AdwFiskeMall> AdwFiskeMall { get; }
    public IRepository<AdwGonadstatusTyp> AdwGonadstatusTyp { get; }
    public IRepository<AdwGonadstatus> AdwGonadstatus { get; }
    public IRepository<KregReseObservation> KregReseObservation { get; }
    public IRepository<AdwArtlistaOmrade> AdwArtlistaOmraden { get; }
    public IRepository<AdwArtlista> AdwArtlistor { get; }
    public IRepository<AdwMetodProvtypSortering> AdwMetodProvtypSortering { get; }
    public IRepository<AdwVegetationKarteringsmetod> AdwVegetationKarteringsmetod { get; }
    public IRepository<AdwVegetationInventeringsmetod> AdwVegetationInventeringsmetod { get; }
    public IRepository<AdwPavextAlgtyp> AdwPavextAlgtyp { get; }
    public IRepository<KregOmgivningsVegetation> KregOmgivningsVegetation { get; }
    public IRepository<KregOmgivningsSubstrat> KregOmgivningsSubstrat { get; }
    public IRepository<KregSammansattUndersokning> KregSammansattUndersokning { get; }
    public IRepository<KregFiskeSammanasattUndersokning> KregFiskeSammansattUndersokning { get; }
    public IRepository<KregTotalmalbild> KregTotalmalbilder { get; }
    public IRepository<AdwArtvikt> AdwArtvikt { get; }
    public IRepository<AdwArsUndersokning> AdwArsUndersokning { get; }
    public IRepository<AdwVegetationTackningTyp> AdwVegatationTackningTyp { get; }
    public IRepository<KregMostFrequentArts> KregMostFrequentArts { get; }
    public IRepository<KregMostFrequentVegArts> KregMostFrequentVegArts { get; }

    /// <summary>
    /// Returns the count of entries SaveChanges wrote, 0 when nothing was staged. Exceptions from
    /// the save, such as a failed update, are not caught here and reach the caller.
    /// </summary>
    public int Complete() => Context.SaveChanges();

    /// <summary>
    /// Reloads every tracked entity from the database and returns how many were reloaded. New,
    /// unsaved entities have no row to reload and are left as they are.
    /// </summary>
    public int Reload() => Reload(Context.ChangeTracker.Entries());

    /// <summary>
    /// Only KregIndividProv entities are refreshed, and entities related to them stay as they are.
    /// If the tracker holds three KregIndividProv, one of them newly added, plus ten other
    /// entities, this reloads two and returns 2.
    /// </summary>
    public int ReloadKregIndividProv() => Reload(Context.ChangeTracker.Entries().Where(e => e.Entity is KregIndividProv));

    /// <summary>
    /// Same filter as above, for KregBiologisktProv.
    /// </summary>
    public int ReloadKregBioProv() => Reload(Context.ChangeTracker.Entries().Where(e => e.Entity is KregBiologisktProv));

    /// <summary>
    /// Same, for KregReseObservation; entities related to it are not refreshed.
    /// </summary>
    public int ReloadKregReseObservationer() => Reload(Context.ChangeTracker.Entries().Where(e => e.Entity is KregReseObservation));

    /// <summary>
    /// Shared by every public reload: the caller's filter chooses which entries, and this method
    /// drops those that cannot be reloaded and counts the rest.
    /// </summary>
    private static int Reload(IEnumerable<DbEntityEntry> entries)
    {
        // Added entries have no database row yet, so they are skipped; every other state passes,
        // including Modified, whose unsaved edits the reload overwrites. ToList fixes the set
        // before any reload runs, so the returned count is exactly the number of entries reloaded.
        var toReload = entries.Where(e => e.State != EntityState.Added).ToList();
        // Each Reload runs its own query, so reloading 200 tracked entities costs 200 round trips
        // to the database.
        toReload.ForEach(e => e.Reload());
        return toReload.Count;
    }

    /// <summary>
    /// Disposes the context that all repositories share, so any repository call or Complete made
    /// afterwards throws.
    /// </summary>
    public void Dispose() => Context.Dispose();
}
