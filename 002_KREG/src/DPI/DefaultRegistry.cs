/*
 * Builds the StructureMap dependency map for the application: each interface is tied to the class
 * that is built when that interface is requested. A convention scan runs first, then explicit
 * pairs cover the rest: one generic repository for each Adw and Kreg entity type, the Adw and Kreg
 * services, the database context, and the hardware and utility services. The DbContext and
 * ISessionHandler registrations do not create anything. They return objects already held by the
 * static App class, so those objects must exist before anything that depends on them is resolved.
 * All work happens in the constructor, which the container reads when it is configured with this
 * registry.
 */
using System;
using KREG.Common;
using KREG.Common.Settings;
using KREG.DataLayer.Context;
using KREG.DataLayer.Sql;
using KREG.DataLayer.Sql.Interfaces;
using KREG.Models;
using KREG.Repository;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.Services.ImportExport.Kul;
using KREG.Services.ImportExport.Kul.Interfaces;
using KREG.Services.Interfaces;
using KREG.Services.Services.Interfaces.Database;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using MeasurementBoards;
using Scales.DeviceManager;
using StructureMap;
using System.Data.Entity;

namespace KREG.DPI
{
    /// <summary>
    /// Registry subclass whose constructor records every mapping; nothing is resolved or created
    /// while the registry itself is being built.
    /// </summary>
    public class DefaultRegistry : Registry
    {
        #region Constructors and Destructors

