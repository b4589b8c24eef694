/*
 * Backs the planning screen for one fiske: most public Select methods open a parameter chooser
 * seeded with the fiske's current value, write the answer onto Fiske and commit it through the
 * shared unit of work. Some choices cascade. Changing the area asks before removing planned
 * observations, and changing the base type resets the gear. Changing the gear resets the detail
 * level and may realign the base type, and changing the fiske type clears catch types and flags.
 * Choosing a template replaces the whole plan from the template's JSON. The newest instance also
 * owns a process-wide handler for unhandled exceptions that logs the error, tries to delete the
 * fiske and exits the application.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Linq;

using System.Reflection;

using System.Runtime.CompilerServices;

using KREG.Common;

using KREG.Common.Enums;

using KREG.Common.Extensions;

using KREG.Models;

using KREG.Repository.Interfaces;

using KREG.Services;

using KREG.Services.Interfaces;

using KREG.View.Overlays;

using KREG.ViewModels.Common;







// ReSharper disable once CheckNamespace

namespace KREG.ViewModels.Plan

{



    /// <summary>
    /// Expects Fiske to be non-null before any public method runs, since each of them dereferences
    /// it, even though the constructor accepts null as its default.
    /// </summary>
    public class PlanFiskeVm : Interfaces.IPlanFiskeVm, INotifyPropertyChanged



    {



        /// <summary>
        /// Shown by SelectArea only when the fiske already has observations; answering yes removes
        /// them all.
        /// </summary>
        private const string ConfirmMessage =



            "Är du säker på att du vill byta Area?\n" +



            "Alla planerade observationer för detta fiske kommer att tas bort.";

        /// <summary>
        /// Id passed to the services' Get calls to reset a choice, and the id that
        /// IsDefaultRedskapSelected and FiskeMallSelected test to detect that reset value.
        /// </summary>
        private const int Default = -1;

        /// <summary>
        /// Gear id for which SetDefaultRedskapsdetaljNiva picks detail level 1 instead of the
        /// Default record.
        /// </summary>
        private const int FågelinventeringsapparatSevastikId = 1108;



        /// <summary>
        /// Bound to unitOfWork.Complete in the constructor; the Select methods call it to commit
        /// their change at once rather than on leaving the screen.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;





        private readonly IAdwRedskapGrundTypService AdwRedskapGrundTypService;

        private readonly IAdwRedskapService AdwRedskapService;

        private readonly IKregObservationService KregObservationService;

        private readonly IKregFiskeService KregFiskeService;

        private readonly IKregIndividProvService KregIndividProvService;

        private readonly IKregOmgivningDataListaService KregOmgivningDataListaService;

        private readonly ViewModels.Common.Interfaces.IHandleKul HandleKul;

        private readonly IImportExportFiskePlaneringService ImportExportFiskePlaneringService;

        private readonly IAdwRedskapDetaljnivaService AdwRedskapDetaljnivaService;

        private readonly IAdwArsUndersokningService AdwArsUndersokningService;



        private KregFiske _fiske;

        private AdwFiske _adwFiske;

        /// <summary>
        /// Static so that only the newest instance keeps its handler attached to
        /// AppDomain.UnhandledException.
        /// </summary>
        private static PlanFiskeVm _unhandledExceptionOwner;



        public event PropertyChangedEventHandler PropertyChanged;



        public KregFiske Fiske

            {

                get => _fiske;

                set

                {

                    if (Equals(_fiske, value)) return;

                    _fiske = value;

                    OnPropertyChanged();

                }

            }



            public AdwFiske AdwFiske

                {

                    get => _adwFiske;

                    set

                    {

                        if (Equals(_adwFiske, value)) return;

                        _adwFiske = value;

                        OnPropertyChanged();

                    }

                }



        public PlanFiskeVm(



            IAdwRedskapGrundTypService adwRedskapGrundTypService,



            IAdwRedskapService adwRedskapService,



            IKregObservationService kregObservationService,



            IKregFiskeService kregFiskeService,



            IKregIndividProvService kregIndividProvService,



            IKregOmgivningDataListaService kregOmgivningDataListaService,



            ViewModels.Common.Interfaces.IHandleKul handleKul,



            IImportExportFiskePlaneringService importExportFiskePlaneringService,



            IAdwRedskapDetaljnivaService adwRedskapDetaljnivaService,



            IAdwArsUndersokningService adwArsUndersokningService,



            IUnitOfWork unitOfWork,



            KregFiske fiske = null)
        {

            // The previous owner's handler is detached before this one attaches, so opening the
            // screen again does not stack handlers that would each show dialogs and delete their
            // own fiske.
            if (_unhandledExceptionOwner != null)
                AppDomain.CurrentDomain.UnhandledException -= _unhandledExceptionOwner.CurrentDomainOnUnhandledException;
            _unhandledExceptionOwner = this;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;



            UnitOfWorkComplete = unitOfWork.Complete;



            Fiske = fiske;



            AdwFiske = new AdwFiske();



            AdwRedskapGrundTypService = adwRedskapGrundTypService;



            AdwRedskapService = adwRedskapService;



            KregObservationService = kregObservationService;



            KregFiskeService = kregFiskeService;



            KregIndividProvService = kregIndividProvService;



            KregOmgivningDataListaService = kregOmgivningDataListaService;



            HandleKul = handleKul;



            ImportExportFiskePlaneringService = importExportFiskePlaneringService;



            AdwRedskapDetaljnivaService = adwRedskapDetaljnivaService;



            AdwArsUndersokningService = adwArsUndersokningService;



            // Runs last, after every service field is assigned.
            HandleKul.TrySetKulIdForUndersokning(Fiske);



        }

        public bool DoesKulIdExists()



        {

            // Reads KulId from the fiske fetched through the service, not from the Fiske held
            // here; a KulId of zero or below counts as missing.
            return KregFiskeService.Get(Fiske.Id).KulId > 0;

        }



        public void SelectMall()



        {



            // Class and method names are captured here and passed down, so a template error is
            // logged against SelectMall and not against ImportFiskeFromMall.
            var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;



            var currentMethod = MethodBase.GetCurrentMethod()?.Name;



            // Survey types handed to the template chooser together with the current template.
            var parameterList = new List<Undersokningstyp> { Undersokningstyp.Fiske, Undersokningstyp.Kryssmaths };



            var fiskeMall =



                AdwParameterButtons.AdwFiskeMallParameter



                    .SelectFiskeMall(Fiske.AdwFiskeMall, parameterList);
            // Avbryt gives back the current template, which is not imported again.
            if (fiskeMall == Fiske.AdwFiskeMall) return;



            Fiske.AdwFiskeMall = fiskeMall;







            // FiskeMallSelected is true when the chosen template has the Default id, so picking
            // that entry stores it on Fiske but imports nothing and commits nothing here.
            if (FiskeMallSelected())



                return;



            ImportFiskeFromMall(currentClass, currentMethod);



        }



        public void SelectAr()

        {

            var year =

                AdwParameterButtons.AdwYearParameter

                    .SelectYear(Fiske.Ar.ToString());



            Fiske.Ar = year;



            // Nollställ årsundersökning om året

            // ändras och de inte stämmer överens

            if (Fiske.AdwArsUndersokning.ArsUndersokningAr != Fiske.Ar)

                Fiske.AdwArsUndersokning = AdwArsUndersokningService.Get(Default);



            UnitOfWorkComplete();



        }



        public void SelectNamn()

        {

            var fiskenamn =

                AdwParameterButtons.AdwUndersokningsNamnParameter

                    .SelectNamn(Fiske.Namn, true);



            Fiske.Namn = fiskenamn;



            UnitOfWorkComplete();

        }



        // fisket har inga observationer, bjud in att byta

        // eller fisket har observationer, bjud in att radera och byta..

        public void SelectArea()

        {



            // Observations are checked first so that the confirmation only appears when there is
            // something to lose.
            if (KregObservationService.GetAllFromFiske(Fiske.Id).Any())

            {

                var yesNo = new YesNoOverlay(ConfirmMessage) { ShowInTaskbar = false };

                var result = yesNo.ShowDialog();

                

                // ShowDialog returns a nullable bool; only an explicit false stops here, so a null
                // result goes on to the deletion.
                if (result == false)

                    return;



                // The removal is committed before the area chooser opens, so the observations stay
                // deleted even if the chooser then hands back the same area.
                KregObservationService.RemoveAllFromFiske(Fiske.Id);

                UnitOfWorkComplete();



            }



            var area =

                AdwParameterButtons.AdwAreaParameter

                    .SelectArea(Fiske.AdwArea);



            Fiske.AdwArea = area;



            UnitOfWorkComplete();



        }

        public void SelectSyfte()

        {

            var syfte = AdwParameterButtons.AdwSyfteParameter.SelectSyfte(Fiske.AdwSyfte);



            Fiske.AdwSyfte = syfte;



            UnitOfWorkComplete();



        }



        public void SelectRedskapstyp()

        {

            var redskapGrundTyp =

                AdwParameterButtons.AdwRedskapsGrundtypParameter

                    .SelectRedskapsGrundtyp(Fiske.AdwRedskapsgrundtyp);
            // Avbryt gives back the current base type, which keeps its gear.
            if (redskapGrundTyp == Fiske.AdwRedskapsgrundtyp) return;

            

            Fiske.AdwRedskapsgrundtyp = redskapGrundTyp;

            // A new base type invalidates the gear, so the gear is reset to the Default record and
            // committed; the detail level is left as it was.
            Fiske.AdwRedskap = AdwRedskapService.Get(Default);



            UnitOfWorkComplete();

        }



        public void SelectRedskap()

        {



            var redskap = AdwParameterButtons.AdwRedskapParameter.SelectRedskap(Fiske.AdwRedskap, Fiske.AdwRedskapsgrundtyp);
            // Avbryt gives back the current gear, which keeps its detail level.
            if (redskap == Fiske.AdwRedskap) return;

            

            Fiske.AdwRedskap = redskap;





            // Choosing the Default gear stores it on Fiske but returns before any commit, leaving
            // the base type and detail level unchanged.
            if (IsDefaultRedskapSelected())

                return;



            // A gear that carries a base type id pulls AdwRedskapsgrundtyp into line with it, so
            // after this step the base type matches the chosen gear.
            if (IsRedskapSelected())

            {

                var id = Fiske.AdwRedskap.RedgrtypId.GetValueOrDefault();

                Fiske.AdwRedskapsgrundtyp = AdwRedskapGrundTypService.Get(id);

            }

            

            // Every other gear change resets the detail level to the value
            // SetDefaultRedskapsdetaljNiva picks.
            Fiske.AdwRedskapsdetaljniva = SetDefaultRedskapsdetaljNiva();



            UnitOfWorkComplete();

        }



        private AdwRedskapsdetaljniva SetDefaultRedskapsdetaljNiva()

        {

            // Example: a gear with RedId 1108 gets detail level record 1, while a gear with any
            // other RedId gets the Default record.
            return Fiske.AdwRedskap.RedId != FågelinventeringsapparatSevastikId

                ? AdwRedskapDetaljnivaService.Get(Default)

                : AdwRedskapDetaljnivaService.Get(1);

        }



        private bool IsRedskapSelected()



        {

            // False when either the gear or its base type id is null.
            return Fiske.AdwRedskap?.RedgrtypId != null;

        }





        public void SelectRedskapsdetaljniva()



        {



            var detaljNiva =



                AdwParameterButtons.AdwRedskapDetaljnivaParemeter



                    .SelectRedskapDetaljniva(Fiske.AdwRedskapsdetaljniva);



            Fiske.AdwRedskapsdetaljniva = detaljNiva;



            UnitOfWorkComplete();



        }



        public void SelectLangdgruppsskala()



        {



            var langdStandard =



                AdwParameterButtons.AdwLangdstandardParameter



                    .SelectLangdstandard(Fiske.AdwLangdstandard);



            Fiske.AdwLangdstandard = langdStandard;



            UnitOfWorkComplete();



        }



        public void SelectProgram()

        {



            var program =



                AdwParameterButtons.AdwProgramParameter



                    .SelectProgram(Fiske.AdwProgram);



            Fiske.AdwProgram = program;



            UnitOfWorkComplete();



        }



        public void SelectTidtyp()

        {

            var tidtyp =

                AdwParameterButtons.AdwTidtypParameter

                    .SelectTidtyp(Fiske.AdwTidtyp);



            Fiske.AdwTidtyp = tidtyp;



            UnitOfWorkComplete();

        }



        public void SelectFisketyp()



        {



            var fisketyp =



                AdwParameterButtons.AdwFisketypParameter



                    .SelectFisketyp(Fiske.AdwFisketyp);



            // Nollställ signalflaggor och fangsttyper

            // när fisketypen ändras

            if (fisketyp?.FisketypId != Fiske.AdwFisketyp?.FisketypId)

            {



                // The condition compares ids through null-conditionals, so going from no type to a
                // type, or to a different id, clears these; picking a type with the same id keeps
                // them. Example: FisketypId 3 to 5 clears the catch types and flags, 3 to 3 does
                // not.
                Fiske.AdwFangsttyper.Clear();

                Fiske.UpprepadeProv = false;

                Fiske.Vegetation = false;

                Fiske.Substrat = false;

                Fiske.Sjukkontroll = false;

                Fiske.Redskapsskada = false;

                Fiske.Storning = false;

                Fiske.InsamlingsFiske = false;

                Fiske.FangstUtanVikt = false;

            }



            // Assigned only after the comparison above, which needs the old fiske type.
            Fiske.AdwFisketyp = fisketyp;



            UnitOfWorkComplete();

        }



        public void SelectUpphovsrattsinnehavare()

        {

            var person =

                AdwParameterButtons.AdwpersonParameter.SelectUserByRole(

                    Fiske.AdwPersonUpphovsrätt,

                    SessionRole.PersonalLäsaRapport,

                    ChoiceOverlayNames.PersonalUpphovsrätt.GetDisplayName());



            Fiske.AdwPersonUpphovsrätt = person;

            UnitOfWorkComplete();

        }



        public void SelectUndersokningsplan()

        {

            var undersokningsplan =

                AdwParameterButtons.AdwUndersokningsplanParameter.SelectUndersokningsplan(Fiske.AdwUndersokplan);



            Fiske.AdwUndersokplan = undersokningsplan;

            UnitOfWorkComplete();

        }



        public void SelectKontrollant()

        {

            var person =

                AdwParameterButtons.AdwpersonParameter.SelectUserByRole(

                    Fiske.AdwPersonKontrollant,

                    SessionRole.Datakontroll,

                    ChoiceOverlayNames.Datakontroll.GetDisplayName());



            Fiske.AdwPersonKontrollant = person;

            UnitOfWorkComplete();

        }



        public void SelectYrkesfiskare()

        {

            var person =

                AdwParameterButtons.AdwpersonParameter.SelectUserByRole(

                    Fiske.AdwPersonYrkesfiskare,

                    SessionRole.Administratör,

                    ChoiceOverlayNames.Yrkesfiskare.GetDisplayName());



            Fiske.AdwPersonYrkesfiskare = person;

            UnitOfWorkComplete();

        }



        public void SelectArsundersokning()

        {

            var arsUndersokning =

                AdwParameterButtons.AdwArsundersokningParameter.SelectArsUndersokning(Fiske.AdwArsUndersokning,

                    Fiske.Ar);



            Fiske.AdwArsUndersokning = arsUndersokning;

            UnitOfWorkComplete();

        }

        public void SetDefaultYear()



        {

            // Takes the year from the local clock and commits it at once.
            Fiske.Ar = DateTime.Now.Year;

            UnitOfWorkComplete();

        }



        private void ImportFiskeFromMall(string currentClass, string currentMethod)

        {

            HandleCursor.SetBusyState();



            try

            {

                var fiskePlaneringJson = Fiske.AdwFiskeMall.Mall;

                // Parsing runs before anything is removed, so a template that fails to parse
                // throws into the catch with the existing plan still in place.
                var importFiske =

                    ImportExportFiskePlaneringService.CreateFiskeFromJsonFormat(fiskePlaneringJson, App.UnitOfWork);

                // Observations, individual samples, environment data lists and the plan itself are
                // cleared so that the template's plan is applied to an empty fiske.
                ClearPlaneringFromFiske();

                KregFiskeService.SetPlanFromMall(Fiske, importFiske, App.SessionHandler.User);

                // Reached only when parsing and applying both succeed; on failure nothing is
                // committed here.
                UnitOfWorkComplete();

            }

            catch (Exception ex)

            {

                // The exception's own text is shown to the user as part of the message.
                var message = "Mallen innehåller fel:\n\n" +

                              $"{ex.Message}";

                LogError(ex, message, currentClass, currentMethod);

                var errorOverlay = new MessageOverlay(message) { ShowInTaskbar = false };

                errorOverlay.ShowDialog();

            }

        }



        private bool IsDefaultRedskapSelected()

        {

            // A null gear counts as not the default gear.
            return Fiske.AdwRedskap != null && Fiske.AdwRedskap.RedId == Default;

        }



        private bool FiskeMallSelected()

        {

            // Dereferences AdwFiskeMall, so a template must be set before this runs.
            return Fiske.AdwFiskeMall.Id == Default;

        }



        private void ClearPlaneringFromFiske()

        {

            KregObservationService.RemoveAllFromFiske(Fiske.Id);

            KregIndividProvService.RemoveAllFromFiske(Fiske.Id);

            KregOmgivningDataListaService.RemoveAllFromFiske(Fiske.Id);

            KregFiskeService.ClearFiskePlan(Fiske);

        }



        private void DeleteFiske()

        {



            var fiske = KregFiskeService.Get(Fiske.Id);



            // Returns without removing or committing when the service reports no such fiske.
            if (!KregFiskeService.FiskeExists(fiske.Id))

                return;



            KregFiskeService.Remove(fiske.Id);

            UnitOfWorkComplete();



        }



        /// <summary>
        /// Shows the error, tries to delete the fiske being planned, and then ends the process with
        /// exit code 0 whether or not the deletion succeeded.
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)



        {



            var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;



            var currentMethod = MethodBase.GetCurrentMethod()?.Name;



            var unhandledExceptionThrown = unhandledExceptionEventArgs.ExceptionObject as Exception;



            // A payload that is not an Exception returns here, before any logging, deletion or
            // exit.
            if (unhandledExceptionThrown == null)



                return;



            var genericMessage = $"Kunde inte hämta önskat data:\n\n" +

                                 $"{unhandledExceptionThrown.Message}\n\n" +

                                 $"Kontrollera att Referensdata är laddat.\n\n" +

                                 $"Avslutar KREG.";



            LogError(unhandledExceptionThrown, genericMessage, currentClass, currentMethod);



            var errorOverlay = new MessageOverlay(genericMessage) { ShowInTaskbar = false };

            errorOverlay.ShowDialog();



            // Deletion errors are caught and shown so that the exit below still runs.
            try

            {

                DeleteFiske();

            }

            catch (Exception ex)

            {

                genericMessage = $"Kunde inte radera fisket:\n\n" +

                                 $"{ex.Message}\n\n" +

                                 "Avslutar KREG.";



                LogError(unhandledExceptionThrown, genericMessage, currentClass, currentMethod);

                errorOverlay = new MessageOverlay(genericMessage) { ShowInTaskbar = false };

                errorOverlay.ShowDialog();

            }



            Environment.Exit(0);



        }



        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)

        {



            // LoggerService is resolved from the container on each call, which lets LogError stay
            // static and serve the static-free handler as well.
            var loggerService = App.Contanier.GetInstance<LoggerService>();



            var logEntry = new Logger.LogPost { Message = message };



            loggerService.LogError(new List<Logger.LogPost> { logEntry }, currentClass, currentMethod, ex);



        }



        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)

        {

            // CallerMemberName fills in the calling property's name, so the setters pass no
            // argument.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }



    }



}
