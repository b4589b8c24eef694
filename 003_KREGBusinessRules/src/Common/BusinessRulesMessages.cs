using System.Collections.Generic;
using System.Linq;
using KREG.Common.Extensions;

namespace KREG.BusinessRules.Common
{
    /// <summary>
    /// Swedish user-facing messages. The builder methods put values into fixed text; the static
    /// fields hold text that never changes.
    /// </summary>
    public static class BusinessRulesMessages
    {
        /// <summary>
        /// Line breaks are always a bare "\n", whatever the platform.
        /// </summary>
        private const string NewLine = "\n";

        /// <summary>
        /// Hämta felmeddelandet då totalvikten är lägre än den somatiska vikten.
        /// </summary>
        /// <param name="somatiskvikt">Somatiskvikt</param>
        /// <param name="calulatedWeight">Beräknad vikt</param>
        /// <returns>felmeddelandet.</returns>
        public static string TotalviktIsLessThanSomatiskvikt(decimal somatiskvikt, decimal calulatedWeight)
        {
            // The calculated weight is rounded to 3 decimals, with halves rounded away from zero,
            // before Normalize; for example 1.23450 gives 1.235 (shown as 1.235). The entered
            // weight is not rounded.
            return $"Den somatiskavikten {somatiskvikt.Normalize()}kg, överstiger totalvikten {decimal.Round(calulatedWeight, 3, System.MidpointRounding.AwayFromZero).Normalize()}kg";
        }

        /// <summary>
        /// Hämta felmeddelandet då den angivna vikten avviker från den utifrån längden beräknade vikten.
        /// </summary>
        /// <param name="somatiskvikt">Somatiskvikt</param>
        /// <param name="calulatedWeight">Beräknad vikt</param>
        /// <returns>felmeddelandet.</returns>
        public static string TotalviktIsLessThanSomatiskviktBeraknad(decimal somatiskvikt, decimal calulatedWeight)
        {
            return $"Den angivna vikten {somatiskvikt.Normalize()}kg, avviker från den, utifrån längden beräknade vikten {decimal.Round(calulatedWeight, 3, System.MidpointRounding.AwayFromZero).Normalize()}kg";
        }

