/*
 * Refreshes the local KREG database's reference tables from an AquaDW database and backs up the
 * old database first. Update runs a fixed sequence. It backs the current database up to a file,
 * reads the AquaDW tables into the in-memory new* lists, empties the local Kreg and Adw tables,
 * writes the lists back, adds developer accounts and stamps the update time. The new* fields carry
 * data from ImportAquaDw to BuildLocalDb, so the two must run in that order on the same instance.
 * Each step reports progress by pushing text onto a ConcurrentStack shared with the caller, and
 * each commits through the shared UnitOfWork's Complete.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.ImportExport.AquaDW.LookupImports;
using KREG.Services.Interfaces;

#endregion

namespace KREG.Services.ImportExport.AquaDW
{
    /// <summary>
    /// Holds two connections. ConnectionString is the AquaDW source that the lookup importers read
    /// from, and KregCurrentConnectionString is the local database that is backed up. Every other
    /// write goes through UnitOfWork.
    /// </summary>
    public class AquaDwImporter
    {
        /// <summary>
        /// Used only in the backup progress message, so that the backup file name shows on a line
        /// of its own.
        /// </summary>
        private const string NewLine = "\n";

        #region Private Properties

        /// <summary>
        /// Built once in the constructor by BuildConnectionStringForAdw and passed to every static
        /// *Import call in ImportAquaDw.
        /// </summary>
        private readonly string ConnectionString;
        /// <summary>
        /// Shared by reset, build, developer and timestamp steps. Pending changes are only written
        /// to the database when Complete is called.
        /// </summary>
        private readonly IUnitOfWork UnitOfWork;
        private readonly IAdwPersonService AdwPersonService;
        private readonly IAdwRollService AdwRollService;
        private readonly IKregDbInfoService KregDbInfoService;
        private readonly IKregBackupDatabaseService KregBackupDatabaseService;
        private readonly IKulService KulService;
        private readonly IKregAboutService KregAboutService;
        /// <summary>
        /// Given by the caller and used only by BackupExsistingDatabase as the database to copy.
        /// The AquaDW connection is built separately from settings.
        /// </summary>
        private readonly string KregCurrentConnectionString;

        #endregion

        #region New Data

        /// <summary>
        /// These lists stay null until ImportAquaDw fills them. BuildLocalDb passes them straight
        /// to AddRange, so it must not run before ImportAquaDw has completed on this instance.
        /// </summary>
        private List<AdwPerson> newPERSON;
        private List<AdwRoll> newROLL;
        private List<AdwArea> newAREA;
        private List<AdwFangstomrade> newFANGSTOMRADE;
        private List<AdwStation> newSTATION;
        private List<AdwSyfte> newSYFTE;
        private List<AdwRedskapsgrundtyp> newREDSKAPSGRUNDTYP;
        private List<AdwRedskaptyp> newREDSKAPTYP;
        private List<AdwRedskap> newREDSKAP;
        private List<AdwRedskapsdetalj> newREDSKAPSDETALJ;
        private List<AdwLangdstandard> newLANGDSTANDARD;
        private List<AdwProgram> newPROGRAM;
        private List<AdwTidtyp> newTIDTYP;
        private List<AdwFisketyp> newFISKETYP;
        private List<AdwRedskapsdetaljniva> newREDSKAPSDETALJNIVA;
        private List<AdwUndersokplan> newUNDERSOKPLAN;
        private List<AdwKonserveringsmetod> newKONSERVERINGSMETOD;
        private List<AdwOrsak> newORSAK;
        private List<AdwSymptomsjukdom> newSYMPTOMSJUKDOM;
        private List<AdwSkadetyp> newSKADETYP;
        private List<AdwStorningstyp> newSTORNINGSTYP;
        private List<AdwFangstyp> newFANGSTTYP;
        private List<AdwOmgivningsdatatyp> newOMGIVNINGSDATATYP;
        private List<AdwArtbestamning> newARTBESTAMNING;
        private List<AdwFiske> newFISKE;
        private List<AdwKon> newKON;
        private List<AdwIndProvMalbild> newIndProvMalbild;
        private List<AdwIndProvtyp> newIndProvtyp;
        private List<AdwMetodind> newMetodind;
        private List<AdwAldersstruktur> newAldersstruktur;
        /// <summary>
        /// Filled by ImportAquaDw and attached to the Aldersstruktur entries there. BuildLocalDb
        /// has no AddRange for this list of its own.
        /// </summary>
        private List<AdwAldersstrukturKombination> newaAdwAldersstrukturKombination;
        private List<AdwKvalitetsFragor> newAdwKvalitet;
        private List<AdwGonadstatusTyp> newGonadstatusTyp;
        private List<AdwGonadstatus> newGonadstatus;
        private List<AdwFiskeMall> newAdwFISKEMALL;
        private List<AdwArtlistaOmrade> newARTLISTAOMRADE;
        private List<AdwArtlista> newArtlista;
        private List<AdwMetodProvtypSortering> newAdwMetodProvtypSortering;
        private List<AdwVegetationArt> newVegataionArt;
        private List<AdwVegetationslistaOmrade> newAdwVegetationslistaOmrade;
        private List<AdwVegetationArtLista> newAdwVegetaionArtLista;
        private List<AdwVegetationKarteringsmetod> newVegetationKarteringsmetod;
        private List<AdwVegetationInventeringsmetod> newVegetationInventeringsmetod;
        private List<AdwPavextAlgtyp> newPavextAlgtyp;
        private List<AdwArtvikt> newArtVikter;
        private List<AdwArsUndersokning> newArsUndersokning;
        private List<AdwVegetationTackningTyp> newVegTackningTyp;

        #endregion

        /// <summary>
        /// Stores the services and builds the AquaDW connection string immediately. Settings must
        /// therefore be readable, and the stored credentials must decrypt, when the importer is
        /// constructed, not only when Update runs.
        /// </summary>
        public AquaDwImporter(IUnitOfWork unitOfWork, IAdwPersonService adwPersonService, IAdwRollService adwRollService,
            IKregDbInfoService kregDbInfoService, IKregBackupDatabaseService kregBackupDatabaseService, IKulService kulService,
            IKregAboutService kregAboutService, string kregCurrentConnectionString)
        {
            UnitOfWork = unitOfWork;
            AdwPersonService = adwPersonService;
            AdwRollService = adwRollService;
            KregDbInfoService = kregDbInfoService;
            KregBackupDatabaseService = kregBackupDatabaseService;
            KregCurrentConnectionString = kregCurrentConnectionString;
            KulService = kulService;
            KregAboutService = kregAboutService;
            ConnectionString = BuildConnectionStringForAdw();
        }

        /// <summary>
        /// Runs the whole refresh; the step order matters. Fetching from AquaDW happens before
        /// ResetLocalDb, so an exception while reading the source propagates before any local table
        /// is emptied. Backup catches its own exceptions, so a failed backup does not stop the
        /// update. Developers are added last, after BuildLocalDb has saved the imported roles and
        /// persons.
        /// </summary>
        public void Update(ConcurrentStack<string> loadStack)
        {
            // Copies the current local database to a file before anything is deleted.
            BackupExsistingDatabase(loadStack);
            // Only reads AquaDW into the new* fields; nothing local is changed here.
            ImportAquaDw(loadStack);
            // Removes all rows from the local Kreg and Adw tables and commits the removal. From
            // here on, the local data exists only in the backup file and the in-memory lists.
            ResetLocalDb(loadStack);
            BuildLocalDb(loadStack);
            AddDevelopers(loadStack);
            // Sets the timestamp on the object returned by GetCurrentDbInfo. The change is written
            // by the Complete call that follows.
            KregDbInfoService.GetCurrentDbInfo().DbUppdaterad = DateTime.Now;
            UnitOfWork.Complete();
            // Pushed last, so it is the top of the stack once Update returns normally.
            loadStack.Push("Uppdatering av referensdata och Backup av ursprunglig databas är klart!");
        }

        /// <summary>
        /// Adds each in-memory list to its repository, mostly one table per Complete, so a failure
        /// leaves the tables committed so far in place. The order keeps parents ahead of entries
        /// linked to them in ImportAquaDw. Roles come before persons, areas before Fangstomrade,
        /// and Fangstomrade before stations. Redskapsgrundtyp precedes Redskaptyp, which precedes
        /// Redskap and Redskapsdetalj. Some groups share one Complete, as noted below.
        /// </summary>
        private void BuildLocalDb(ConcurrentStack<string> loadStack)
        {
            loadStack.Push("Bygger lokal Databas...");
            loadStack.Push("Bygger tabeller för Åldersstruktur...");
            // Aldersstruktur entries go in first. The AldersstrukturKombination objects linked to
            // them in ImportAquaDw are not added through a separate AddRange.
            UnitOfWork.AdwAldersstruktur.AddRange(newAldersstruktur);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Roller...");
            // Roles are committed before persons; PersonImport.AddRollToPerson linked the persons
            // to these role objects.
            UnitOfWork.AdwRoll.AddRange(newROLL);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Personer...");
            UnitOfWork.AdwPerson.AddRange(newPERSON);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Area...");
            UnitOfWork.AdwArea.AddRange(newAREA);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Fångstområde...");
            // Follows Area, whose entries were attached to these Fangstomrade entries in memory.
            UnitOfWork.AdwFangstomrade.AddRange(newFANGSTOMRADE);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Stationer...");
            // Follows Fangstomrade, which StationImport linked to each station.
            UnitOfWork.AdwStation.AddRange(newSTATION);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller förr Syfte...");
            UnitOfWork.AdwSyfte.AddRange(newSYFTE);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Redskapsgrundtyp...");
            // Starts the Redskap chain in the same order it was linked in ImportAquaDw: grundtyp,
            // typ, redskap, detalj.
            UnitOfWork.AdwRedskapgrundtyp.AddRange(newREDSKAPSGRUNDTYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Redskapstyp...");
            UnitOfWork.AdwRedskaptyp.AddRange(newREDSKAPTYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Redskap...");
            UnitOfWork.AdwRedskap.AddRange(newREDSKAP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Redskapsdetalj...");
            UnitOfWork.AdwRedskapsdetalj.AddRange(newREDSKAPSDETALJ);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Längdstandard...");
            UnitOfWork.AdwLangdstandard.AddRange(newLANGDSTANDARD);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Program...");
            UnitOfWork.AdwProgram.AddRange(newPROGRAM);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Tidstyp...");
            UnitOfWork.AdwTidtyp.AddRange(newTIDTYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Fisketyp...");
            UnitOfWork.AdwFisketyp.AddRange(newFISKETYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Redskapsdetaljnivå...");
            UnitOfWork.AdwRedskapsdetaljniva.AddRange(newREDSKAPSDETALJNIVA);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Undersökningsplan...");
            UnitOfWork.AdwUndersokplan.AddRange(newUNDERSOKPLAN);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Konserveringsmetod...");
            UnitOfWork.AdwKonserveringsmetod.AddRange(newKONSERVERINGSMETOD);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Symptomsjukdom...");
            UnitOfWork.AdwSymptomsjukdom.AddRange(newSYMPTOMSJUKDOM);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Orsak...");
            UnitOfWork.AdwOrsak.AddRange(newORSAK);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Skadetyp...");
            UnitOfWork.AdwSkadetyp.AddRange(newSKADETYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Storningstyp...");
            UnitOfWork.AdwStorningstyp.AddRange(newSTORNINGSTYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Fangsttyp...");
            UnitOfWork.AdwFangsttyp.AddRange(newFANGSTTYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Omgivningsdatatyp...");
            UnitOfWork.AdwOmgivningsdatatyp.AddRange(newOMGIVNINGSDATATYP);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Artbestamning...");
            UnitOfWork.AdwArtbestamning.AddRange(newARTBESTAMNING);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Fiske...");
            UnitOfWork.AdwFiske.AddRange(newFISKE);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Metoder...");
            // No Complete follows this AddRange. Metodind, IndProvtyp, MetodProvtypSortering, Kon
            // and IndProvMalbild are all saved together by the Complete after the Målbilder step.
            // These lists were linked to each other in ImportAquaDw.
            UnitOfWork.AdwMetodInd.AddRange(newMetodind);

            loadStack.Push("Bygger tabeller för Provtyper...");
            UnitOfWork.AdwIndProvtyp.AddRange(newIndProvtyp);

            loadStack.Push("Bygger tabeller för Sorteringsordning för Provtyper i Metodiker...");
            UnitOfWork.AdwMetodProvtypSortering.AddRange(newAdwMetodProvtypSortering);

            loadStack.Push("Bygger tabeller för Kön...");
            UnitOfWork.AdwKon.AddRange(newKON);

            loadStack.Push("Bygger tabeller för Målbilder...");
            UnitOfWork.AdwIndProvMalbild.AddRange(newIndProvMalbild);
            // Commits the five lists added since the Fiske step in one call.
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för Kvalitet...");
            UnitOfWork.AdwKvalitetsFragor.AddRange(newAdwKvalitet);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för gonadstatus");
            // Gonadstatus, GonadstatusTyp, both artlista lists and the Fiskemall list stay pending
            // until the Complete after AddDefaultMall.
            UnitOfWork.AdwGonadstatus.AddRange(newGonadstatus);
            UnitOfWork.AdwGonadstatusTyp.AddRange(newGonadstatusTyp);

            loadStack.Push("Bygger tabeller för artlistor");
            UnitOfWork.AdwArtlistaOmraden.AddRange(newARTLISTAOMRADE);
            UnitOfWork.AdwArtlistor.AddRange(newArtlista);

            loadStack.Push("Bygger tabeller för Fiskemallar...");
            UnitOfWork.AdwFiskeMall.AddRange(newAdwFISKEMALL);
            // Adds an extra default template directly through the unit of work on top of the
            // imported ones. It is saved by the next Complete, together with the pending
            // Gonadstatus and artlista rows.
            FiskeMallImport.AddDefaultMall(UnitOfWork);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för VegetationArt");
            UnitOfWork.AdwVegetationArt.AddRange(newVegataionArt);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för VegetationsKarteringsmetod"); 
            UnitOfWork.AdwVegetationKarteringsmetod.AddRange(newVegetationKarteringsmetod);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för VegetationsInventeringsmetod");
            UnitOfWork.AdwVegetationInventeringsmetod.AddRange(newVegetationInventeringsmetod);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för VegetationArtListaOmråde");
            UnitOfWork.AdwVegetationsArtListaOmrade.AddRange(newAdwVegetationslistaOmrade);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för VegetationArtLista");
            UnitOfWork.AdwVegetationArtLista.AddRange(newAdwVegetaionArtLista);
            UnitOfWork.Complete();

            loadStack.Push("Bygger Tabeller för PåvextAlgtyp");
            UnitOfWork.AdwPavextAlgtyp.AddRange(newPavextAlgtyp);
            UnitOfWork.Complete();

            loadStack.Push("Bygger Tabeller för Artvikter");
            UnitOfWork.AdwArtvikt.AddRange(newArtVikter);
            UnitOfWork.Complete();

            loadStack.Push("Bygger Tabeller för Årsundersökning");
            UnitOfWork.AdwArsUndersokning.AddRange(newArsUndersokning);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för täckningstyp");
            UnitOfWork.AdwVegatationTackningTyp.AddRange(newVegTackningTyp);
            UnitOfWork.Complete();

            loadStack.Push("Bygger tabeller för About");
            // The About data comes from KulService and KregAboutService, not from AquaDW. The
            // Complete after it saves whatever the import left pending.
            var aboutImport = new AboutImport(KulService, KregAboutService);
            aboutImport.ImportAbout();
            UnitOfWork.Complete();
        }

        /// <summary>
        /// Fills every new* field from AquaDW through the static lookup importers, one table per
        /// call, each preceded by a progress message. Where a table refers to another, the
        /// referenced list is loaded first and then linked by an Add*To* call. Calls given only two
        /// lists link objects already in memory. Calls also given ConnectionString, such as
        /// AddRollToPerson, AddIndProvTypToMetodind and AddMalbilder, read AquaDW again to make the
        /// link. Nothing is written to the local database here.
        /// </summary>
        private void ImportAquaDw(ConcurrentStack<string> loadStack)
        {
            loadStack.Push("Hämtar roller...");
            // Roles must be loaded before persons, since AddRollToPerson needs both lists.
            newROLL = RollImport.ImportRoll(ConnectionString);

            loadStack.Push("Hämtar personer...");
            newPERSON = PersonImport.ImportPerson(ConnectionString);
            // Reads AquaDW again through ConnectionString to attach entries from newROLL to the
            // persons.
            PersonImport.AddRollToPerson(ConnectionString, newPERSON, newROLL);

            loadStack.Push("Hämtar areor...");
            newAREA = AreaImport.ImportArea(ConnectionString);

            loadStack.Push("Hämtar fångtsområden...");
            newFANGSTOMRADE = FangstOmradeImport.ImportFangstomrade(ConnectionString);
            // Attaches the already-loaded areas to the Fangstomrade entries; both lists must be
            // filled before this call.
            FangstOmradeImport.AddAreaToFangstomrade(newFANGSTOMRADE, newAREA);

            loadStack.Push("Hämtar stationer...");
            newSTATION = StationImport.ImportStation(ConnectionString);
            // Uses newFANGSTOMRADE from the step above, so stations must be fetched after
            // Fangstomrade.
            StationImport.AddFangstomradeToStation(newSTATION, newFANGSTOMRADE);

            loadStack.Push("Hämtar syfte...");
            newSYFTE = SyfteImport.ImportSyfte(ConnectionString);

            loadStack.Push("Hämtar Redskapsgrundtyp...");
            newREDSKAPSGRUNDTYP = RedskapsGrundTypImport.ImportRedskapsgrundTyp(ConnectionString);

            loadStack.Push("Hämtar Redskapstyp...");
            newREDSKAPTYP = RedskapTypImport.ImportRedskaptyp(ConnectionString);
            // Redskaptyp is linked to the grundtyp list loaded just before it.
            RedskapTypImport.AddGrundtypToRedskaptyp(newREDSKAPTYP, newREDSKAPSGRUNDTYP);

            loadStack.Push("Hämtar Redskap...");
            newREDSKAP = RedskapImport.ImportRedskap(ConnectionString);
            // Takes the Redskaptyp list as the second argument, so Redskaptyp must be loaded
            // before Redskap.
            RedskapImport.AddGrundtypToRedskap(newREDSKAP, newREDSKAPTYP);

            loadStack.Push("Hämtar Redskapsdetalj...");
            newREDSKAPSDETALJ = RedskapsdetaljImport.ImportRedskapsdetalj(ConnectionString);
            // Depends on newREDSKAP from the previous step.
            RedskapsdetaljImport.AddRedskapToRedskapsDetalj(newREDSKAPSDETALJ, newREDSKAP);

            loadStack.Push("Hämtar Längdstandard...");
            newLANGDSTANDARD = LangdstandardImport.ImportLangdstandard(ConnectionString);

            loadStack.Push("Hämtar Undersökningsplan...");
            newUNDERSOKPLAN = UndersokPlanImport.ImportUndersokplan(ConnectionString);

            loadStack.Push("Hämtar Konserveringsmetod...");
            newKONSERVERINGSMETOD = KonserveringsmetodImport.ImportKonserveringsmetod(ConnectionString);

            loadStack.Push("Hämtar Orsak...");
            newORSAK = OrsakImport.ImportOrsak(ConnectionString);

            loadStack.Push("Hämtar SYMPTOMSJUKDOM...");
            newSYMPTOMSJUKDOM = SymptomsjukdomImport.ImportSymptomsjukdom(ConnectionString);

            loadStack.Push("Hämtar SKADETYP...");
            newSKADETYP = SkadetypImport.ImportSkadetyp(ConnectionString);

            loadStack.Push("Hämtar STORNINGSTYP");
            newSTORNINGSTYP = StorningstypImport.ImportStorningstyp(ConnectionString);

            loadStack.Push("Hämtar FANGSTTYP");
            newFANGSTTYP = FangsttypImport.ImportFangsttyp(ConnectionString);

            loadStack.Push("Hämtar OMGIVNINGSDATATYP");
            newOMGIVNINGSDATATYP = OmgivningsdatatypImport.ImportOmgivningsdatatyp(ConnectionString);

            loadStack.Push("Hämtar ARTLISTAN");
            newARTBESTAMNING = ArtbestamningImport.ImportArtbestamning(ConnectionString);
            // Adds a default entry to the imported Artbestamning list in memory; it is stored with
            // the rest in BuildLocalDb.
            ArtbestamningImport.AddDefaultArtToArtbestammning(newARTBESTAMNING);

            loadStack.Push("Hämtar fisken...");
            newFISKE = FiskeImport.ImportFiske(ConnectionString);

            loadStack.Push("Hämtar Metoder...");
            newMetodind = MetodImporter.ImportMetoder(ConnectionString);

            loadStack.Push("Hämtar Kön...");
            newKON = KonImport.ImportKon(ConnectionString);

            loadStack.Push("Hämtar Provtyper...");
            newIndProvtyp = IndProvTypImport.ImportIndProvTyp(ConnectionString);
            // IndProvtyp is loaded after Metodind so both lists exist for this call, which also
            // reads AquaDW to link them.
            MetodImporter.AddIndProvTypToMetodind(ConnectionString, newMetodind, newIndProvtyp);

            loadStack.Push("Hämtar Sorteringsordning för Provtyper i Metodik");
            newAdwMetodProvtypSortering = SorteringordningProvtyperForMetodikImport.ImportSortering(ConnectionString);

            loadStack.Push("Hämtar ÅldersstrukturKombinationer...");
            // The combinations are loaded first because the following call attaches them to the
            // Aldersstruktur list.
            newaAdwAldersstrukturKombination = AldersstrukturKombinationImport.ImportAldersstrukturKombination(ConnectionString);

            loadStack.Push("Hämtar Åldersstrukturer...");
            newAldersstruktur = AldersstrukturImport.ImportAldersstruktur(ConnectionString);
            AldersstrukturImport.AddAldersstrukturKombinationToAldersStruktur(newAldersstruktur, newaAdwAldersstrukturKombination);

            loadStack.Push("Hämtar Målbilder...");
            // Målbild linking needs newIndProvtyp and newKON from earlier steps and newMetodind
            // for AddMalbilder, so this block must stay after those fetches.
            newIndProvMalbild = IndProvMalbild.ImportMIndProvMalbild(ConnectionString);
            IndProvMalbild.AddIndProvTypToIndProvMalbild(newIndProvMalbild, newIndProvtyp);
            IndProvMalbild.AddKonToIndProvMalbild(newIndProvMalbild, newKON);
            // Reads AquaDW again to attach the Målbild entries to the methods. It must run after
            // the two calls above have completed the Målbild objects.
            MetodImporter.AddMalbilder(ConnectionString, newMetodind, newIndProvMalbild);

            loadStack.Push("Hämtar Kvalitetsfrågor...");
            newAdwKvalitet = KvalitetsFragor.ImportKvalitetsFragor(ConnectionString);

            loadStack.Push("Hämtar Program...");
            newPROGRAM = ProgramImport.ImportProgram(ConnectionString);

            loadStack.Push("Hämtar Fisketyp...");
            newFISKETYP = FisketypImport.ImportFisketyp(ConnectionString);

            loadStack.Push("Hämtar Tidtyp...");
            newTIDTYP = TidTypImport.ImportTidTyp(ConnectionString);

            loadStack.Push("Hämtar GonadstatusTyp...");
            newGonadstatusTyp = GonadstatusTypImport.ImportGonadstatusTyp(ConnectionString);

            loadStack.Push("Hämtar Gonadstatus...");
            newGonadstatus = GonadstatusImport.ImportGonadstatus(ConnectionString);

            loadStack.Push("Hämtar Fiskemallar...");
            newAdwFISKEMALL = FiskeMallImport.ImportFiskeMall(ConnectionString);

            loadStack.Push("Hämtar Artlistor...");
            newARTLISTAOMRADE = ArtlistaOmradeImport.ImportArtlistaOmrade(ConnectionString);
            // Both artlista lists are fetched separately and not linked to each other here.
            newArtlista = ArtlistaImport.ImportArtlista(ConnectionString);

            loadStack.Push("Hämtar VegetationArt...");
            newVegataionArt = VegetationArtImport.ImportVegetationArt(ConnectionString);

            loadStack.Push("Hämtar VetgetationsArtlistaOmråde...");
            newAdwVegetationslistaOmrade = VegetationArtListaOmradeImport.ImportArtlistaVegetationArtListaOmrade(ConnectionString);

            loadStack.Push("Hämtar VegetationArtList..");
            newAdwVegetaionArtLista = VegetationArtListaImport.ImportVegetationArtlista(ConnectionString);

            loadStack.Push("Hämtar VegetationKarteringsmetod...");
            newVegetationKarteringsmetod = VegetationKarteringsmetodImport.ImportVegetationKarteringsmetod(ConnectionString);

            loadStack.Push("Hämtar VegetationInventeringsmetod...");
            newVegetationInventeringsmetod = VegetationInventeringsmetodImport.ImportVegetationInventeringsmetod(ConnectionString);

            loadStack.Push("Hämtar PåvaxtAlgtyp..");
            newPavextAlgtyp = PavextAlgtypImport.ImportPavextAlgtyp(ConnectionString);

            loadStack.Push("Hämtar Artvikter..");
            newArtVikter = ArtViktImport.ImportArtVikter(ConnectionString);

            loadStack.Push("Hämtar Årsundersokningar...");
            newArsUndersokning = ArsUndersokningImport.ImportArsUndersokning(ConnectionString);

            loadStack.Push("Skapar tabeller som ännu inte finns i AquaDW...");
            // Built in code without reading AquaDW, unlike the rest of this method.
            newREDSKAPSDETALJNIVA = NonAquaDwTables.CreateRedskapsDetaljniva();
            // Placed under the same progress message as Redskapsdetaljnivå, but this list is read
            // from AquaDW like the other tables.
            newVegTackningTyp = VegetationTackningTypImport.ImportVegTackningTyp(ConnectionString);
        }

        /// <summary>
        /// Deletes every row of the listed tables in two committed batches. First it clears the
        /// Kreg data tables and their most-frequent-art lists, then the Adw reference tables that
        /// BuildLocalDb refills. Any table that BuildLocalDb adds to must also be cleared here, or
        /// its old rows remain next to the new ones.
        /// </summary>
        private void ResetLocalDb(ConcurrentStack<string> loadStack)
        {
            loadStack.Push("Tömmer lokal Databas...");
            // GetAll loads each table so RemoveRange can mark every row for deletion; nothing is
            // deleted until Complete.
            UnitOfWork.KregKommentar.RemoveRange(UnitOfWork.KregKommentar.GetAll());
            UnitOfWork.KregIndivid.RemoveRange(UnitOfWork.KregIndivid.GetAll());
            UnitOfWork.KregBatch.RemoveRange(UnitOfWork.KregBatch.GetAll());
            UnitOfWork.KregIndividProv.RemoveRange(UnitOfWork.KregIndividProv.GetAll());
            UnitOfWork.KregResa.RemoveRange(UnitOfWork.KregResa.GetAll());
            UnitOfWork.KregObservation.RemoveRange(UnitOfWork.KregObservation.GetAll());
            UnitOfWork.KregReseObservation.RemoveRange(UnitOfWork.KregReseObservation.GetAll());
            UnitOfWork.KregSammansattUndersokning.RemoveRange(UnitOfWork.KregSammansattUndersokning.GetAll());
            UnitOfWork.KregFiske.RemoveRange(UnitOfWork.KregFiske.GetAll());
            UnitOfWork.KregMostFrequentArts.RemoveRange(UnitOfWork.KregMostFrequentArts.GetAll());
            UnitOfWork.KregMostFrequentVegArts.RemoveRange(UnitOfWork.KregMostFrequentVegArts.GetAll());
            // Commits the Kreg deletions before any Adw row is removed, so the two groups are
            // written in separate saves in this order.
            UnitOfWork.Complete();

            // The Adw tables are removed in one batch and committed together by the Complete at
            // the end.
            UnitOfWork.AdwArsUndersokning.RemoveRange(UnitOfWork.AdwArsUndersokning.GetAll());
            UnitOfWork.AdwArtvikt.RemoveRange(UnitOfWork.AdwArtvikt.GetAll());
            UnitOfWork.AdwPavextAlgtyp.RemoveRange(UnitOfWork.AdwPavextAlgtyp.GetAll());
            UnitOfWork.AdwVegetationKarteringsmetod.RemoveRange(UnitOfWork.AdwVegetationKarteringsmetod.GetAll());
            UnitOfWork.AdwVegetationInventeringsmetod.RemoveRange(UnitOfWork.AdwVegetationInventeringsmetod.GetAll());
            UnitOfWork.AdwVegetationArtLista.RemoveRange(UnitOfWork.AdwVegetationArtLista.GetAll());
            UnitOfWork.AdwVegetationArt.RemoveRange(UnitOfWork.AdwVegetationArt.GetAll());
            UnitOfWork.AdwVegetationsArtListaOmrade.RemoveRange(UnitOfWork.AdwVegetationsArtListaOmrade.GetAll());
            UnitOfWork.AdwGonadstatus.RemoveRange(UnitOfWork.AdwGonadstatus.GetAll());
            UnitOfWork.AdwGonadstatusTyp.RemoveRange(UnitOfWork.AdwGonadstatusTyp.GetAll());
            UnitOfWork.AdwAldersstrukturKombination.RemoveRange(UnitOfWork.AdwAldersstrukturKombination.GetAll());
            UnitOfWork.AdwAldersstruktur.RemoveRange(UnitOfWork.AdwAldersstruktur.GetAll());
            UnitOfWork.AdwArtbestamning.RemoveRange(UnitOfWork.AdwArtbestamning.GetAll());
            UnitOfWork.AdwOmgivningsdatatyp.RemoveRange(UnitOfWork.AdwOmgivningsdatatyp.GetAll());
            UnitOfWork.AdwFangsttyp.RemoveRange(UnitOfWork.AdwFangsttyp.GetAll());
            UnitOfWork.AdwStorningstyp.RemoveRange(UnitOfWork.AdwStorningstyp.GetAll());
            UnitOfWork.AdwSkadetyp.RemoveRange(UnitOfWork.AdwSkadetyp.GetAll());
            UnitOfWork.AdwSymptomsjukdom.RemoveRange(UnitOfWork.AdwSymptomsjukdom.GetAll());
            UnitOfWork.AdwOrsak.RemoveRange(UnitOfWork.AdwOrsak.GetAll());
            UnitOfWork.AdwKonserveringsmetod.RemoveRange(UnitOfWork.AdwKonserveringsmetod.GetAll());
            UnitOfWork.AdwUndersokplan.RemoveRange(UnitOfWork.AdwUndersokplan.GetAll());
            UnitOfWork.AdwRedskapsdetaljniva.RemoveRange(UnitOfWork.AdwRedskapsdetaljniva.GetAll());
            UnitOfWork.AdwFisketyp.RemoveRange(UnitOfWork.AdwFisketyp.GetAll());
            UnitOfWork.AdwTidtyp.RemoveRange(UnitOfWork.AdwTidtyp.GetAll());
            UnitOfWork.AdwProgram.RemoveRange(UnitOfWork.AdwProgram.GetAll());
            UnitOfWork.AdwLangdstandard.RemoveRange(UnitOfWork.AdwLangdstandard.GetAll());
            UnitOfWork.AdwRedskapsdetalj.RemoveRange(UnitOfWork.AdwRedskapsdetalj.GetAll());
            UnitOfWork.AdwRedskap.RemoveRange(UnitOfWork.AdwRedskap.GetAll());
            UnitOfWork.AdwRedskaptyp.RemoveRange(UnitOfWork.AdwRedskaptyp.GetAll());
            UnitOfWork.AdwRedskapgrundtyp.RemoveRange(UnitOfWork.AdwRedskapgrundtyp.GetAll());
            UnitOfWork.AdwSyfte.RemoveRange(UnitOfWork.AdwSyfte.GetAll());
            UnitOfWork.AdwStation.RemoveRange(UnitOfWork.AdwStation.GetAll());
            UnitOfWork.AdwFangstomrade.RemoveRange(UnitOfWork.AdwFangstomrade.GetAll());
            UnitOfWork.AdwArea.RemoveRange(UnitOfWork.AdwArea.GetAll());
            UnitOfWork.AdwPerson.RemoveRange(UnitOfWork.AdwPerson.GetAll());
            UnitOfWork.AdwRoll.RemoveRange(UnitOfWork.AdwRoll.GetAll());
            UnitOfWork.AdwFiske.RemoveRange(UnitOfWork.AdwFiske.GetAll());
            UnitOfWork.AdwKon.RemoveRange(UnitOfWork.AdwKon.GetAll());
            UnitOfWork.AdwMetodProvtypSortering.RemoveRange(UnitOfWork.AdwMetodProvtypSortering.GetAll());
            UnitOfWork.AdwIndProvtyp.RemoveRange(UnitOfWork.AdwIndProvtyp.GetAll());
            UnitOfWork.AdwIndProvMalbild.RemoveRange(UnitOfWork.AdwIndProvMalbild.GetAll());
            UnitOfWork.AdwMetodInd.RemoveRange(UnitOfWork.AdwMetodInd.GetAll());
            UnitOfWork.AdwKvalitetsFragor.RemoveRange(UnitOfWork.AdwKvalitetsFragor.GetAll());
            UnitOfWork.AdwFiskeMall.RemoveRange(UnitOfWork.AdwFiskeMall.GetAll());
            UnitOfWork.AdwArtlistor.RemoveRange(UnitOfWork.AdwArtlistor.GetAll());
            UnitOfWork.AdwArtlistaOmraden.RemoveRange(UnitOfWork.AdwArtlistaOmraden.GetAll());
            UnitOfWork.AdwVegatationTackningTyp.RemoveRange(UnitOfWork.AdwVegatationTackningTyp.GetAll());
            // After this call both table groups are empty in the database, and only the in-memory
            // lists and the backup file hold data.
            UnitOfWork.Complete();
        }

        /// <summary>
        /// Reads server, database and encrypted credentials from KregSettings and joins them as
        /// Server, Database, User Id and Password pairs, each ended with a semicolon. For server s
        /// and database d it returns "Server=s;Database=d;User Id=…;Password=…;" with the decrypted
        /// values in place of the dots. It is static and takes no instance state, so the
        /// constructor can call it.
        /// </summary>
        private static string BuildConnectionStringForAdw()
        {
            var encryptionService = new EncryptionService();
            var settings = new KregSettings();
            // User id and password are kept encrypted in settings and decrypted only while the
            // string is assembled. Server and database are used as stored.
            var adwPassword = settings.AdwPassword;
            var adwUserId = settings.AdwUserId;
            var builder = new StringBuilder();
            builder.Append("Server=");
            builder.Append(settings.AdwServer);
            builder.Append(";");
            builder.Append("Database=");
            builder.Append(settings.AdwDatabase);
            builder.Append(";");
            builder.Append("User Id=");
            builder.Append(encryptionService.Decrypt(adwUserId));
            builder.Append(";");
            builder.Append("Password=");
            builder.Append(encryptionService.Decrypt(adwPassword));
            builder.Append(";");
            // Values are appended unchanged; nothing is escaped or validated here.
            return builder.ToString();
        }

        /// <summary>
        /// Adds four fixed developer accounts, each with the Projektadministration, Administration
        /// and SystemAdministration roles. It runs after BuildLocalDb, so the roles looked up by
        /// display name come from the freshly imported role table. Each account gets its id from
        /// GetNextId and is saved with its own Complete before the next account is built.
        /// </summary>
        private void AddDevelopers(ConcurrentStack<string> loadStack)
        {
            loadStack.Push("Lägger till användare för utvecklare...");
            // Tillganglig is set to "J" on every account created here.
            var firstDeveloper = new AdwPerson
                         {
                             PersId = AdwPersonService.GetNextId(),
                             PersAnvid = "DEVU0001",
                             PersFnamn = "Utvecklare",
                             PersEnamn = "Ett",
                             Tillganglig = "J"
                         };
            // Roles are found by the display name of each SessionRole value, so the imported role
            // names have to match those display names.
            firstDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Projektadministration.GetDisplayName()));
            firstDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Administration.GetDisplayName()));
            firstDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.SystemAdministration.GetDisplayName()));
            UnitOfWork.AdwPerson.Add(firstDeveloper);
            // Saved before the next GetNextId call, keeping the order id, add, save for each
            // account.
            UnitOfWork.Complete();

            var secondDeveloper = new AdwPerson
                           {
                               PersId = AdwPersonService.GetNextId(),
                               PersAnvid = "DEVU0002",
                               PersFnamn = "Utvecklare",
                               PersEnamn = "Två",
                               Tillganglig = "J"
                           };
            secondDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Projektadministration.GetDisplayName()));
            secondDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Administration.GetDisplayName()));
            secondDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.SystemAdministration.GetDisplayName()));
            UnitOfWork.AdwPerson.Add(secondDeveloper);
            UnitOfWork.Complete();

            var thirdDeveloper = new AdwPerson
                       {
                           PersId = AdwPersonService.GetNextId(),
                           PersAnvid = "DEVU0003",
                           PersFnamn = "Utvecklare",
                           PersEnamn = "Tre",
                           Tillganglig = "J"
                       };
            thirdDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Projektadministration.GetDisplayName()));
            thirdDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Administration.GetDisplayName()));
            thirdDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.SystemAdministration.GetDisplayName()));
            UnitOfWork.AdwPerson.Add(thirdDeveloper);
            UnitOfWork.Complete();

            // The fourth account's PersAnvid uses a different pattern from the first three.
            var fourthDeveloper = new AdwPerson
                       {
                           PersId = AdwPersonService.GetNextId(),
                           PersAnvid = "DEVU4",
                           PersFnamn = "Utvecklare",
                           PersEnamn = "Fyra",
                           Tillganglig = "J"
                       };
            fourthDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Projektadministration.GetDisplayName()));
            fourthDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.Administration.GetDisplayName()));
            fourthDeveloper.AdwRolls.Add(AdwRollService.GetRollByRoleName(SessionRole.SystemAdministration.GetDisplayName()));
            UnitOfWork.AdwPerson.Add(fourthDeveloper);
            UnitOfWork.Complete();

        }

        /// <summary>
        /// Writes a backup of the local database to the configured default backup folder, creating
        /// the folder when missing. Errors are reported as progress messages instead of being
        /// thrown, so Update always continues after this step. The finally block pushes the
        /// completion message even when the backup failed.
        /// </summary>
        private void BackupExsistingDatabase(ConcurrentStack<string> loadStack)
        {
            var settings = new KregSettings();


            var backupPath = settings.DefaultPathBackupImportedDatabase;
            // The file name comes from KregBackupDatabaseService and is combined with the settings
            // folder.
            var backupFilename = Path.Combine(backupPath, KregBackupDatabaseService.CreateDefaultFilename());

            // NewLine places the full backup path on its own line in the progress text.
            loadStack.Push("Säkerhetskopierar den existerande databasen till " + NewLine + backupFilename + "...");
            try
            {
                // CreateDirectory runs only when the folder is missing; a failure here is caught
                // by the catch block below.
                if (!Directory.Exists(backupPath))
                {
                    Directory.CreateDirectory(backupPath);
                }
                // The backup service returns the error text, or "" on success.
                var backupMessage = KregBackupDatabaseService.Backup(backupFilename, KregCurrentConnectionString);
                // Any non-empty return is pushed as an error message.
                if (backupMessage != string.Empty)
                {
                    loadStack.Push("Något gick fel vid Säkerhetskopieringen klar! " + backupMessage);
                }
            }
            catch (Exception ex)
            {
                // Only the inner exception's message is pushed. An exception without an inner
                // exception adds no error line, and only the final message follows.
                if (ex.InnerException != null)
                {
                    loadStack.Push("Något gick fel vid Säkerhetskopieringen klar! " + ex.InnerException.Message);
                }
            }
            finally
            {
                // Runs after both success and failure, so this message is always the last one this
                // method pushes.
                loadStack.Push("Säkerhetskopiering klar!");
            }
        }

    }
}
