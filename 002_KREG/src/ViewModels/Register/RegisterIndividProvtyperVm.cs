/*
 * Routes one registration step for an individ to the matching update call on an
 * IRegisterIndividVm. The provtyp id in the DTO is cast to IndividProvTyp, and a switch picks the
 * handler, usually passing the DTO, the current individ and the type itself. Weight and length
 * types also get the chart control, while the sex and symptom types run several view-model calls
 * in a fixed order. After the switch, SaveUnitOfWork is called and the handler's string is
 * returned. Grouping values, or ids with no case, throw instead and never reach the save.
 */
using System;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.View.UserControls;
using KREG.ViewModels.Register.Interfaces;

namespace KREG.ViewModels.Register
{
    /// <summary>
    /// Hanterar en del av individregistreringen.
    /// Denna klass ska bara anropas ifrån RegisterIndividVm.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class RegisterIndividProvtyperVm
    {
        #region Constants
        
        /// <summary>
        /// Returned from the PockemärkenSymptom branch when the individ holds at least one disease
        /// after the new selection is added. Other paths return their handler's string or an empty
        /// one.
        /// </summary>
        private const string Sjukdomregistrerad = "Sjukdom registrerad";
        
        #endregion Constants

        #region Fields
        
        /// <summary>
        /// Only state the class keeps between calls. It is reassigned at the start of every call
        /// before any use, so a call never depends on the value left by an earlier one.
        /// </summary>
        private IRegisterIndividVm _registerIndividVm;
        
        #endregion Fields

        #region Public methods

        /// <summary>
        /// Hanterar provtypmanagementet för registrering av olika värden för individ.
        /// </summary>
        public string RegisterAndGetIndividProvValues(
            IRegisterIndividVm registerIndividVm,
            WeightLengthChartControl       weightLengthChart,
            DtoProvtypForIndividProver     dtoProvtypForIndividProver,
            DtoIndivid                     dtoCurrentIndivid)
        {                
            // Stored before the switch because every branch and the final save go through the
            // field, not the parameter.
            _registerIndividVm = registerIndividVm;
            // Starts empty, so branches that assign nothing return an empty string. These are the
            // display-only types and a false SelectSymptom.
            var result                  = string.Empty;

            // Any integer casts to the enum without error. An id matching no case label falls to
            // default and throws before the save, so the caller gets an exception and no string.
            switch ((IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id)
            {
                
                // These six weight and length types are the only handlers here that receive the
                // chart control. They also pass the type, so one method can tell which value it
                // updates.
                case IndividProvTyp.Vikt:
                    result = _registerIndividVm.UpdateWeightOrLength(weightLengthChart, dtoProvtypForIndividProver, IndividProvTyp.Vikt, dtoCurrentIndivid);
                    break;
                case IndividProvTyp.Längd:
                    result = _registerIndividVm.UpdateWeightOrLength(weightLengthChart, dtoProvtypForIndividProver, IndividProvTyp.Längd, dtoCurrentIndivid);
                    break;
                case IndividProvTyp.Hälgd:
                    result = _registerIndividVm.UpdateWeightOrLength(weightLengthChart, dtoProvtypForIndividProver, IndividProvTyp.Hälgd, dtoCurrentIndivid);
                    break;
                case IndividProvTyp.Kroppsvikt:
                    result = _registerIndividVm.UpdateWeightOrLength(weightLengthChart, dtoProvtypForIndividProver, IndividProvTyp.Kroppsvikt, dtoCurrentIndivid);
                    break;
                case IndividProvTyp.VikteFörEvisceration:
                    result = _registerIndividVm.UpdateWeightOrLength(weightLengthChart, dtoProvtypForIndividProver, IndividProvTyp.VikteFörEvisceration, dtoCurrentIndivid);
                    break;
                case IndividProvTyp.VikteEfterEvisceration:
                    result = _registerIndividVm.UpdateWeightOrLength(weightLengthChart, dtoProvtypForIndividProver, IndividProvTyp.VikteEfterEvisceration, dtoCurrentIndivid);
                    break;

                // Yes/no findings share one handler. The enum value passed in decides which
                // property is set. The "… förekomst", "… sparad" and "… finns" types are such
                // findings.
                case IndividProvTyp.ParasitAnguillicolaforekomst:
                case IndividProvTyp.Leverparasitforekomst:
                case IndividProvTyp.GalarSparade:
                case IndividProvTyp.FenaSparad:
                case IndividProvTyp.HelkroppSparad:
                case IndividProvTyp.MuskelSparad:
                case IndividProvTyp.BlodSparat:
                case IndividProvTyp.GonadSparad:
                case IndividProvTyp.LeverSparad:
                case IndividProvTyp.TarmSparad:
                case IndividProvTyp.OgaSparat:
                case IndividProvTyp.GallaSparad:
                case IndividProvTyp.MagsackSparad:
                case IndividProvTyp.FettfenaFinns:
                case IndividProvTyp.KemiskMarkning:
                case IndividProvTyp.ProvForRadionuklidMixprov:
                case IndividProvTyp.DnaProvSparad:
                case IndividProvTyp.SiProvSparad:
                case IndividProvTyp.SiProvSparadMixprov:
                case IndividProvTyp.Neuromaster:
                case IndividProvTyp.LangdklassSaknas:
                case IndividProvTyp.IngenVikt:
                case IndividProvTyp.Bränndys:
                    // The cast id equals the matched label, so each type in the group reaches
                    // UpdateYesNoValueForProvtyp as itself. For example, an Id that casts to
                    // FenaSparad passes FenaSparad.
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, (IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id);
                    break;
                // This case and the single yes/no cases that follow call the same handler as the
                // group above. They write the type out instead of casting it from the id.
                case IndividProvTyp.Dryckning:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Dryckning);
                    break;
                case IndividProvTyp.UtanKull:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.UtanKull);
                    break;
                case IndividProvTyp.TaCsection:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.TaCsection);
                    break;
                case IndividProvTyp.SkadorAvSlagsmål:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.SkadorAvSlagsmål);
                    break;
                case IndividProvTyp.UppenbarTyngdförlust:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.UppenbarTyngdförlust);
                    break;   
                case IndividProvTyp.UppenbartBenbrott:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.UppenbartBenbrott);
                    break;
                case IndividProvTyp.Blodvite:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Blodvite);
                    break;
                case IndividProvTyp.Infanticid:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Infanticid);
                    break;
                case IndividProvTyp.Felfritt:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Felfritt);
                    break;

                case IndividProvTyp.Kön:
                    // Vi klonar vårt Individobjekt för att kunna jämföra könet före och efter uppdateringen.
                    var clonedIndivid = dtoCurrentIndivid.Individ.Clone() as KregIndivid;
                    // Wrapped because RemoveIndividFromGraph takes a DtoIndivid. It carries the
                    // individ as it was before UpdateKon ran.
                    var dtoClonedIndivid = new DtoIndivid { Individ = clonedIndivid };
                
                    result = _registerIndividVm.UpdateKon(dtoCurrentIndivid, dtoProvtypForIndividProver);
                   
                    // Compares the updated individ with the pre-update clone. Because &&
                    // short-circuits, HasSelectedMetodikKonsfordelning is called only when
                    // HasKonChangedFromHona returns true, and both must be true before anything is
                    // removed.
                    if (_registerIndividVm.HasKonChangedFromHona (dtoCurrentIndivid.Individ, clonedIndivid) 
                        && _registerIndividVm.HasSelectedMetodikKonsfordelning())
                    {
                        // Ta bort den individen från viewn och töm de värden som visas upp i grafens kurvor.
                        _registerIndividVm.RemoveIndividFromGraph(weightLengthChart, dtoClonedIndivid);
                        // Runs after the graph removal. The result from UpdateKon is not
                        // reassigned, so neither removal changes the returned text.
                        _registerIndividVm.RemoveDataForHona(dtoCurrentIndivid, dtoProvtypForIndividProver);
                    }
                    // Reached whether or not the removals ran, so the save after the switch
                    // follows every sex update.
                    break;
                
                case IndividProvTyp.Kommentar:
                    // Only the individ is passed; this branch does not use the provtyp DTO.
                    result = _registerIndividVm.ManageKommentar(dtoCurrentIndivid);
                    break;
                
                case IndividProvTyp.Ålder:
                    // As in most branches, the handler's string is returned unchanged.
                    result = _registerIndividVm.UpdateAlder(dtoCurrentIndivid, dtoProvtypForIndividProver);
                    break;
                
                case IndividProvTyp.GonadStatus:
                    result = _registerIndividVm.UpdateGonadStatus(dtoCurrentIndivid, dtoProvtypForIndividProver);
                    break;
                
                // Four calls run in order: load earlier diseases, ask for a selection, remove,
                // then add. The load comes before the selection, so it runs even when
                // SelectSymptom returns false.
                case IndividProvTyp.PockemärkenSymptom:
                    // Hämta individens lista på tidigare registrerade sjukdomar.
                    _registerIndividVm.GetSjukdomarForIndivid(dtoCurrentIndivid);

                    // An empty selection leaves the result empty, and the earlier diseases stay
                    // untouched, because the removal comes only after this check. A cancelled one
                    // gives back the earlier diseases.
                    if (!_registerIndividVm.SelectSymptom())
                    {
                        // Skips the removal and the addition but not the SaveUnitOfWork call after
                        // the switch. The result is still the empty string set at the start.
                        break;
                    }

                    // Töm och gör en ny lista på sjukdomar.
                    _registerIndividVm.RemoveSjukdomarIfExists(dtoCurrentIndivid);
                    // Must come after RemoveSjukdomarIfExists. Swapping the two calls would run
                    // the removal after the new diseases are added.
                    _registerIndividVm.AddSelectedSjukdomar(dtoCurrentIndivid);
                    // The null check comes first, so Count is never read on a null list. For
                    // example, two added diseases give Count 2 and the constant text, while a null
                    // or empty list gives an empty string.
                    result = dtoCurrentIndivid.Individ.KregIndividSjuka != null &&
                             dtoCurrentIndivid.Individ.KregIndividSjuka.Count > 0
                        ? Sjukdomregistrerad
                        : string.Empty;
                    break;

                // These types use UpdateWeight without the chart, so the chart is not redrawn for
                // them. The part weights are checked against the total weight there.
                case IndividProvTyp.TotalviktExklMageTarmarGonad:
                case IndividProvTyp.TotalviktExklLeverMageTarmarGonad:
                case IndividProvTyp.TotalviktExklLeverMageTarmar:
                case IndividProvTyp.TotalviktExklMageTarmar:
                case IndividProvTyp.Gonadvikt:
                case IndividProvTyp.Levervikt:
                case IndividProvTyp.MagTarmpaketVikt:
                case IndividProvTyp.RadiologiskVikt:
                case IndividProvTyp.BotkroppMått:
                    // Same cast-id pattern as the yes/no group, so each type reaches UpdateWeight
                    // as its own value. No chart is passed, unlike the six types at the top.
                    result = _registerIndividVm.UpdateWeight(dtoProvtypForIndividProver, dtoCurrentIndivid, (IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id);
                    break;
                
                case IndividProvTyp.PannbenMått:
                    // Shares UpdateWeight with the group above but is written as its own case with
                    // a literal type.
                    result = _registerIndividVm.UpdateWeight(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.PannbenMått);
                    break;

                // Integer measures share one handler, keyed by the enum value passed in. Counts
                // and ages in years are whole numbers.
                case IndividProvTyp.Antalparasiter:
                case IndividProvTyp.GalraffstanderAntalHogersida:
                case IndividProvTyp.GalraffstanderAntal:
                case IndividProvTyp.AntalIndivider:
                case IndividProvTyp.Smoltalder:
                case IndividProvTyp.Havsalder:
                case IndividProvTyp.MaskhalsMått:
                    // Each type in the group is passed to UpdateGenericIntValue as its own enum
                    // value. The single-type integer cases below call the same method.
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, (IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id);
                    break;

                // Like the integer group above. The following single cases up to HöftbenbredMått
                // also use UpdateGenericIntValue, except the Vridenhet pair.
                case IndividProvTyp.YttreöronMått:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.YttreöronMått);
                    break;

                case IndividProvTyp.Svanslängd:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.Svanslängd);
                    break;

                // These types are routed to UpdateVridenhetValueForProvtyp (vänster/höger).
                case IndividProvTyp.Vridenhet:
                case IndividProvTyp.VänsterbaktassMått:
                    // Both types go to one handler with their own enum value, so the handler
                    // decides how each is stored.
                    result = _registerIndividVm.UpdateVridenhetValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, (IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id);
                    break;

                case IndividProvTyp.Svanstjocklek:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.Svanstjocklek);
                    break;

                case IndividProvTyp.HärdarelängdMått:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.HärdarelängdMått);
                    break;

                case IndividProvTyp.HalkyllequoteinklrepläderMått:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.HalkyllequoteinklrepläderMått);
                    break;

                case IndividProvTyp.BröstkorgMed:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.BröstkorgMed);
                    break;

                case IndividProvTyp.Halskärlståndsmellankotmellvärklekogh:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.Halskärlståndsmellankotmellvärklekogh);
                    break;

                case IndividProvTyp.HöftbenbredMått:
                    result = _registerIndividVm.UpdateGenericIntValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.HöftbenbredMått);
                    break;

                case IndividProvTyp.Livmoderärhopvuxen:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Livmoderärhopvuxen);
                    break;

                case IndividProvTyp.Föraredidethärförsöket:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Föraredidethärförsöket);
                    break;

                case IndividProvTyp.Kanskeredanmed:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Kanskeredanmed);
                    break;
                
                case IndividProvTyp.Harsevulvareportisknippan:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Harsevulvareportisknippan);
                    break;
                
                case IndividProvTyp.Harkorthäradesvansen:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Harkorthäradesvansen);
                    break;
                
                case IndividProvTyp.Gultublickarummetbroställback:
                    // Routed to UpdateWeight rather than the yes/no handler used by the cases
                    // around it.
                    result = _registerIndividVm.UpdateWeight(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.Gultublickarummetbroställback);
                    break;

                case IndividProvTyp.UteN:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.UteN);
                    break;

                case IndividProvTyp.NackeFin:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.NackeFin);
                    break;

                case IndividProvTyp.HarvaxKorsenRygg:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.HarvaxKorsenRygg);
                    break;

                case IndividProvTyp.Gördevänsterbakftassdynså:
                    // Also routed to UpdateWeight, between yes/no cases.
                    result = _registerIndividVm.UpdateWeight(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.Gördevänsterbakftassdynså);
                    break;
                
                case IndividProvTyp.Solnedgång:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Solnedgång);
                    break;
                
                case IndividProvTyp.Ogondiameter:
                case IndividProvTyp.Fangstmaska:
                case IndividProvTyp.Fetthalt:
                case IndividProvTyp.HogerOgaHorisontell:
                case IndividProvTyp.HogerOgaVertikal:
                case IndividProvTyp.VansterOgaHorisontell:
                case IndividProvTyp.VansterOgaVertikal:
                case IndividProvTyp.HogerBrostfena:
                case IndividProvTyp.VansterBrostfena:
                case IndividProvTyp.VänsterbaktassMedpapper:
                    // Decimal measures go to UpdateGenericDecimalValue, keyed by the enum value as
                    // in the integer group. The single-type cases after it call the same method.
                    result = _registerIndividVm.UpdateGenericDecimalValue(dtoProvtypForIndividProver, dtoCurrentIndivid, (IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id);
                    break;

                case IndividProvTyp.VänsterbaktassUtanpapper:
                    result = _registerIndividVm.UpdateGenericDecimalValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.VänsterbaktassUtanpapper);
                    break;

                case IndividProvTyp.HögerbaktassMedpapper:
                    result = _registerIndividVm.UpdateGenericDecimalValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.HögerbaktassMedpapper);
                    break;

                case IndividProvTyp.HögerbaktassUtanpapper:
                    result = _registerIndividVm.UpdateGenericDecimalValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.HögerbaktassUtanpapper);
                    break;

                case IndividProvTyp.BenaUtanFibula:
                    result = _registerIndividVm.UpdateGenericDecimalValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.BenaUtanFibula);
                    break;

                case IndividProvTyp.BenaMedFibula:
                    result = _registerIndividVm.UpdateGenericDecimalValue(dtoProvtypForIndividProver, dtoCurrentIndivid, IndividProvTyp.BenaMedFibula);
                    break;

                case IndividProvTyp.Skrovmålstagnad:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Skrovmålstagnad);
                    break;

                case IndividProvTyp.Beläggning0:
                    result = _registerIndividVm.UpdateYesNoValueForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver, IndividProvTyp.Beläggning0);
                    break;

                // These types are recognised but update nothing here. The method still reaches the
                // save below and returns an empty string. The id and running-number buttons are
                // display-only.
                case IndividProvTyp.Sjukdom:
                case IndividProvTyp.Id:
                case IndividProvTyp.Lopnummer:
                case IndividProvTyp.Foto:
                case IndividProvTyp.Position:
                case IndividProvTyp.Provnummer:
                    break;

                // enums för mätgrupp nummer ska inte implementeras i formulären.
                case IndividProvTyp.None:
                case IndividProvTyp.Evisceration:
                case IndividProvTyp.MätVärden:
                case IndividProvTyp.MätSlaktat:
                case IndividProvTyp.ChemicalIntake:
                case IndividProvTyp.FysicalImpact:
                case IndividProvTyp.InfectionInflammation:
                case IndividProvTyp.Mätbenpreparat:
                default:
                    // Built with the parameterless constructor, so the exception names neither the
                    // parameter nor the id. The grouping values listed and any id without a named
                    // case end here, and SaveUnitOfWork is not called.
                    throw new ArgumentOutOfRangeException();
            }
            // Runs once per call after whichever handler ran. GetCurrentMethod hands
            // SaveUnitOfWork the MethodBase of RegisterAndGetIndividProvValues itself.
            _registerIndividVm.SaveUnitOfWork(System.Reflection.MethodBase.GetCurrentMethod());
            // Returned after the save, so a handler's string reaches the caller only if
            // SaveUnitOfWork returns without throwing.
            return result;
        }

        #endregion Public methods
    }
}
