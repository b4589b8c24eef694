/*
 * Holds the fixed Swedish headings placed in ValidationResult.Title when a rule fails, one per
 * topic the validation covers. The fields are static readonly rather than const, so other
 * assemblies read the value at run time instead of compiling it in, and it cannot be reassigned
 * after type initialisation.
 */
namespace KREG.BusinessRules.Common
{
    /// <summary>
    /// Static-only holder, so callers refer to each title as BusinessRulesTitles.Name and no
    /// instance is ever created.
    /// </summary>
    public static class BusinessRulesTitles
    {
        public static readonly string Area = "Area";

        public static readonly string Art = "Art";

        public static readonly string Syfte = "Syfte";

        public static readonly string Program = "Program";

        public static readonly string Redskapstyp = "Redskapstyp";

        public static readonly string Redskap = "Redskap";

        public static readonly string RedskapDetaljNiva = "Redskapdetaljnivå";

        public static readonly string Längdgruppsskala = "Längdgruppsskala";

        public static readonly string Tidtyp = "Tidtyp";

        public static readonly string Fisketyp = "Fisketyp";

        public static readonly string Undersokningsplan = "Undersökningsplan";

        public static readonly string Upphovsrattsinnehavare = "Upphovsrättsinnehavare";

        public static readonly string Yrkesfiskare = "Yrkesfiskare";

        public static readonly string Obersvationsparametrar = "Observationsparametrar";

        public static readonly string Observationsparameter = "Observationsparameter";

        public static readonly string RepresentativPunkt = "Representativpunkt";

        public static readonly string CoordinateValue = "Koordinat värde";

        public static readonly string ObservationNumber = "Observationsnummer";

        public static readonly string Name = "Namn";

        /// <summary>
        /// Heading for the name character check, kept apart from Name so the two failures can be
        /// told apart in the interface.
        /// </summary>
        public static readonly string NameAllowedChars = "Namn, tillåtna tecken";

        /// <summary>
        /// Heading for the name uniqueness check, separate from the character check above.
        /// </summary>
        public static readonly string UniqeName = "Unikt Namn";

        public static readonly string Year = "År";

        public static readonly string ExportTitle = "Filnamn för exportfil";

        public static readonly string ValidateResaInformation = "Validera reseuppgifter";

        /// <summary>
        /// Heading for range checks on decimal input values.
        /// </summary>
        public static readonly string ValidateDecimalRange = "Validera intervall";

        public static readonly string ValidateBiologisktProv = "Validera biologiskt prov";

        /// <summary>
        /// Title set on the warnings from ValidateMinLangdklass and ValidateMaxLangdklass when a
        /// length class bound is missing or unusable.
        /// </summary>
        public static readonly string LangdklassVärden = "Validera gränsvärde för Artens längd";

        public static readonly string ValidateIndivid = "Validera individ";

        /// <summary>
        /// Title set on every failing result produced by BussinesRulesReport, whether the form, the
        /// field lead or the linked fisken are at fault.
        /// </summary>
        public static readonly string Kvalitetsblankett = "Validera kvalitetsblankett";

        public static readonly string Fangsttyp = "Fångsttyp";

        public static readonly string Omgivningsdata = "Omgivningsdata";

        public static readonly string Observation = "Observationer";

        public static readonly string GonadstatusTyp = "Gonadstatustyp";

        public static readonly string AldersstrukturSkala = "Åldersstrukturskala";

        public static readonly string Metodik = "Metodik";

        public static readonly string Kontrollant = "Kontrollant";

        public static readonly string Vegetation = "Vegetation";

        public static readonly string Substrat = "Substrat";

        public static readonly string Storning = "Storning";

        public static readonly string Skada = "Skada";

        /// <summary>
        /// The text is spelled Omdefineradpunkt here, and UI text that must match it has to use
        /// that exact spelling.
        /// </summary>
        public static readonly string OmdefineradPunkt = "Omdefineradpunkt";

        public static readonly string Arsundersokning = "Årsundersökning";

        /// <summary>
        /// Short heading used as shown, with the dot kept as part of the text.
        /// </summary>
        public static readonly string ObsInfo = "Obs.Info";
    }
}