        /// <summary>
        /// Hämta felmeddelandet då ingen vegetation finns för den undersöka arean.
        /// </summary>
        /// <param name="area">Area</param>
        /// <returns>felmeddelandet.</returns>
        public static string VegetationSaknas(string area)
        {
            // area.Trim() throws on a null area; the same holds for every builder here that trims
            // area.
            return "Ingen vegation är angivenför Area " + area.Trim() + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då arten med typen redan är vald.
        /// </summary>
        /// <param name="artNamn">artNamn</param>
        /// <param name="typ">typ</param>
        /// <returns>felmeddelandet.</returns>
        public static string ArtWithTypeAlreadyExists(string artNamn, string typ)
        {
            return "Arten " + artNamn + " med " + typ + " är redan vald";
        }

        /// <summary>
        /// Hämta felmeddelandet då inte alla länkade fisken är exporterade.
        /// </summary>
        /// <param name="lankadeFisken">Länkade fisken</param>
        /// <returns>felmeddelandet.</returns>
        public static string AllFiskenNotExported(IEnumerable<string> lankadeFisken)
        {
            // Names are joined with "\n", for example "A\nB" followed by ".". Aggregate throws on
            // an empty sequence, so callers must pass at least one name.
            return "Följande fisken är inte exporterade till KUL. " + lankadeFisken.Aggregate((x, y) => x + NewLine + y) + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet om något blir fel i valideringen för individprovtagning samt att gonadstatus inte är angiven.
        /// </summary>
        /// <param name="metodik">metodik för vald gonadstatus</param>
        /// <returns>felmeddelandet.</returns>
        public static string NoGonadStatusTypChoosen(string metodik)
        {
            return "Ingen gonadstatustyp för individprovtagning har valts för " + metodik + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet om något blir fel i valideringen för individprovtagning samt att åldersstrukturen inte är angiven.
        /// </summary>
        /// <param name="metodik">metodik för valt åldersstruktur.</param>
        /// <returns>felmeddelandet.</returns>
        public static string NoAldersstrukturSkalaChoosen(string metodik)
        {
            return "Ingen åldersstrukturskala för individprovtagning har valts för " + metodik + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då gonadstatus inte är angiven.
        /// </summary>
        /// <param name="gonadStatus">gonadstatus</param>
        /// <returns>felmeddelandet.</returns>
        public static string GonadStatusArinteAngiven(string gonadStatus)
        {
            return "Gonadstatus enligt " + gonadStatus + " är inte angiven.";
        }

        /// <summary>
        /// Hämta felmeddelandet då åldersstrukturen inte är angiven.
        /// </summary>
        /// <param name="aldersstruktur">åldersstruktur</param>
        /// <returns>felmeddelandet.</returns>
        public static string AldersstrukturArinteAngiven(string aldersstruktur)
        {
            return "Åldersstruktur enligt " + aldersstruktur + " är inte angiven.";
        }

        /// <summary>
        /// Hämta felmeddelandet då antal redskap inte är angivet.
        /// </summary>
        /// <param name="area">Area</param>
        /// <param name="reseDatum">Reseddatum</param>
        /// <returns>felmeddelandet.</returns>
        public static string AntalRedskap(string area, string reseDatum)
        {
            return "Antal redskap är inte angivet för Area " + area.Trim() + ". Resedatum " + reseDatum;
        }

        /// <summary>
        /// Hämta felmeddelandet då störningar för redskapet inte är angivet.
        /// </summary>
        /// <param name="area">Area</param>
        /// <param name="reseDatum">Reseddatum</param>
        /// <returns>felmeddelandet.</returns>
        public static string StorningarMissing(string area, string reseDatum)
        {
            return "Störningar för redskapet är inte angivet för Area " + area.Trim() + ". Resedatum " + reseDatum + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då redskapsskador för redskapet saknas.
        /// </summary>
        /// <param name="area">Area</param>
        /// <param name="reseDatum">Reseddatum</param>
        /// <returns>felmeddelandet.</returns>
        public static string RedskapsskadaMissing(string area, string reseDatum)
        {
            return "Skador för redskapet är inte angivet för Area " + area.Trim() + ". Resedatum " + reseDatum + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då det redan finns definierat en punkt för fisket med samma position.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string OmdefinieradPunktAlreadyExists()
        {
            return "Positionen finns redan definierad för undersökningen.";
        }

        /// <summary>
        /// Hämta felmeddelandet då det redan finns definierat en punkt för resan med samma position.
        /// </summary>
        /// <param name="reseDatum">Reseddatum</param>
        /// <returns>felmeddelandet.</returns>
        public static string OmdefinieradPunktForResaAlreadyExists(string reseDatum)
        {
            return "Positionen finn redan definierad för Resa. Resedatum " + reseDatum + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då det redan finns definierat en punkt för resan närmare än 100 meter.
        /// </summary>
        /// <param name="reseDatum">Reseddatum</param>
        /// <returns>felmeddelandet.</returns>
        public static string ClosePunktForResaAlreadyExists(string reseDatum, string latitude, string longitude)
        {
            // Two blank lines split the notice from the yes/no question "Använd ändå?", so the
            // text is meant for a confirmation prompt.
            return $"Vald position är närmare än 100 meter till position N:{latitude}, E:{longitude} för resan. Resedatum {reseDatum}. {NewLine}{NewLine}Använd ändå?";
        }

        /// <summary>
        /// Hämta felmeddelandet då det redan finns definierat en punkt för fisket närmare än 100 meter.
        /// </summary>
        /// <param name="latitude">latitude</param>
        /// <param name="longitude">longitude</param>
        /// <returns>felmeddelandet.</returns>
        public static string ClosePunktForFiskeAlreadyExists(string latitude, string longitude)
        {
            return $"Vald position är närmare än 100 meter till position N:{latitude}, E:{longitude} för undersökningen. {NewLine}{NewLine}Använd ändå?";
        }


        public static string Tidstypklockslag(string area, string reseDatum)
        {
            // Unlike the other area messages, area is not trimmed here, so surrounding spaces are
            // shown and a null area does not throw.
            return "Inget klockslag för Fisketid är angiven för Area " + area + ". Resedatum " + reseDatum;
        }

        /// <summary>
        /// Hämta felmeddelandet då ingen diskret tid är angiven.
        /// </summary>
        /// <param name="area">Area</param>
        /// <param name="reseDatum">Reseddatum</param>
        /// <returns>felmeddelandet.</returns>
        public static string TidstypDiskret(string area, string reseDatum)
        {
            return "Ingen fisketid är angiven för Area " + area.Trim() + ". Resedatum " + reseDatum;
        }

        /// <summary>
        /// Hämta felmeddelandet då täckningsgraden inte är uppfylld.
        /// </summary>
        /// <param name="area">area</param>
        /// <returns>felmeddelandet.</returns>
        public static string TackningsgradSubstratTotal(string area)
        {
            return "Täckningsgraden för Substrat måste vara 100-110% för Area " + area.Trim() + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då inte angiven karteringsmetod.
        /// </summary>
        /// <param name="area">area</param>
        /// <returns>felmeddelandet.</returns>
        public static string KarteringsmetodIsmIssing(string area)
        {
            return "Karteringmetod är inte angiven för Area " + area.Trim() + ".";
        }

        /// <summary>
        /// Hämta felmeddelandet då vikten inte är angiven.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktArInteAngivet(string vikttyp)
        {
            return vikttyp + " är inte angiven.";
        }

        /// <summary>
        /// Hämta felmeddelandet då den angiva vikten inte överenstämmer med den beräknade vikten.
        /// </summary>
        /// <param name="actualWeight">Faktisk vikt</param>
        /// <param name="calulatedWeight">Beräknad vikt</param>
        /// <param name="tolerance">Tolerans</param>
        /// <param name="unit">kg eller gram</param>
        /// <returns>felmeddelandet.</returns>
        public static string WeightAnomaly(decimal actualWeight, decimal calulatedWeight, int tolerance, string unit)
        {
            // Only the calculated weight is rounded, to 3 decimals with halves away from zero; the
            // tolerance is shown as a whole percent, for example 10 gives "med mer än 10%".
            return $"Den faktiska vikten {actualWeight.Normalize()}{unit}, avviker från den beräknade vikten {decimal.Round(calulatedWeight, 3, System.MidpointRounding.AwayFromZero).Normalize()}{unit}, med mer än {tolerance}%.";
        }

        /// <summary>
        /// Hämta felmeddelandet då den angiva vikten inte överenstämmer med den beräknade vikten.
        /// </summary>
        /// <param name="actualWeight">Faktisk vikt</param>
        /// <param name="calulatedWeight">Beräknad vikt</param>
        /// <param name="tolerance">Tolerans</param>
        /// <returns>felmeddelandet.</returns>
        public static string WeightAnomalyTotalIndivid(decimal actualWeight, decimal calulatedWeight, int tolerance)
        {
            return $"Den angivna totalvikten {actualWeight.Normalize()}kg, avviker från den beräknade totalvikten {decimal.Round(calulatedWeight, 3, System.MidpointRounding.AwayFromZero).Normalize()}kg, med mer än {tolerance}%.";
        }

        /// <summary>
        /// Hämta felmeddelandet då totalvikten inte överenstämmer med den beräknade vikten.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string WeightAnomalyTotalIndividBeraknad()
        {
            return $"Kontrollera somatiska vikten, den avviker mer en 30%";
        }

        /// <summary>
        /// Hämta felmeddelandet då totalvikten för stickprovet inte är större/lika med delproven.
        /// </summary>
        /// <param name="totalVikt">Totalvikten för stickprovet</param>
        /// <param name="provVikt">Delproven provvikt</param>
        /// <returns>felmeddelandet.</returns>
        public static string WeightAnomalyStickProv(decimal? totalVikt, decimal? provVikt, string unit)
        {
            // Normalize is called on nullable decimals here, so it relies on an overload for
            // decimal? from the Extensions namespace.
            return $"Totalvikten {totalVikt.Normalize()}{unit}, är mindre än Provvikten vikten {provVikt.Normalize()}{unit}.";
        }

        /// <summary>
        /// Hämta felmeddelandet då totalantalet för stickprovet inte är större/lika med alla dess delprovets totalantal.
        /// </summary>
        /// <param name="stickprovTotalVikt">Totalantalet för stickprovet</param>
        /// <param name="totalantal">Och alla dess delprovets totalantal</param>
        /// <returns>felmeddelandet.</returns>
        public static string NumberOfAnomalyStickProv(int? stickprovTotalVikt, int? totalantal)
        {
            // Null counts are printed as empty text, for example "st" with no number in front.
            return $"Stickprovets totalantal {stickprovTotalVikt}st, är mindre än antalet registrerade individer {totalantal}st.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet är överstigit för viktmängden för en individ.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktenArOverGransvardetIndivid(string vikttyp, decimal actualWeight, decimal maxWeight)
        {
            // The weights are printed without Normalize, so trailing zeros stored in the decimal,
            // such as 2.500, are shown as they are.
            return $"{vikttyp}, {actualWeight}kg, är över gränsvärdet, {maxWeight}kg.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet är överstigit för viktmängden för en individ.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktenArOverGransvardetIndividBeraknad(string vikttyp, decimal actualWeight, decimal maxWeight)
        {
            return $"{vikttyp}, {actualWeight}kg (beräknad utifrån angiven somatisk vikt), är över gränsvärdet för den beräknade maxvikten, {maxWeight}kg.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet inte är uppnått för viktmängden för en individ.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktenArUnderGransvardetIndivid(string vikttyp, decimal actualWeight, decimal minWeight)
        {
            return $"{vikttyp}, {actualWeight}kg, är under gränsvärdet, {minWeight}kg.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet är överstigit.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktenArOverGransvardet(string vikttyp, decimal actualWeight, decimal maxWeight, string unit)
        {
            return $"{vikttyp}, {actualWeight}{unit}, är över gränsvärdet, {maxWeight}{unit}.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet inte är uppnått.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktenArUnderGransvardet(string vikttyp, decimal actualWeight, decimal minWeight, string unit)
        {
            return $"{vikttyp}, {actualWeight}{unit}, är under gränsvärdet, {minWeight}{unit}.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet inte är uppnått för viktmängden för en individ.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string ViktenArUnderGransvardetIndividBeraknad(string vikttyp, decimal actualWeight, decimal minWeight)
        {
            return $"{vikttyp}, {actualWeight}kg (beräknad utifrån angiven somatisk vikt), är under gränsvärdet för den beräknade minvikten, {minWeight}kg.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet är överstigit.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string LangdenArOverGransvardet(decimal actualLength, decimal maxLength)
        {
            // The actual length is shown in mm as given, while the limit is converted from cm with
            // CmToMm, so the limit is expected to be stored in cm.
            return $"Längden, {actualLength.Normalize()}mm, är över gränsvärdet, {maxLength.CmToMm().Normalize()}mm.";
        }

        /// <summary>
        /// Hämta felmeddelandet då gränsvärdet inte är uppnått.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string LangdenArUnderGransvardet(decimal actualLength, decimal minLength)
        {
            return $"Längden, {actualLength.Normalize()}mm, är under gränsvärdet, {minLength.CmToMm().Normalize()}mm.";
        }

        /// <summary>
        /// Hämta felmeddelandet då resan kan inte tas bort på grund av att det finns individprovtagningar med analysdatum på den.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string CantDeleteResaMessage(string analysDatumForResa)
        {
            return $"Resan kan inte tas bort. Det finns individprovtagningar med analysdatum: {analysDatumForResa} kopplade till resan.";
        }

        /// <summary>
        /// Hämta felmeddelandet då resan har kopplat observationer och på grund av att det finns individprovtagningar med analysdatum på den.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string DeleteResaMessage(string observationsForResa)
        {
            return $"Resan har ReseObservationer: {observationsForResa}. Dessa kommer att tas bort tillsammans med resan! Fortsätt?";
        }
        /// <summary>
        /// Hämta felmeddelandet då fisketiden saknas.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string NoFisketidRegistered(string obsNumName)
        {
            return $"Fisketiden är inte angiven för Observation {obsNumName}.";
        }

        /// <summary>
        /// Hämta felmeddelandet då antalet redskapsmängden saknas.
        /// </summary>
        /// <returns>felmeddelandet.</returns>
        public static string NoAntalRedskapRegistered(string obsNumName)
        {
            return $"Antalet redskap är inte angivet för Observation {obsNumName}.";
        }

        #region ReadOnly

        public static readonly string ThisIsNotARepresentivePoint = "Detta är inte en representativ punkt.";

        public static readonly string CoordinateValueOutOfRange = "Ange koordinat inom området 0 - 90 grader. Format GG MM.MMM.";

        public static readonly string ObsNrIsNotUniqe = "Observationsnummret är inte unikt inom det valda fångstområdet.";

        public static readonly string RepLaggningParamererVald = "Ingen parameter för Representativpunkt vid läggning är vald.";

        public static readonly string RepVittjningParamererVald = "Ingen parameter för Representativpunkt vid vittjning är vald.";

        public static readonly string ObsLaggningParamererVald = "Ingen parameter för Observationspunkt vid läggning är vald.";

        public static readonly string ObsVittjningParamererVald = "Ingen parameter för Observationspunkt vid vittjning är vald.";

        public static readonly string NoOmgDataParamChoosen = "Ingen parameter för omgivningsdata är vald.";

        public static readonly string NoArtChoosen = "Ingen art för individprovtagning är vald.";

        public static readonly string NoAreaChoosen = "En area för fisket måste väljas.";

        public static readonly string NoSyfteChoosen = "Ett syfte för fisket är inte valt.";

        public static readonly string NoProgramChoosen = "Ett program för fisket är inte valt.";

        public static readonly string NoRedskapstypChoosen = "En redskapstyp för fisket måste väljas.";

        public static readonly string NoRedskapChoosen = "Ett redskap för fisket är inte valt.";

        public static readonly string NoRedskapDetaljNivaChoosen = "En detaljnivå för redskapet till fisket måste väljas.";

        public static readonly string NoLangdGruppsSkalaChoosen = "En längdgruppsskala fisket måste väljas.";

        public static readonly string NoTidstypChoosen = "En tidstyp för fisket måste väljas.";

        public static readonly string NoFisketypChoosen = "En fisketyp för redskapet till fisket är inte vald.";

        public static readonly string NoUndersokningsPlanChoosen = "En undersökningsplan för fisket måste väljas.";

        public static readonly string NoUpphovsrattsInnehavareChoosen = "En upphovsrättsinnehavare för fisket är inte vald.";

        public static readonly string NoYrkesfiskareChoosen = "En yrkesfiskare för fisket är inte vald.";

        public static readonly string NoNameChoosen = "Ett giltigt namn för fisket måste anges.";

        public static readonly string UniqueName = "Ett unikt namn för fisket måste anges. Namnet skall vara unikt med avseende på ÅR och Area.";

        public static readonly string NoYearChoosen = "Inget år för fisket är angett.";

        public static readonly string InvalidName = "Fiskets namn får inte vara defaultnamn. Fiskets namn får inte innehålla specialtecken. Giltiga tecken utöver bokstäver och siffror: - . ( )";

        public static readonly string InvalidExportFileName = "Felaktigt filnamn för exportfil. Använd namnet ändå?";

        public static readonly string NoFångstområdeChoosen = "Inget fångstområde är valt.";

        public static readonly string NoFältansvarigChoosen = "Ingen fältansvarig är vald.";

        public static readonly string NoDatumChoosen = "Inget datum för resan är valt.";

        public static readonly string DuplicateResa = "Denna resa finns redan. En unik resa måste skapas.";

        /// <summary>
        /// "{value}" is literal text inside a plain string, not interpolation; callers have to
        /// replace it themselves.
        /// </summary>
        public static readonly string ValueToLow = "Angivet värde är lägre än lägst tillåtna värde, {value}.";

        /// <summary>
        /// The same literal "{value}" placeholder as ValueToLow.
        /// </summary>
        public static readonly string ValueToHigh = "Angivet värde är högre än högst tillåtna värde, {value}.";

        public static readonly string CantValidateBioProv = "Kan inte validera provet då det saknar Provvikt / Totalvikt.";

        public static readonly string MinLangd = "Min längd skall inte användas.";

        public static readonly string MaxLangd = "Max längd skall inte användas.";

        public static readonly string NoUtforareChoosen = "Fältansvarig måste anges.";

        public static readonly string NoUndlagdaForLangdklassExists = "Inga undanlagda individer finns i denna längdklass.";

        public static readonly string KvalitetsBlankettIsMissing = "Kvalitetsblanketten är inte ifylld.";

        public static readonly string LangdArInteAngivet = "Längd är inte angivet.";

        public static readonly string NoKonChoosen = "Kön är inte angivet.";

        public static readonly string FaktorAAndFaktorBIsMissing = "Kan inte beräkna vikt. Alpha- och/eller Beta-faktor saknas";

        public static readonly string NoFangsttypChoosen = "Minst en fångsttyp måste väljas";

        public static readonly string NoParasitForekomstChoosen = "Parasitförkomst är inte angiven";

        public static readonly string NoMuskelSparadChoosen = "Muskel sparad. Ej angivet.";

        public static readonly string NoLeverSparadChoosen = "Lever sparad. Ej angivet.";

        public static readonly string NoMagsäckSparadChoosen = "Magsäck sparad. Ej angivet.";

        public static readonly string TackningsgradTotalProcent = "Täckningsgraden får inte överstiga 100%";

        public static readonly string TackningsgradSubstratTotalProcent = "Täckningsgraden får inte överstiga 110%";

        public static readonly string NoObservationIsChoosen = "Inga observationer har valts.";

        public static readonly string NoMetodikChoosen = "Ingen metodik för individprovtagning har valts.";

        public static readonly string NoKontrollantChoosen = "En kontrollant är inte vald.";

        public static readonly string NoVegetationArtChoosen = "En art för vegetation är inte vald.";

        public static readonly string NoTackningsgradChoosen = "Täckningsgrad är inte vald.";

        public static readonly string NoSubstratTypChoosen = "Substrattyp är inte vald.";

        public static readonly string NoStorningstypChoosen = "Störningstyp är inte vald.";

        public static readonly string NoRedskapsDetaljChoosen = "Redskapsdetalj är inte vald.";

        public static readonly string NoSkadaOrsakChoosen = "Skadeorsak är inte vald.";

        public static readonly string NoSkadetypChoosen = "Skadetyp är inte vald.";

        public static readonly string NoLankadeFiskenExists = "Inga länkade fisken finns till denna sammansatta undersökning.";

        public static readonly string VegetationTotalProcent = "Täckningsgraden för vegetation får inte överstiga 500%";

        public static readonly string SubstratNotUnique = "Samma substrattyp får inte anges flera gånger";

        /// <summary>
        /// The fields from here on are static but not readonly, so any code can reassign them at
        /// run time.
        /// </summary>
        public static string Fetthalt = "Fetthalt skall vara mellan 0 och 100 %";

        public static string Gonadvikt = "Gonadvikt bör vara mellan 0-1000 g";

        public static string Levervikt = "Levervikt bör vara mellan 0-1000 g";

        public static string Ogondiameter = "Ögondiameter bör vara mellan 0-50 mm";

        public static string Fangstmaska = "Fångstmaska bör vara mellan 0-100 mm";

        public static string Antalparasiter = "Antal parasiter bör vara mellan 0-100 st";

        public static string GalraffstanderAantalHogersida = "Gälräffständer antal högersida bör vara mellan 0-300 st";

        public static string GalraffstanderAantal = "Gälräffständer antal bör vara mellan 0-300 st";

        public static string AntalIndivider = "Antal individer bör vara mellan 0-300 st";

        public static string Smoltalder = "Smoltålder bör vara mellan 0-10 år";

        public static string Havsalder = "Havsålder bör vara mellan 0-50 år";

        public static string NoArsundersokningChoosen = "Ingen årsundersöking är vald.";

        public static string DatumDontMachPlan = "Resans datum matchar inte det planerade året för fisket.";

        public static string DuplicateVeg = "Artkombination redan registrerad";

        #endregion
    }
}
