/*
 * Shows and controls the sample-type buttons inside one ItemsControl for the individual being
 * registered. Each button carries a DtoProvtypForIndividProver in its Tag, and the Id of that
 * object's AdwProvTyp, read as an IndividProvTyp, decides how the button is filled or toggled.
 * Values come from IRegisterIndividVm, which also formats units and decides which buttons to
 * enable. The text goes into the TextBlock named by ParameterValue inside each button. The class
 * keeps no state of its own beyond its two readonly references: every method searches the
 * ItemsControl's visual children again on each call and acts on whatever buttons it finds.
 */
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.ViewModels.Register.Interfaces;
using KREG.View.Interface;
using KREG.XAML.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KREG.View.Register
{
    /// <summary>
    /// Turns the view model's data for the current individual into button texts, enabled states and
    /// border styles. The IManageProvtypButtons interface exposes the public methods.
    /// </summary>
    public class ManageProvtypButtons : IManageProvtypButtons
    {
        /// <summary>
        /// Name of the TextBlock inside each button that holds the shown value. Only TextBlocks
        /// with exactly this name are written or cleared.
        /// </summary>
        private const string ParameterValue = "TextBlockParameterValue";
        /// <summary>
        /// A parameter text equal to this string is shown as empty. For example,
        /// SetLopnummerButtonValue(0) sends "0", and the Lopnummer button ends up blank.
        /// </summary>
        private const string IngetLopnummerHona = "0";
        /// <summary>
        /// Text shown on the Kommentar button when the individual's first comment has text.
        /// </summary>
        private const string KommentarFinns = "Kommentar finns";
        /// <summary>
        /// Text shown on the Sjukdom button when at least one KregIndividSjuka entry exists.
        /// </summary>
        private const string Sjukdomregistrerad = "Sjukdom registrerad";
        /// <summary>
        /// Shown on a Gonadstatus button when the matching individual has no AdwGonadstatus and its
        /// Kon is Hona.
        /// </summary>
        private const string GonadStatusEjKontrollerad = "Gonadstatus ej kontrollerad";
        /// <summary>
        /// Text for a stored value of 0 in the yes/no parameters. GetYesNoValueForDecimal maps 0 to
        /// this and 1 to StringValueYes.
        /// </summary>
        private const string StringValueNo = "Nej";
        private const string StringValueYes = "Ja";
        /// <summary>
        /// Text for a stored value of 0 on the Vridenhet and Ovarier buttons. StringValueHoger is
        /// used for 1.
        /// </summary>
        private const string StringValueVanster = "Vänster";
        private const string StringValueHoger = "Höger";
        /// <summary>
        /// Source of the current individual, the stored parameter values, unit formatting, the
        /// method-selection flag and the per-button enable rule.
        /// </summary>
        private readonly IRegisterIndividVm RegisterIndividVm;
        /// <summary>
        /// Container whose visual children include every sample-type button handled here.
        /// </summary>
        private readonly ItemsControl ProvtyperItems;
       
        /// <summary>
        /// Stores both references without checking them. A null argument only fails later, when a
        /// method uses it.
        /// </summary>
        public ManageProvtypButtons(IRegisterIndividVm registerIndividVm, ItemsControl provtyperItems)
        {
            RegisterIndividVm = registerIndividVm;
            ProvtyperItems = provtyperItems;
        }

        /// <summary>
        /// Refreshes only the Alder buttons, and only when the current individual's Kon is Hona.
        /// For any other Kon, the Alder texts are left as they are.
        /// </summary>
        public void SetDefaultValueForProvtypAlderButtons()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                // Skips untagged buttons and every button whose sample type is not Alder.
                if (button.Tag == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Alder)
                {
                    continue;
                }
                // GetValueOrDefault turns a null Kon into the enum's default value before it is
                // compared with Hona.
                if (RegisterIndividVm.CurrentIndivid.Individ.Kon.GetValueOrDefault() == Kon.Hona)
                {
                    SetAlderButtonValue(RegisterIndividVm.CurrentIndivid, button);
                }
            }
        }

        /// <summary>
        /// Writes the stored value of every tagged button for the given individual. A button whose
        /// value is missing is not written, so it keeps its earlier text unless
        /// ClearAllParameterData emptied it first. Any sample type without a case here reaches the
        /// default branch, which throws and stops the loop, so the remaining buttons are not
        /// filled.
        /// </summary>
        public void SetButtonInitialValues(DtoIndivid dtoCurrentIndivid)
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                // The Tag is checked only for null; the cast above gives null for any other Tag
                // type.
                if (button.Tag == null)
                {
                    continue;
                }
                // The numeric AdwProvTyp.Id is cast to IndividProvTyp, so each id must match an
                // enum member that has a case below.
                var provtypId = (IndividProvTyp)dtoProvtypForIndividProver.AdwProvTyp.Id;
                switch (provtypId)
                {
                    // The declaration, on-pole and photo buttons show no stored value.
                    case IndividProvTyp.Foto:
                    case IndividProvTyp.Deklaration:
                        break;
                    case IndividProvTyp.PaBinga:
                        break;
                    case IndividProvTyp.Langd:
                        // The length is looked up twice: once here to test for a value, and again
                        // inside GetTotalLangdForIndividInMm to build the text.
                        if (GetTotalLangd(dtoCurrentIndivid.Individ).HasValue)
                        {
                            // AddEnhetToresult receives the sample type and the value text, and
                            // its result is what the button shows.
                            var langd = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, GetTotalLangdForIndividInMm(dtoCurrentIndivid.Individ));
                            SetParamterValueOnButton(button, langd);
                        }
                        break;
                    // ValT1 to ValT4, Halsvidd, Bakgardsvidd and Brostvidd read their value
                    // through GetVikt, which does the same lookup as GetIndividParameterValue. The
                    // unit is added by AddEnhetToresult.
                    case IndividProvTyp.ValT1:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.ValT1);
                            if (vikt.HasValue)
                            {
                                // If the value text comes out as exactly "0",
                                // SetParamterValueOnButton shows it as empty.
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.ValT2:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.ValT2);
                            if (vikt.HasValue)
                            {
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.ValT3:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.ValT3);
                            if (vikt.HasValue)
                            {
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.ValT4:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.ValT4);
                            if (vikt.HasValue)
                            {
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Halsvidd:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.Halsvidd);
                            if (vikt.HasValue)
                            {
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Bakgardsvidd:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.Bakgardsvidd);
                            if (vikt.HasValue)
                            {
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Brostvidd:
                        {
                            var vikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.Brostvidd);
                            if (vikt.HasValue)
                            {
                                var viktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vikt.Normalize().ToString());
                                SetParamterValueOnButton(button, viktValue);
                            }
                            break;
                        }
                    // Counts and measures such as Tarsogningar, Kottorlek and Flackstorlek are
                    // shown as the value text with the sample type's unit.
                    case IndividProvTyp.Tarsogningar:
                        {
                            var tarsogningar = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Tarsogningar);
                            if (tarsogningar.HasValue)
                            {
                                var tarsogningarValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, tarsogningar.Normalize().ToString());
                                SetParamterValueOnButton(button, tarsogningarValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Kottorlek:
                        {
                            var kottorlek = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Kottorlek);
                            if (kottorlek.HasValue)
                            {
                                var kottorlekValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, kottorlek.Normalize().ToString());
                                SetParamterValueOnButton(button, kottorlekValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Flackstorlek:
                        {
                            var flackstorlek = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Flackstorlek);
                            if (flackstorlek.HasValue)
                            {
                                var flackstorlekValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, flackstorlek.Normalize().ToString());
                                SetParamterValueOnButton(button, flackstorlekValue);
                            }
                            break;
                        }
                    // Vridenhet and Ovarier share one lookup by provtypId and show a side instead
                    // of a number. A stored 0 gives StringValueVanster, 1 gives StringValueHoger,
                    // and any other value gives an empty text.
                    case IndividProvTyp.Vridenhet:
                    case IndividProvTyp.Ovarier:
                        {
                            var ovarier = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, provtypId);
                            if (ovarier.HasValue)
                            {
                                // For example, a stored 1.0 compares equal to 1, so the button
                                // reads StringValueHoger.
                                var ovarierValue = GetVridenhetValueForDecimal(ovarier);
                                SetParamterValueOnButton(button, ovarierValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Staplat:
                        {
                            var staplat = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Staplat);
                            if (staplat.HasValue)
                            {
                                var staplatValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, staplat.Normalize().ToString());
                                SetParamterValueOnButton(button, staplatValue);
                            }
                            break;
                        }
                    case IndividProvTyp.StartsPermeabilet:
                        {
                            var startsPermeabilet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.StartsPermeabilet);
                            if (startsPermeabilet.HasValue)
                            {
                                var startsPermeabiletValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, startsPermeabilet.Normalize().ToString());
                                SetParamterValueOnButton(button, startsPermeabiletValue);
                            }
                            break;
                        }
                    case IndividProvTyp.HoftVid6Manad:
                        {
                            var hoftVid6Manad = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.HoftVid6Manad);
                            if (hoftVid6Manad.HasValue)
                            {
                                var hoftVid6ManadValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, hoftVid6Manad.Normalize().ToString());
                                SetParamterValueOnButton(button, hoftVid6ManadValue);
                            }
                            break;
                        }
                    case IndividProvTyp.ArStammad:
                        {
                            var arStammad = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.ArStammad);
                            if (arStammad.HasValue)
                            {
                                var arStammadValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, arStammad.Normalize().ToString());
                                SetParamterValueOnButton(button, arStammadValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Ansningscirkel:
                        {
                            var ansningscirkel = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Ansningscirkel);
                            if (ansningscirkel.HasValue)
                            {
                                var ansningsVarde = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, ansningscirkel.Normalize().ToString());
                                SetParamterValueOnButton(button, ansningsVarde);
                            }
                            break;
                        }
                    case IndividProvTyp.Avhang:
                        {
                            var avhang = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Avhang);
                            if (avhang.HasValue)
                            {
                                var avhangValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, avhang.Normalize().ToString());
                                SetParamterValueOnButton(button, avhangValue);
                            }
                            break;
                        }
                    // Barighet and the following flags are shown as yes/no text. A stored 1 gives
                    // StringValueYes and 0 gives StringValueNo. Any other number, such as 2, gives
                    // an empty string, which blanks the text instead of leaving it unchanged.
                    case IndividProvTyp.Barighet:
                        {
                            var barighet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Barighet);
                            if (barighet.HasValue)
                            {
                                var barighetValue = GetYesNoValueForDecimal(barighet);
                                SetParamterValueOnButton(button, barighetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.AvelNotareHane:
                        {
                            var avelNotareHane = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.AvelNotareHane);
                            if (avelNotareHane.HasValue)
                            {
                                var avelNotareHaneValue = GetYesNoValueForDecimal(avelNotareHane);
                                SetParamterValueOnButton(button, avelNotareHaneValue);
                            }
                            break;
                        }
                    case IndividProvTyp.AvelBastonghona:
                        {
                            var avelBastonghona = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.AvelBastonghona);
                            if (avelBastonghona.HasValue)
                            {
                                var avelBastonghonaValue = GetYesNoValueForDecimal(avelBastonghona);
                                SetParamterValueOnButton(button, avelBastonghonaValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Flughet:
                        {
                            var flughet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Flughet);
                            if (flughet.HasValue)
                            {
                                var flughetValue = GetYesNoValueForDecimal(flughet);
                                SetParamterValueOnButton(button, flughetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.FortfaringAvArmbagslederHoger:
                        {
                            var fortfaringsvardeArmbagslederHoger = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.FortfaringAvArmbagslederHoger);
                            if (fortfaringsvardeArmbagslederHoger.HasValue)
                            {
                                var fortfaringsvardeArmbagslederHogerValue = GetYesNoValueForDecimal(fortfaringsvardeArmbagslederHoger);
                                SetParamterValueOnButton(button, fortfaringsvardeArmbagslederHogerValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Fortvackning:
                        {
                            var fortvackning = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Fortvackning);
                            if (fortvackning.HasValue)
                            {
                                var fortvackningValue = GetYesNoValueForDecimal(fortvackning);
                                SetParamterValueOnButton(button, fortvackningValue);
                            }
                            break;
                        }
                    case IndividProvTyp.FortfaringAvArmbagslederVanster:
                        {
                            var fortfaringsvardeArmbagslederVanster = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.FortfaringAvArmbagslederVanster);
                            if (fortfaringsvardeArmbagslederVanster.HasValue)
                            {
                                var fortfaringsvardeArmbagslederVansterValue = GetYesNoValueForDecimal(fortfaringsvardeArmbagslederVanster);
                                SetParamterValueOnButton(button, fortfaringsvardeArmbagslederVansterValue);
                            }
                            break;
                        }
                    case IndividProvTyp.KanKnappaHalaKRForande:
                        {
                            var kanKnappaHalaKRForande = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.KanKnappaHalaKRForande);
                            if (kanKnappaHalaKRForande.HasValue)
                            {
                                var kanKnappaHalaKRForandeValue = GetYesNoValueForDecimal(kanKnappaHalaKRForande);
                                SetParamterValueOnButton(button, kanKnappaHalaKRForandeValue);
                            }
                            break;
                        }
                    // The "… förekomst", "… sparad" and "… finns" types are yes/no findings.
                    case IndividProvTyp.ParasitAnguillicolaforekomst:
                    case IndividProvTyp.Leverparasitforekomst:
                    case IndividProvTyp.GalarSparade:
                    case IndividProvTyp.FenaSparad:
                    case IndividProvTyp.HelkroppSparad:
                    case IndividProvTyp.MuskelSparad:
                    case IndividProvTyp.BlodSparat:
                    case IndividProvTyp.GonadSparad:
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
                    case IndividProvTyp.Lever:
                        {
                            // provtypId comes from the switch, so one lookup serves every type
                            // listed above.
                            var lever = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, provtypId);
                            if (lever.HasValue)
                            {
                                var leverValue = GetYesNoValueForDecimal(lever);
                                SetParamterValueOnButton(button, leverValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Nedoddhet:
                        {
                            var nedoddhet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Nedoddhet);
                            if (nedoddhet.HasValue)
                            {
                                var nedoddhetValue = GetYesNoValueForDecimal(nedoddhet);
                                SetParamterValueOnButton(button, nedoddhetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Njure:
                        {
                            var njure = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Njure);
                            if (njure.HasValue)
                            {
                                var njureValue = GetYesNoValueForDecimal(njure);
                                SetParamterValueOnButton(button, njureValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Svullenhet:
                        {
                            var svullenhet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Svullenhet);
                            if (svullenhet.HasValue)
                            {
                                var svullenhetValue = GetYesNoValueForDecimal(svullenhet);
                                SetParamterValueOnButton(button, svullenhetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Benskorhet:
                        {
                            var benskorhet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Benskorhet);
                            if (benskorhet.HasValue)
                            {
                                var benskorhetValue = GetYesNoValueForDecimal(benskorhet);
                                SetParamterValueOnButton(button, benskorhetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Vansklingar:
                        {
                            var vansklingar = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Vansklingar);
                            if (vansklingar.HasValue)
                            {
                                var vansklingarValue = GetYesNoValueForDecimal(vansklingar);
                                SetParamterValueOnButton(button, vansklingarValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Hufsynlig:
                        {
                            var hufsynlig = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Hufsynlig);
                            if (hufsynlig.HasValue)
                            {
                                var hufsynligValue = GetYesNoValueForDecimal(hufsynlig);
                                SetParamterValueOnButton(button, hufsynligValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Kon:
                        // Kon is always written, even when it is null, using whatever
                        // GetDisplayName returns for that value.
                        SetParamterValueOnButton(button, dtoCurrentIndivid.Individ.Kon.GetDisplayName());
                        break;
                    case IndividProvTyp.Alder:
                        // Same routine that SetDefaultValueForProvtypAlderButtons uses, but here
                        // it runs for every Kon.
                        SetAlderButtonValue(dtoCurrentIndivid, button);
                        break;
                    case IndividProvTyp.Gonadstatus:
                        {
                            // First() throws if the button has no individual-samples, so every
                            // Gonadstatus button needs at least one.
                            var gonadStatusIdForButton = dtoProvtypForIndividProver.IndividproverForProvtyp.First().AdwGonadstatusTypId;
                            // Each gonad-status button is tied to one gonad-status type through
                            // its first individual-sample. The value shown comes from whichever of
                            // the current or additional individuals has a sample with that type;
                            // with none, the button is left as it is.
                            var individProvWithGonadstatus = CreateListAllIndividerForButton(dtoCurrentIndivid).FirstOrDefault(i => i.KregIndividProv.AdwGonadstatusTypId == gonadStatusIdForButton);
                            // When no individual matches, the null-conditional yields null. The
                            // Hona comparison below is then false and nothing is written.
                            if (individProvWithGonadstatus?.AdwGonadstatus != null)
                            {
                                SetParamterValueOnButton(button, individProvWithGonadstatus.AdwGonadstatus.GonstNamn);
                            }
                            else if (individProvWithGonadstatus?.Kon.GetValueOrDefault() == Kon.Hona)
                            {
                                SetParamterValueOnButton(button, GonadStatusEjKontrollerad);
                            }
                            break;
                        }
                    case IndividProvTyp.Lopnummer:
                        {
                            // The Lopnummer button is always disabled here, whatever value it
                            // gets.
                            button.IsEnabled = false;
                            var individProvForButton = dtoProvtypForIndividProver.IndividproverForProvtyp.First();
                            // The serial number is taken from whichever individual, the current
                            // one or one of the additional ones, holds the same individual-sample
                            // object as this button; if none of them does, the value is cleared.
                            var individ = CreateListAllIndividerForButton(dtoCurrentIndivid).FirstOrDefault(i => i.KregIndividProv == individProvForButton);
                            // A matching individual with a null LopNummer gives an empty string.
                            // No match at all passes null, because the whole expression
                            // short-circuits.
                            SetParamterValueOnButton(button, individ?.LopNummer.ToString());
                            break;
                        }
                    case IndividProvTyp.Sjukdom:
                        // Only the count is checked. The button shows Sjukdomregistrerad whether
                        // there is one entry or many.
                        if (dtoCurrentIndivid.Individ.KregIndividSjuka.Count > 0)
                        {
                            SetParamterValueOnButton(button, Sjukdomregistrerad);
                        }
                        break;
                    case IndividProvTyp.Id:
                        {
                            // The Id button is display-only. Its text is the individual's Id with
                            // the unit added, so an Id of 0 would read "0" plus the unit, not "0".
                            button.IsEnabled = false;
                                var idValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, dtoCurrentIndivid.Individ.Id.ToString());
                                SetParamterValueOnButton(button, idValue);
                            break;
                        }
                    case IndividProvTyp.Kommentar:
                        // Only the first comment is checked. A blank first comment leaves the
                        // button unwritten even if later comments have text.
                        if (dtoCurrentIndivid.Individ.KregKommentarer.Count > 0 &&
                            !string.IsNullOrEmpty(dtoCurrentIndivid.Individ.KregKommentarer.First().Kommentar))
                        {
                            SetParamterValueOnButton(button, KommentarFinns);
                        }
                        break;
                    case IndividProvTyp.AvelBastboltHane:
                        {
                            var avelBastboltHane = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.AvelBastboltHane);
                            if (avelBastboltHane.HasValue)
                            {
                                var avelBastboltHaneValue = GetYesNoValueForDecimal(avelBastboltHane);
                                SetParamterValueOnButton(button, avelBastboltHaneValue);
                            }
                            break;
                        }
                    case IndividProvTyp.NormalTyngdTid:
                        {
                            var normaltTyngdTid = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.NormalTyngdTid);
                            if (normaltTyngdTid.HasValue)
                            {
                                var normaltTyngdTidValue = GetYesNoValueForDecimal(normaltTyngdTid);
                                SetParamterValueOnButton(button, normaltTyngdTidValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Fodelsevikt:
                        {
                            // Fodelsevikt and RobustFardigtTom go through GetVikt, like the ValT
                            // weights. Then they get the unit text.
                            var fodelsevikt = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.Fodelsevikt);
                            if (fodelsevikt.HasValue)
                            {
                                var fodelseviktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, fodelsevikt.Normalize().ToString());
                                SetParamterValueOnButton(button, fodelseviktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Ovarieblock:
                        {
                            var ovarieblock = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Ovarieblock);
                            if (ovarieblock.HasValue)
                            {
                                var ovarieblockValue = GetYesNoValueForDecimal(ovarieblock);
                                SetParamterValueOnButton(button, ovarieblockValue);
                            }
                            break;
                        }
                    case IndividProvTyp.FortvackningVanster:
                        {
                            var fortvackningVanster = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.FortvackningVanster);
                            if (fortvackningVanster.HasValue)
                            {
                                var fortvackningVansterValue = GetYesNoValueForDecimal(fortvackningVanster);
                                SetParamterValueOnButton(button, fortvackningVansterValue);
                            }
                            break;
                        }
                    case IndividProvTyp.RobustFardigtTom:
                        {
                            var robustFardigtTom = GetVikt(dtoCurrentIndivid.Individ, IndividProvTyp.RobustFardigtTom);
                            if (robustFardigtTom.HasValue)
                            {
                                var robustFardigtTomValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, robustFardigtTom.Normalize().ToString());
                                SetParamterValueOnButton(button, robustFardigtTomValue);
                            }
                            break;
                        }
                    case IndividProvTyp.KullProvtagningsvikt:
                        {
                            var kullProvtagningsvikt = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.KullProvtagningsvikt);
                            if (kullProvtagningsvikt.HasValue)
                            {
                                var kullProvtagningsviktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, kullProvtagningsvikt.Normalize().ToString());
                                SetParamterValueOnButton(button, kullProvtagningsviktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.InStighet:
                        {
                            var instighet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.InStighet);
                            if (instighet.HasValue)
                            {
                                var instighetValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, instighet.Normalize().ToString());
                                SetParamterValueOnButton(button, instighetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Flyghet:
                        {
                            var flyghet = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Flyghet);
                            if (flyghet.HasValue)
                            {
                                var flyghetValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, flyghet.Normalize().ToString());
                                SetParamterValueOnButton(button, flyghetValue);
                            }
                            break;
                        }
                    case IndividProvTyp.VingBak:
                        {
                            var vingbak = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.VingBak);
                            if (vingbak.HasValue)
                            {
                                var vingbakValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, vingbak.Normalize().ToString());
                                SetParamterValueOnButton(button, vingbakValue);
                            }
                            break;
                        }
                    // Weights, measures and counts show their value with the sample type's unit.
                    case IndividProvTyp.TotalviktExklMageTarmarGonad:
                    case IndividProvTyp.TotalviktExklLeverMageTarmarGonad:
                    case IndividProvTyp.TotalviktExklLeverMageTarmar:
                    case IndividProvTyp.TotalviktExklMageTarmar:
                    case IndividProvTyp.Totalvikt:
                    case IndividProvTyp.Levervikt:
                    case IndividProvTyp.Ogondiameter:
                    case IndividProvTyp.Fangstmaska:
                    case IndividProvTyp.Fetthalt:
                    case IndividProvTyp.Antalparasiter:
                    case IndividProvTyp.GalraffstanderAntalHogersida:
                    case IndividProvTyp.GalraffstanderAntal:
                    case IndividProvTyp.AntalIndivider:
                    case IndividProvTyp.Smoltalder:
                    case IndividProvTyp.Havsalder:
                    case IndividProvTyp.HogerOgaHorisontell:
                    case IndividProvTyp.HogerOgaVertikal:
                    case IndividProvTyp.VansterOgaHorisontell:
                    case IndividProvTyp.VansterOgaVertikal:
                    case IndividProvTyp.HogerBrostfena:
                    case IndividProvTyp.VansterBrostfena:
                    case IndividProvTyp.MagTarmpaketVikt:
                    case IndividProvTyp.RadiologiskVikt:
                    case IndividProvTyp.Gonadvikt:
                        {
                            // All types in this group use the same lookup by provtypId and the
                            // same unit formatting.
                            var gonadvikt = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, provtypId);
                            if (gonadvikt.HasValue)
                            {
                                var gonadviktValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, gonadvikt.Normalize().ToString());
                                SetParamterValueOnButton(button, gonadviktValue);
                            }
                            break;
                        }
                    case IndividProvTyp.Parningstid:
                        {
                            var parningstid = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.Parningstid);
                            if (parningstid.HasValue)
                            {
                                var parningstidValue = RegisterIndividVm.AddEnhetToresult(dtoProvtypForIndividProver.AdwProvTyp, parningstid.Normalize().ToString());
                                SetParamterValueOnButton(button, parningstidValue);
                            }
                            break;
                        }
                    case IndividProvTyp.KadeGenetisktMarkta:
                        {
                            var kadeGenetisktMarkta = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.KadeGenetisktMarkta);
                            if (kadeGenetisktMarkta.HasValue)
                            {
                                var kadeGenetisktMarktaValue = GetYesNoValueForDecimal(kadeGenetisktMarkta);
                                SetParamterValueOnButton(button, kadeGenetisktMarktaValue);
                            }
                            break;
                        }
                    case IndividProvTyp.ForetradesfortradetMarkta:
                        {
                            var foretradesfortradetMarkta = RegisterIndividVm.GetIndividParameterValue(dtoCurrentIndivid.Individ, IndividProvTyp.ForetradesfortradetMarkta);
                            if (foretradesfortradetMarkta.HasValue)
                            {
                                var foretradesfortradetMarktaValue = GetYesNoValueForDecimal(foretradesfortradetMarkta);
                                SetParamterValueOnButton(button, foretradesfortradetMarktaValue);
                            }
                            break;
                        } 
                    default:
                        // Any IndividProvTyp without a case throws ArgumentOutOfRangeException
                        // with no message. A new sample type needs a case here before its button
                        // can appear.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Writes a text into every TextBlock named ParameterValue within the given button. A null
        /// button throws ArgumentNullException. A button with no such TextBlock is left unchanged
        /// without error.
        /// </summary>
        public void SetParamterValueOnButton(Button button, string parameterValue)
        {
            if (button == null)
            {
                throw new ArgumentNullException(nameof(button));
            }

            foreach (TextBlock textBlock in button.FindVisualChildren<TextBlock>())
            {
                if (textBlock == null || textBlock.Name != ParameterValue)
                {
                    continue;
                }

                textBlock.Text = parameterValue;
                // The whole text is compared with IngetLopnummerHona. For example, "0" is blanked,
                // while "0 g" or "10" stays as it is.
                if (parameterValue == IngetLopnummerHona)
                {
                    textBlock.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Sets which buttons can be used once a length exists. With no stored Langd value, or a
        /// value of 0, it returns at once and changes nothing. Otherwise, every tagged button whose
        /// sample type has at least one AdwMetodindivider gets its enabled state from the view
        /// model and its border reset. Afterwards, Langd buttons are enabled and Lopnummer buttons
        /// disabled.
        /// </summary>
        public void DisableButtonsWithUppfylldMalbildExceptLenght(KregIndivid individ)
        {
            if (TotallangdIsMissing(RegisterIndividVm.GetIndividParameterValue(individ, IndividProvTyp.Langd)))
            {
                return;
            }

            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button == null)
                {
                    continue;
                }

                // The pattern match both checks the Tag's type and binds it, so untagged buttons
                // and buttons with other Tag types are skipped.
                if (!(button.Tag is DtoProvtypForIndividProver dtoProvtypForIndividProver))
                {
                    continue;
                }

                // Buttons whose sample type has no methods are skipped entirely: their enabled
                // state and border stay as they were.
                if (dtoProvtypForIndividProver.AdwProvTyp.AdwMetodindivider == null ||
                    dtoProvtypForIndividProver.AdwProvTyp.AdwMetodindivider.Count == 0)
                {
                    continue;
                }
                // The view model's answer decides IsEnabled. The individual and the button's DTO
                // are passed so the rule can depend on both.
                button.IsEnabled = RegisterIndividVm.CheckIfToEnableProvtypButtonAndSetOrRemoveLopnummer(individ, dtoProvtypForIndividProver);
                SetBorderColorForLopnummer(individ, dtoProvtypForIndividProver, button);
            }
            // These two calls run after the loop and override its result, so Langd always ends
            // enabled and Lopnummer always disabled.
            EnableButtonLength();
            DisableButtonLopnummer();
        }

        /// <summary>
        /// Highlights the Lopnummer button while the individual has no LopNummer: SuccessBrush with
        /// a border of 3. Every other case, including a Lopnummer button with a number, gets
        /// FgBrush and a border of 2. The button's Parent must be a Border, or the direct cast
        /// throws InvalidCastException.
        /// </summary>
        private static void SetBorderColorForLopnummer(KregIndivid individ, DtoProvtypForIndividProver dtoProvtypForIndividProver, Button button)
        {
            if (dtoProvtypForIndividProver.AdwProvTyp.Id == (int) IndividProvTyp.Lopnummer)
            {
                // Only this branch returns early, so the default styling below is skipped only for
                // a Lopnummer button without a number.
                if (individ.LopNummer == null)
                {
                    ((Border) button.Parent).BorderBrush = Application.Current.TryFindResource(StandardBrushes.SuccessBrush.GetDisplayName()) as SolidColorBrush;
                    ((Border)button.Parent).BorderThickness = new Thickness(3);
                    return;
                }
            }
            ((Border)button.Parent).BorderBrush = Application.Current.TryFindResource(StandardBrushes.FgBrush.GetDisplayName()) as SolidColorBrush;
            ((Border)button.Parent).BorderThickness = new Thickness(2);
        }

        /// <summary>
        /// Disables every button found, tagged or not, and resets each parent Border to FgBrush
        /// with a thickness of 2. This also removes the Lopnummer highlight.
        /// </summary>
        public void DisableAllProvtyperButtons()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button == null)
                {
                    continue;
                }
                button.IsEnabled = false;
                ((Border)button.Parent).BorderBrush =
                    Application.Current.TryFindResource(StandardBrushes.FgBrush.GetDisplayName()) as SolidColorBrush;
                ((Border)button.Parent).BorderThickness = new Thickness(2);
            }
        }
        /// <summary>
        /// Disables every button and recolors its Border with FgBrush, but leaves BorderThickness
        /// as it was, so a highlighted border of 3 stays 3. Langd buttons are then enabled again.
        /// </summary>
        public void DisableAllExeptLengthProvtyperButtons()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button == null)
                {
                    continue;
                }
                button.IsEnabled = false;
                ((Border)button.Parent).BorderBrush =
                    Application.Current.TryFindResource(StandardBrushes.FgBrush.GetDisplayName()) as SolidColorBrush;
            }
            EnableButtonLength();
        }

        /// <summary>
        /// Empties every ParameterValue TextBlock under the container, across all buttons at once.
        /// Enabled states and borders are not touched.
        /// </summary>
        public void ClearAllParameterData()
        {
            foreach (TextBlock textBlock in ProvtyperItems.FindVisualChildren<TextBlock>())
            {
                if (textBlock == null || textBlock.Name != ParameterValue)
                {
                    continue;
                }
                textBlock.Text = string.Empty;
            }
        }

        /// <summary>
        /// Only enables the Kon buttons. Other buttons keep their current state, so this is meant
        /// to follow a disabling call.
        /// </summary>
        public void EnableButtonKon()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button.Tag == null)
                {
                    continue;
                }
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Kon)
                {
                    continue;
                }
                button.IsEnabled = true;
            }
        }

        /// <summary>
        /// Only enables the Kommentar buttons and leaves all others unchanged.
        /// </summary>
        public void EnableButtonKommentar()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button.Tag == null)
                {
                    continue;
                }
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Kommentar)
                {
                    continue;
                }
                button.IsEnabled = true;
            }
        }

        /// <summary>
        /// Writes the given text into every Kon button. It goes through SetParamterValueOnButton,
        /// so a text of "0" would be blanked.
        /// </summary>
        public void SetKonButtonValue(string buttonValue)
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button.Tag == null)
                {
                    continue;
                }
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Kon)
                {
                    continue;
                }
                SetParamterValueOnButton(button, buttonValue);
                  
            }
        }

        /// <summary>
        /// Only reacts when the text equals the display name of Kon.Hane or Kon.Obestamd. Any other
        /// text returns without changes. When the view model reports a selected Konsfordelning
        /// method, the Lopnummer is set to 0 (shown as empty and disabled), and only Kon, Langd and
        /// Kommentar are left usable. Otherwise, every tagged button except Id and Lopnummer is
        /// enabled, and Kommentar as well.
        /// </summary>
        public void ChangeKon(string parameterValue)
        {
            if (!ButtonIsHaneOrObestamd(parameterValue))
            {
                return;
            }

            var isSelectMetodKonsfordelning = RegisterIndividVm.HasSelectedMetodikKonsfordelning();
            if (isSelectMetodKonsfordelning)
            {
                // This runs before the enabling step, and the enabling step never re-enables
                // Lopnummer, so the button stays blank and disabled.
                SetLopnummerButtonValue(0);
            }
           
            if (ButtonIsHane(parameterValue))
            {
                EnableAllProvtyperButtonsOnlyForHane(isSelectMetodKonsfordelning);
            }

            if (ButtonIsObestamd(parameterValue))
            {
                EnableAllProvtyperButtonsOnlyForObestamd(isSelectMetodKonsfordelning);
            }
        }

        /// <summary>
        /// Disables each Id button and writes the number as text. An Id of 0 becomes "0", which
        /// SetParamterValueOnButton shows as empty.
        /// </summary>
        public void SetIdButtonValue(int buttonValue)
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Id)
                {
                    continue;
                }
                button.IsEnabled = false;
                SetParamterValueOnButton(button, buttonValue.ToString());
            }
            
        }
       
        /// <summary>
        /// Disables every Lopnummer button, but writes a number only on the button whose first
        /// individual-sample Equals the given individual's KregIndividProv. Other Lopnummer buttons
        /// keep their text. A null LopNummer writes an empty string.
        /// </summary>
        public void SetLopnummerButtonValue(KregIndivid kregIndivid)
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Lopnummer)
                {
                    continue;
                }
                button.IsEnabled = false;
                // First() throws when the button has no individual-samples.
                var individProvForThisKregIndivid = dtoProvtypForIndividProver.IndividproverForProvtyp.First();
                if (kregIndivid.KregIndividProv.Equals(individProvForThisKregIndivid))
                {
                    SetParamterValueOnButton(button, kregIndivid.LopNummer.ToString());
                }
            }
        }

        /// <summary>
        /// Shows the age-structure combination of the first individual, current one first, whose
        /// KregIndividProv has the same AldersstrukturId as the button's first individual-sample.
        /// With no match, the text is left unchanged. The button's Tag must be a
        /// DtoProvtypForIndividProver, and it needs at least one sample with a non-null
        /// AdwAldersstruktur.
        /// </summary>
        public void SetAlderButtonValue(DtoIndivid dtoCurrentIndivid, Button button)
        {
            var individProvForButton = (button.Tag as DtoProvtypForIndividProver).IndividproverForProvtyp.First();
            var aldersstrukturIdForButton = individProvForButton.AdwAldersstruktur.AldersstrukturId;
            var individProvWithAldersstruktur = CreateListAllIndividerForButton(dtoCurrentIndivid).FirstOrDefault(i => i.KregIndividProv.AldersstrukturId == aldersstrukturIdForButton);
            if (individProvWithAldersstruktur != null)
            {
                SetParamterValueOnButton(button, individProvWithAldersstruktur.AldersstrukturKombination.GetDisplayName());
            }

        }

        /// <summary>
        /// Hides the button and collapses its parent. The parent must be a Border, since the
        /// as-cast gives null otherwise and the property access then throws.
        /// </summary>
        private static void HideButton(Button button)
        {
            button.Visibility = Visibility.Hidden;
            (button.Parent as Border).Visibility = Visibility.Collapsed;
        }
     
        /// <summary>
        /// Used by ChangeKon to reset Lopnummer. It writes the same number to every Lopnummer
        /// button and disables each one.
        /// </summary>
        private void SetLopnummerButtonValue(int buttonValue)
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Lopnummer)
                {
                    continue;
                }
                button.IsEnabled = false;
                SetParamterValueOnButton(button, buttonValue.ToString());
            }
        }

        /// <summary>
        /// Builds the lookup order used by the Alder, Gonadstatus and Lopnummer cases: the current
        /// individual first, then every additional one in its existing order. Because callers take
        /// the first match, the current individual wins when several match. A null AdditivaIndivier
        /// makes AddRange throw ArgumentNullException.
        /// </summary>
        private static IEnumerable<KregIndivid> CreateListAllIndividerForButton(DtoIndivid dtoCurrentIndivid)
        {
            var listAllIndividForButton = new List<KregIndivid>
            {
                dtoCurrentIndivid.Individ
            };
            listAllIndividForButton.AddRange(dtoCurrentIndivid.AdditivaIndivier);
            return listAllIndividForButton;
        }
      
        /// <summary>
        /// Enables each button tagged with a DTO whose sample type is neither Lopnummer nor Id.
        /// Every other button, including untagged ones, is disabled. Borders are not changed.
        /// </summary>
        private void EnableAllProvtyperButtonsExeptIdAndLopnummer()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button != null)
                {
                    var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                    // Matching buttons are enabled and skip to the next one through continue.
                    // Everything that falls through this test reaches the disabling step below.
                    if (dtoProvtypForIndividProver != null && dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Lopnummer && dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Id)
                    {
                        button.IsEnabled = true;
                        continue;
                    }
                }
                if (button != null)
                {
                    button.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// With Konsfordelning selected, everything is disabled first and only Kon and Langd are
        /// enabled again. Without it, the general rule excluding Id and Lopnummer applies.
        /// Kommentar is enabled in both cases.
        /// </summary>
        private void EnableAllProvtyperButtonsOnlyForHane(bool hasSelectedMetodikKonsfordelning)
        {
            if (hasSelectedMetodikKonsfordelning)
            {
                DisableAllProvtyperButtons();
                EnableButtonKon();
                EnableButtonLength();
            }
            else
            {
                EnableAllProvtyperButtonsExeptIdAndLopnummer();
            }
            EnableButtonKommentar();
        }

        /// <summary>
        /// Goes through the same steps as EnableAllProvtyperButtonsOnlyForHane, for the Obestamd
        /// choice.
        /// </summary>
        private void EnableAllProvtyperButtonsOnlyForObestamd(bool hasSelectedMetodikKonsfordelning)
        {
            if (hasSelectedMetodikKonsfordelning)
            {
                DisableAllProvtyperButtons();
                EnableButtonKon();
                EnableButtonLength();
            }
            else
            {
                EnableAllProvtyperButtonsExeptIdAndLopnummer();
            }
            EnableButtonKommentar();
        }

        /// <summary>
        /// Null and zero both count as missing. For example, a stored 0.00 compares equal to 0, so
        /// DisableButtonsWithUppfylldMalbildExceptLenght returns early.
        /// </summary>
        private static bool TotallangdIsMissing(decimal? totalLangd)
        {
            return totalLangd == null || totalLangd == 0;
        }

        /// <summary>
        /// Enables every Langd button without touching the rest.
        /// DisableButtonsWithUppfylldMalbildExceptLenght, DisableAllExeptLengthProvtyperButtons and
        /// the Konsfordelning path of ChangeKon all call it.
        /// </summary>
        private void EnableButtonLength()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button.Tag == null)
                {
                    continue;
                }
                
                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Langd)
                {
                    continue;
                }
                button.IsEnabled = true;
            }
        }

        /// <summary>
        /// Disables every Lopnummer button. Run last in
        /// DisableButtonsWithUppfylldMalbildExceptLenght, it overrides the view model's answer for
        /// that button.
        /// </summary>
        private void DisableButtonLopnummer()
        {
            foreach (var button in ProvtyperItems.FindVisualChildren<Button>())
            {
                if (button.Tag == null)
                {
                    continue;
                }

                var dtoProvtypForIndividProver = button.Tag as DtoProvtypForIndividProver;
                if (dtoProvtypForIndividProver == null || dtoProvtypForIndividProver.AdwProvTyp.Id != (int)IndividProvTyp.Lopnummer)
                {
                    continue;
                }
                button.IsEnabled = false;
            }
        }

        /// <summary>
        /// Exactly 1 gives StringValueYes and exactly 0 gives StringValueNo, with decimal
        /// comparison, so 1.00 counts as 1. Null, 0.5 or 2 return an empty string.
        /// </summary>
        private static string GetYesNoValueForDecimal(decimal? decimalValue)
        {
            const int intValueYes = 1;
            var returnStringValue = string.Empty;
            if (decimalValue == intValueYes)
            {
                returnStringValue = StringValueYes;
            }
            else if (decimalValue == 0)
            {
                returnStringValue = StringValueNo;
            }
            return returnStringValue;
        }

        /// <summary>
        /// Exactly 0 gives StringValueVanster and exactly 1 gives StringValueHoger. Null or any
        /// other number gives an empty string.
        /// </summary>
        private static string GetVridenhetValueForDecimal(decimal? decimalValue)
        {
            const int intValueYes = 1;
            var returnStringValue = string.Empty;
            if (decimalValue == 0)
            {
                returnStringValue = StringValueVanster;
            }
            else if (decimalValue == intValueYes)
            {
                returnStringValue = StringValueHoger;
            }
            return returnStringValue;
        }

        /// <summary>
        /// Compares against the enum display names, so the caller must pass exactly the text
        /// GetDisplayName produces for Hane or Obestamd.
        /// </summary>
        private static bool ButtonIsHaneOrObestamd(string returnValue)
        {
            return returnValue == Kon.Hane.GetDisplayName() || returnValue == Kon.Obestamd.GetDisplayName();
        }

        private static bool ButtonIsHane(string returnValue)
        {
            return returnValue == Kon.Hane.GetDisplayName();
        }

        private static bool ButtonIsObestamd(string returnValue)
        {
            return returnValue == Kon.Obestamd.GetDisplayName();
        }

        /// <summary>
        /// Builds the Langd text from GetTotalLangd. The Langd case only calls it after checking
        /// that a value exists.
        /// </summary>
        private string GetTotalLangdForIndividInMm(KregIndivid individ)
        {
            return GetTotalLangd(individ).Normalize().ToString();
        }

        /// <summary>
        /// Same lookup as GetIndividParameterValue. The weight cases and the ValT, Halsvidd,
        /// Bakgardsvidd and Brostvidd cases read through it.
        /// </summary>
        private decimal? GetVikt(KregIndivid individ, IndividProvTyp weightProvtyp)
        {
            return RegisterIndividVm.GetIndividParameterValue(individ, weightProvtyp);
        }

        /// <summary>
        /// Reads the stored Langd value, or null when the view model has none.
        /// </summary>
        private decimal? GetTotalLangd(KregIndivid individ)
        {
            return RegisterIndividVm.GetIndividParameterValue(individ, IndividProvTyp.Langd);
        }

    }
}