        /// <summary>
        /// Registrations run in source order. When the same plugin type is given a default more
        /// than once, the later For/Use becomes the default that resolution returns.
        /// </summary>
        public DefaultRegistry ()
        {
            // The convention scan only covers simple name matches, so every mapping that matters
            // here is also stated explicitly below.
            this.Scan(
                scan =>
                    {
                        // Only the assembly that makes this call is scanned. Interfaces and
                        // classes from any other assembly are picked up only through the explicit
                        // For/Use lines that follow.
                        scan.TheCallingAssembly();
                        // The default convention pairs an interface named IName with a concrete
                        // class named Name. Generic interfaces and classes whose names differ from
                        // their interface are not matched by it.
                        scan.WithDefaultConventions();
                    });

            // Each closed generic IRepository<T> is mapped to Repository<T> one entity type at a
            // time. An entity type added to the model gets no repository from the container until
            // a matching line is added here.
            this.For<IRepository<AdwArtbestamning>>().Use<Repository<AdwArtbestamning>>();
            this.For<IRepository<AdwRedskapsgrundtyp>>().Use<Repository<AdwRedskapsgrundtyp>>();
            this.For<IRepository<AdwRedskap>>().Use<Repository<AdwRedskap>>();
            this.For<IRepository<AdwRedskapsdetaljniva>>().Use<Repository<AdwRedskapsdetaljniva>>();
            this.For<IRepository<AdwLangdstandard>>().Use<Repository<AdwLangdstandard>>();
            this.For<IRepository<AdwProgram>>().Use<Repository<AdwProgram>>();
            this.For<IRepository<AdwTidtyp>>().Use<Repository<AdwTidtyp>>();
            this.For<IRepository<AdwFisketyp>>().Use<Repository<AdwFisketyp>>();
            this.For<IRepository<AdwPerson>>().Use<Repository<AdwPerson>>();
            this.For<IRepository<AdwUndersokplan>>().Use<Repository<AdwUndersokplan>>();
            this.For<IRepository<AdwOmgivningsdatatyp>>().Use<Repository<AdwOmgivningsdatatyp>>();
            this.For<IRepository<AdwFiske>>().Use<Repository<AdwFiske>>();
            this.For<IRepository<AdwFangstomrade>>().Use<Repository<AdwFangstomrade>>();
            this.For<IRepository<AdwStation>>().Use<Repository<AdwStation>>();
            this.For<IRepository<AdwArea>>().Use<Repository<AdwArea>>();
            this.For<IRepository<AdwSyfte>>().Use<Repository<AdwSyfte>>();
            this.For<IRepository<AdwRedskapsdetalj>>().Use<Repository<AdwRedskapsdetalj>>();
            this.For<IRepository<AdwStorningstyp>>().Use<Repository<AdwStorningstyp>>();
            this.For<IRepository<AdwOrsak>>().Use<Repository<AdwOrsak>>();
            this.For<IRepository<AdwSkadetyp>>().Use<Repository<AdwSkadetyp>>();
            this.For<IRepository<AdwFangstyp>>().Use<Repository<AdwFangstyp>>();
            this.For<IRepository<AdwFangsttypTyp>>().Use<Repository<AdwFangsttypTyp>>();
            this.For<IRepository<AdwSymptomsjukdom>>().Use<Repository<AdwSymptomsjukdom>>();
            this.For<IRepository<AdwMetodind>>().Use<Repository<AdwMetodind>>();
            this.For<IRepository<AdwKonserveringsmetod>>().Use<Repository<AdwKonserveringsmetod>>();
            this.For<IRepository<AdwAldersstruktur>>().Use<Repository<AdwAldersstruktur>>();
            this.For<IRepository<AdwIndProvtyp>>().Use<Repository<AdwIndProvtyp>>();
            this.For<IRepository<AdwKon>>().Use<Repository<AdwKon>>();
            this.For<IRepository<AdwKvalitetsFragor>>().Use<Repository<AdwKvalitetsFragor>>();
            this.For<IRepository<AdwFiskeMall>>().Use<Repository<AdwFiskeMall>>();
            this.For<IRepository<AdwRoll>>().Use<Repository<AdwRoll>>();
            this.For<IRepository<AdwGonadstatusTyp>>().Use<Repository<AdwGonadstatusTyp>>();
            this.For<IRepository<AdwGonadstatus>>().Use<Repository<AdwGonadstatus>>();
            this.For<IRepository<AdwArtlistaOmrade>>().Use<Repository<AdwArtlistaOmrade>>();
            this.For<IRepository<AdwMetodProvtypSortering>>().Use<Repository<AdwMetodProvtypSortering>>();
            this.For<IRepository<AdwVegetationArt>>().Use<Repository<AdwVegetationArt>>();
            this.For<IRepository<AdwVegetationArtLista>>().Use<Repository<AdwVegetationArtLista>>();
            this.For<IRepository<AdwVegetationslistaOmrade>>().Use<Repository<AdwVegetationslistaOmrade>>();
            this.For<IRepository<AdwVegetationKarteringsmetod>>().Use<Repository<AdwVegetationKarteringsmetod>>();
            this.For<IRepository<AdwVegetationInventeringsmetod>>().Use<Repository<AdwVegetationInventeringsmetod>>();
            this.For<IRepository<AdwPavextAlgtyp>>().Use<Repository<AdwPavextAlgtyp>>();
            this.For<IRepository<AdwArtvikt>>().Use<Repository<AdwArtvikt>>();
            this.For<IRepository<AdwArsUndersokning>>().Use<Repository<AdwArsUndersokning>>();
            this.For<IRepository<AdwVegetationTackningTyp>>().Use<Repository<AdwVegetationTackningTyp>>();
            // From this point the repositories serve the Kreg entity types, following the Adw
            // reference types above. The shape of every line is the same.
            this.For<IRepository<KregIndividProv>>().Use<Repository<KregIndividProv>>();
            this.For<IRepository<KregOmgivningsLista>>().Use<Repository<KregOmgivningsLista>>();
            this.For<IRepository<KregKommentar>>().Use<Repository<KregKommentar>>();
            this.For<IRepository<KregFiske>>().Use<Repository<KregFiske>>();
            this.For<IRepository<KregOmgivningsData>>().Use<Repository<KregOmgivningsData>>();
            this.For<IRepository<KregBiologiskLangdklass>>().Use<Repository<KregBiologiskLangdklass>>();
            this.For<IRepository<KregBiologisktSjuk>>().Use<Repository<KregBiologisktSjuk>>();
            this.For<IRepository<KregBiologiskSkada>>().Use<Repository<KregBiologiskSkada>>();
            this.For<IRepository<KregUndanlagdaLangdklasser>>().Use<Repository<KregUndanlagdaLangdklasser>>();
            this.For<IRepository<KregBiologisktProv>>().Use<Repository<KregBiologisktProv>>();
            this.For<IRepository<KregBifangst>>().Use<Repository<KregBifangst>>();
            this.For<IRepository<KregObservation>>().Use<Repository<KregObservation>>();
            // This pair, and the ones at 97 to 100, repeat mappings made a few lines earlier with
            // the same implementation. Either copy yields the same resolved type, but if the two
            // copies are ever edited to differ, the later line is the one that wins.
            this.For<IRepository<KregIndividProv>>().Use<Repository<KregIndividProv>>();
            this.For<IRepository<KregOmgivningsRedskapSkada>>().Use<Repository<KregOmgivningsRedskapSkada>>();
            this.For<IRepository<KregOmgivningsStorning>>().Use<Repository<KregOmgivningsStorning>>();
            this.For<IRepository<KregBiologiskLangdklass>>().Use<Repository<KregBiologiskLangdklass>>();
            this.For<IRepository<KregBiologiskSkada>>().Use<Repository<KregBiologiskSkada>>();
            this.For<IRepository<KregBiologisktSjuk>>().Use<Repository<KregBiologisktSjuk>>();
            this.For<IRepository<KregUndanlagdaLangdklasser>>().Use<Repository<KregUndanlagdaLangdklasser>>();
            this.For<IRepository<KregResa>>().Use<Repository<KregResa>>();
            this.For<IRepository<KregDbinfo>>().Use<Repository<KregDbinfo>>();
            this.For<IRepository<KregBatch>>().Use<Repository<KregBatch>>();
            this.For<IRepository<KregIndivid>>().Use<Repository<KregIndivid>>();
            this.For<IRepository<KregKvalitetsblankettFiske>>().Use<Repository<KregKvalitetsblankettFiske>>();
            this.For<IRepository<KregKvalitetItem>>().Use<Repository<KregKvalitetItem>>();
            this.For<IRepository<KregOmgivningsDataParameter>>().Use<Repository<KregOmgivningsDataParameter>>();
            this.For<IRepository<KregIndividSjuk>>().Use<Repository<KregIndividSjuk>>();
            this.For<IRepository<KregIndividParametrar>>().Use<Repository<KregIndividParametrar>>();
            this.For<IRepository<KregMalbild>>().Use<Repository<KregMalbild>>();
            this.For<IRepository<KregReseObservation>>().Use<Repository<KregReseObservation>>();
            this.For<IRepository<KregOmgivningsVegetation>>().Use<Repository<KregOmgivningsVegetation>>();
            this.For<IRepository<KregOmgivningsSubstrat>>().Use<Repository<KregOmgivningsSubstrat>>();
            this.For<IRepository<KregSammansattUndersokning>>().Use<Repository<KregSammansattUndersokning>>();
            this.For<IRepository<KregFiskeSammanasattUndersokning>>().Use<Repository<KregFiskeSammanasattUndersokning>>();
            this.For<IRepository<KregKvalitetsblankettSammansattUndersokning>>().Use<Repository<KregKvalitetsblankettSammansattUndersokning>>();
            this.For<IRepository<KregIndividValideringsAvvikelser>>().Use<Repository<KregIndividValideringsAvvikelser>>();
            this.For<IRepository<KregTotalmalbild>>().Use<Repository<KregTotalmalbild>>();
            this.For<IRepository<KregMostFrequentArts>>().Use<Repository<KregMostFrequentArts>>();
            this.For<IRepository<KregMostFrequentVegArts>>().Use<Repository<KregMostFrequentVegArts>>();
            this.For<IRepository<KregLog>>().Use<Repository<KregLog>>();
            // Last of the repository mappings. The service registrations that follow are separate
            // plugin types and do not depend on the order of the lines above.
            this.For<IRepository<KregAbout>>().Use<Repository<KregAbout>>();

            // Adw services, one interface to one class. Several of these would also be found by
            // the scan, but stating them here keeps the mapping independent of naming.
            this.For<IAdwArtService>().Use<AdwArtService>();
            this.For<IAdwAreaService>().Use<AdwAreaService>();
            this.For<IAdwSyfteService>().Use<AdwSyfteService>();
            this.For<IAdwRedskapGrundTypService>().Use<AdwRedskapGrundTypService>();
            this.For<IAdwRedskapService>().Use<AdwRedskapService>();
            this.For<IAdwRedskapDetaljnivaService>().Use<AdwRedskapDetaljnivaService>();
            this.For<IAdwLangdStandardService>().Use<AdwLangdStandardService>();
            this.For<IAdwProgramService>().Use<AdwProgramService>();
            this.For<IAdwTidTypService>().Use<AdwTidTypService>();
            this.For<IAdwFiskeTypService>().Use<AdwFiskeTypService>();
            this.For<IAdwPersonService>().Use<AdwPersonService>();
            this.For<IAdwUndersokPlanService>().Use<AdwUndersokPlanService>();
            this.For<IAdwOmgivningsDefaultDataService>().Use<AdwOmgivningsDefaultDataService>();
            this.For<IAdwFiskeService>().Use<AdwFiskeService>();
            this.For<IAdwStationService>().Use<AdwStationService>();
            this.For<IAdwFangstomradeService>().Use<AdwFangstomradeService>();
            this.For<IAdwRedskapDetaljService>().Use<AdwRedskapDetaljService>();
            this.For<IAdwSkadetypService>().Use<AdwSkadetypService>();
            this.For<IAdwRedskapDetaljService>().Use<AdwRedskapDetaljService>();
            this.For<IAdwStorningstypService>().Use<AdwStorningstypService>();
            this.For<IAdwOrsakService>().Use<AdwOrsakService>();
            this.For<IAdwSymptomsjukdomService>().Use<AdwSymptomsjukdomService>();
            this.For<IAdwFangstypService>().Use<AdwFangstypService>();
            this.For<IAdwKonserveringsmetodService>().Use<AdwKonserveringsmetodService>();
            this.For<IAdwMetodikerService>().Use<AdwMetodikerService>();
            this.For<IAdwAldersstrukturService>().Use<AdwAldersstrukturService>();
            this.For<IAdwIndividProvTypService>().Use<AdwIndividProvTypService>();
            this.For<IAdwKonService>().Use<AdwKonService>();
            this.For<IAdwKvalitetService>().Use<AdwKvalitetService>();
            this.For<IAdwFiskeMallService>().Use<AdwFiskeMallService>();
            this.For<IAdwRollService>().Use<AdwRollService>();
            // The class name differs from the interface in letter case (Gonadstatus against
            // GonadStatus), so the name convention cannot pair them and this explicit line is
            // required.
            this.For<IAdwGonadStatusTypService>().Use<AdwGonadstatusTypService>();
            this.For<IAdwGonadStatusService>().Use<AdwGonadStatusService>();
            this.For<IAdwArtlistaOmradeService>().Use<AdwArtlistaOmradeService>();
            this.For<IAdwMetodProvtypSorteringService>().Use<AdwMetodProvtypSorteringService>();
            this.For<IAdwVegetationKarteringsmetodService>().Use<AdwVegetationKarteringsmetodService>();
            this.For<IAdwVegetationInventeringsmetodService>().Use<AdwVegetationInventeringsmetodService>();
            this.For<IAdwVegetationArtService>().Use<AdwVegetationArtService>();
            this.For<IAdwVegetationArtlistaOmradeService>().Use<AdwVegetationArtlistaOmradeService>();
            // The class name AdwPavexAlgtypService does not match IAdwPavextAlgtypService, so only
            // this line connects them.
            this.For<IAdwPavextAlgtypService>().Use<AdwPavexAlgtypService>();
            this.For<IAdwArtviktService>().Use<AdwArtviktService>();
            this.For<IAdwArsUndersokningService>().Use<AdwArsUndersokningService>();
            // The implementation name differs from the interface name, so the scan would not match
            // them. Resolving IAdwVegetationTackningTypService depends entirely on this line.
            this.For<IAdwVegetationTackningTypService>().Use<AdwVegetationVegetationTackningTypSerivce>();

            this.For<IKregIndividProvService>().Use<KregIndividProvService>();
            this.For<IKregOmgivningDataListaService>().Use<KregOmgivningDataListaService>();
            this.For<IKregKommentarService>().Use<KregKommentarService>();
            this.For<IKregFiskeService>().Use<KregFiskeService>();
            this.For<IKregOmgivningsDataService>().Use<KregOmgivningsDataService>();
            this.For<IKregBiologisktSjukService>().Use<KregBiologisktSjukService>();
            this.For<IKregBiologisktSkadaService>().Use<KregBiologisktSkadaService>();
            this.For<IKregUndanlagdaLangdklasserService>().Use<KregUndanlagdaLangdklasserService>();
            this.For<IKregBiologisktProvService>().Use<KregBiologisktProvService>();
            this.For<IKregBifangstService>().Use<KregBifangstService>();
            this.For<IImportExportFiskePlaneringService>().Use<ImportExportFiskePlaneringService>();
            this.For<IKregOmgivningsDataService>().Use<KregOmgivningsDataService>();
            this.For<IKregOmgivningsStorningService>().Use<KregOmgivningsStorningService>();
            this.For<IKregBiologisktLangdklassService>().Use<KregBiologisktLangdklassService>();
            this.For<IKregBiologisktSjukService>().Use<KregBiologisktSjukService>();
            this.For<IKregUndanlagdaLangdklasserService>().Use<KregUndanlagdaLangdklasserService>();
            this.For<IKregResaService>().Use<KregResaService>();
            this.For<IKregObservationService>().Use<KregObservationService>();
            this.For<IKregOmgivningsRedskapSkadaService>().Use<KregOmgivningsRedskapSkadaService>();
            this.For<IKregBatchService>().Use<KregBatchService>();
            this.For<IKregIndividService>().Use<KregIndividService>();
            this.For<IKregKvalitetBlankettFiskeService>().Use<KregKvalitetBlankettFiskeService>();
            this.For<IKregKvalitetItemService>().Use<KregKvalitetItemService>();
            this.For<IKregOmgivningsDataParameterService>().Use<KregOmgivningsDataParameterService>();
            this.For<IKregIndividprovSjukService>().Use<KregIndividprovSjukService>();
            this.For<IKregIndividParameterService>().Use<KregIndividParameterService>();
            this.For<IKregMalbildService>().Use<KregMalbildService>();
            this.For<IKregReseObservationService>().Use<KregReseObservationService>();
            this.For<IKregOmgivningsSubstratService>().Use<KregOmgivningsSubstratService>();
            this.For<IKregOmgivningsVegetationService>().Use<KregOmgivningsVegetationService>();
            this.For<IKregSammansattUndersokningService>().Use<KregSammansattUndersokningService>();
            this.For<IImportExportSammansattUndersokningPlaneringService>().Use<ImportExportSammansattUndersokningPlaneringService>();
            this.For<IKregKvalitetBlankettSammansattUndersokningService>().Use<KregKvalitetBlankettSammansattUndersokningService>();
            this.For<IKregIndividValideringsAvvikelseService>().Use<KregIndividValideringsAvvikelseService>();
            this.For<IKregTotalmalbildService>().Use<KregTotalmalbildService>();
            this.For<IKregMostFrequentArtsService>().Use<KregMostFrequentArtsService>();
            this.For<IKregMostFrequentVegArtsService>().Use<KregMostFrequentVegArtsService>();
            this.For<IKregLogService>().Use<KregLogService>();
            this.For<IKregAboutService>().Use<KregAboutService>();

            // The lambda runs on every request for DbContext and hands back whatever context
            // App.UnitOfWork holds at that moment. Every consumer resolved while that unit of work
            // is current therefore shares a single context instance instead of getting its own.
            this.For<DbContext>().Use(context => GetKregDbContext(context));
            // Hardware, settings, session, security, logging and database utility services follow.
            // Only the three device services are singletons, since their managers open serial ports
            // when built; the rest get StructureMap's default per-request transient lifecycle. The
            // session is the exception: every resolve gets the program's one App.SessionHandler.
            this.For<IGpsPrivobexService>().Use<GpsPrivobexService>().Singleton();
            // Transient, so each consumer gets its own KregSettings object. Values changed on one
            // instance are not seen through another resolved instance unless the class stores them
            // elsewhere.
            this.For<IKregSettings>().Use<KregSettings>();
            // App.SessionHandler is read when ISessionHandler is resolved, not when this line
            // runs. It therefore has to be assigned before the first class that needs a session is
            // built.
            this.For<ISessionHandler>().Use(context => App.SessionHandler);
            this.For<IEncryptionService>().Use<EncryptionService>();
            this.For<IUserAuthenticatorService>().Use<UserAuthenticatorService>();
            this.For<IKregDbInfoService>().Use<KregDbInfoService>();
            // Singleton like the GPS service, so one MeasurementBoardsService instance is shared
            // by every consumer.
            this.For<IMeasurementBoardsService>().Use<MeasurementBoardsService>().Singleton();
            // Transient, unlike the device services. A singleton that receives an IDeviceManager
            // or IScaleDeviceManager through its constructor keeps the instance created alongside
            // it for its whole life.
            this.For<IDeviceManager>().Use<DeviceManager>();
            this.For<IScaleDeviceManager>().Use<ScaleDeviceManager>();
            this.For<IHandleKommentarer>().Use<HandleKommentarer>();
            this.For<IKregBackupDatabaseService>().Use<KregBackupDatabaseService>();
            this.For<ILoggerService>().Use<LoggerService>();
            // IKulService and IKulExporter come from the Kul import/export namespace and are
            // registered as separate transient types.
            this.For<IKulService>().Use<KulService>();
            this.For<IKulExporter>().Use<KulExporter>();
            // Transient, so each consumer gets its own SqlHandler instance.
            this.For<ISqlHandler>().Use<SqlHandler>();
            // Third singleton. A single ScaleService is reused by every consumer after its first
            // resolve.
            this.For<IScaleService>().Use<ScaleService>().Singleton();
            this.For<IVersionService>().Use<VersionService>();
        }

        /// <summary>
        /// Factory behind the DbContext registration. It returns the unit of work's current context
        /// after switching proxy creation and lazy loading on.
        /// </summary>
        private DbContext GetKregDbContext(IContext context)
        {
            // StructureMap passes its resolution context to the lambda. The null guard is the only
            // use made of it here; the returned context does not depend on it.
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // The context belongs to App.UnitOfWork, not to the container. Replacing
            // App.UnitOfWork or its Context changes what later DbContext resolves return.
            KregDbContext kregDbContext = App.UnitOfWork.Context;
            // Entity Framework lazy loading works through generated proxy types. Both flags must
            // be true for navigation properties to load when first accessed.
            kregDbContext.Configuration.ProxyCreationEnabled = true;
            // These settings are written on every resolve. Any code that turned lazy loading or
            // proxy creation off on this shared context finds them switched back on after the next
            // DbContext request.
            kregDbContext.Configuration.LazyLoadingEnabled = true;
            // The returned instance is the same object App.UnitOfWork holds, so changes tracked
            // through it are visible to any other code using that unit of work.
            return kregDbContext;
        }

        #endregion
    }
}
