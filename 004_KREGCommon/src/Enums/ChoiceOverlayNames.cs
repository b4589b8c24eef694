/*
 * Identifies each selection overlay the UI can open, each with a Swedish Display name that
 * GetDisplayName returns. Many Adw-prefixed and spelling-variant names are aliases that share a
 * value with a primary member rather than adding a new one.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.Common.Enums
{
    /// <summary>
    /// Contiguous from 0 to 66, so an unset value reads as Area. No member sets a Display Order, so
    /// GetOrder returns an empty string for all of them.
    /// </summary>
    public enum ChoiceOverlayNames
    {
        /// <summary>
        /// Primary members run from 0 to 54 in declaration order; values 55 to 66 are declared
        /// after the alias block, some with aliases of their own.
        /// </summary>
        [Display(Name = "Area")]
        Area = 0,
        [Display(Name = "Syfte")]
        Syfte = 1,
        [Display(Name = "Redskapstyp")]
        Redskapstyp = 2,
        [Display(Name = "Redskap")]
        Redskap = 3,
        [Display(Name = "Redskapsdetaljnivå")]
        Redskapsdetaljnivå = 4,
        [Display(Name = "Längdgrupsskala")]
        Längdgrupsskala = 5,
        [Display(Name = "Program")]
        Program = 6,
        [Display(Name = "Tidtyp")]
        Tidtyp = 7,
        [Display(Name = "Fisketyp")]
        Fisketyp = 8,
        [Display(Name = "Upphovsrättsinnehavare")]
        Upphovsrättsinnehavare = 9,
        [Display(Name = "Undersökningsplan")]
        Undersökningsplan = 10,
        [Display(Name = "Välj roll")]
        VäljRoll = 11,
        [Display(Name = "Alla Användare")]
        AllaAnvändare = 12,
        [Display(Name = "Artlista")]
        ArtLista = 13,
        [Display(Name = "Fisken från Adw")]
        AdwFiske = 14,
        [Display(Name = "Fångstområden")]
        Fangstomraden = 15,
        [Display(Name = "Redskapsdetalj")]
        Redskapsdetalj = 16,
        [Display(Name = "Störningstyp")]
        Störningstyp = 17,
        [Display(Name = "Skadetyp")]
        Skadetyp = 18,
        [Display(Name = "Orsak")]
        Orsak = 19,
        [Display(Name = "Ny redskapskada")]
        NySkada = 20,
        [Display(Name = "Fisketid")]
        Fisketid = 21,
        [Display(Name = "Ny Störning")]
        NyStörning = 22,
        [Display(Name = "Biologisktprov")]
        BiologisktProv = 23,
        [Display(Name = "Observationslista")]
        Observationslista = 24,
        [Display(Name = "Metodiker")]
        Metodiker = 25,
        [Display(Name = "Åldersstrukturer")]
        Aldersstrukturer = 26,
        [Display(Name = "Metod och Åldersstruktur")]
        MetodOchAldersstruktur = 27,
        /// <summary>
        /// This Kon is 28 and differs from CheckboxInputOverlayNames.Kon, which is 2; the two enums
        /// number their overlays independently.
        /// </summary>
        [Display(Name = "Kön")]
        Kon = 28,
        [Display(Name = "Konserveringsmetod")]
        Konserveringsmetod = 29,
        [Display(Name = "Provtagare")]
        Provtagare = 30,
        [Display(Name = "Provansvarig")]
        Provansvarig = 31,
        [Display(Name = "Kontrollant")]
        Kontrollant = 32,
        [Display(Name = "Yrkesfiskare")]
        Yrkesfiskare = 33,
        [Display(Name = "Fältansvarig")]
        Fältansvarig = 34,
        [Display(Name = "Mall")]
        Mall = 35,
        [Display(Name = "Undersökningsmallar")]
        Undersokningsmallar = 36,
        [Display(Name = "Gonadstatustyp")]
        Gonadstatustyp = 37,
        [Display(Name = "Ja/Nej")]
        YesNoSelection = 38,
        [Display(Name = "Antal redskap")]
        AntalRedskap = 39,
        [Display(Name = "Fångsttyp")]
        Fangsttyp = 40,
        [Display(Name = "Vegetation karteringsmetod")]
        VegetationKarteringsmetod = 41,
        [Display(Name = "Medelhöjd dominerande veg (cm)")]
        SkattadVegetationHojd = 42,
        [Display(Name = "Påväxt trådalger")]
        PavaxtTradalger = 43,
        [Display(Name = "Täckningsgrad [%]")]
        Tackningsgrad = 44,
        [Display(Name = "Vegetation")]
        Vegetation = 45,
        [Display(Name = "Täckningstyp")]
        VegetationTackningtyp = 46,
        [Display(Name = "Ny Vegetation")]
        NyVegetation = 47,
        [Display(Name = "Substrat")]
        Substrat = 48,
        [Display(Name = "Nytt Substrat")]
        NyttSubstrat = 49,
        [Display(Name = "Välj Individprov")]
        IndividProv = 50,
        [Display(Name = "Vänser/Höger")]
        VansterHoger = 51,
        [Display(Name = "Årsundersökning")]
        ArsUndersokning = 52,
        [Display(Name = "Trådalg täckningsgrad [%]")]
        TradalgTackningsgrad = 53,
        [Display(Name = "Vegetation inventeringsmetod")]
        VegetationInventeringsmetod = 54,
        /// <summary>
        /// From here each alias is set to a primary member, not a number, so it shares that value.
        /// Because ToString on a shared value may return either name, every alias carries the same
        /// Display name as its target, which keeps GetDisplayName's result stable; any new alias
        /// needs the same match.
        /// </summary>
        [Display(Name = "Syfte")] AdwSyfte = Syfte,
        [Display(Name = "Program")] AdwProgram = Program,
        [Display(Name = "Kön")] AdwKon = Kon,
        [Display(Name = "Gonadstatustyp")] AdwGonadstatusTyp = Gonadstatustyp,
        /// <summary>
        /// Gonadstatustyp has three aliases, so value 37 answers to four names. A switch can list
        /// only one of them, since the others are the same constant and would be duplicate case
        /// labels.
        /// </summary>
        [Display(Name = "Gonadstatustyp")] GonadsTyp = Gonadstatustyp,
        [Display(Name = "Gonadstatustyp")] Gonadstatus = Gonadstatustyp,
        [Display(Name = "Redskapsdetalj")] AdwRedskapDetalj = Redskapsdetalj,
        [Display(Name = "Redskapstyp")] AdwRedskapTyp = Redskapstyp,
        [Display(Name = "Tidtyp")] AdwTidsTyp = Tidtyp,
        [Display(Name = "Metodiker")] AdwMetodik = Metodiker,
        [Display(Name = "Metodiker")] Metodik = Metodiker,
        [Display(Name = "Åldersstrukturer")] Aldersstruktur = Aldersstrukturer,
        [Display(Name = "Fältansvarig")] Faltansvarig = Fältansvarig,
        [Display(Name = "Fångsttyp")] FangstTyp = Fangsttyp,
        [Display(Name = "Fisketyp")] FiskeTyp = Fisketyp,
        /// <summary>
        /// Fiske aliases AdwFiske, the reverse of the other Adw pairs, where the Adw name is the
        /// alias.
        /// </summary>
        [Display(Name = "Fisken från Adw")] Fiske = AdwFiske,
        [Display(Name = "Redskapsdetaljnivå")] Redskapsdetaljniva = Redskapsdetaljnivå,
        [Display(Name = "Undersökningsplan")] Undersokningsplan = Undersökningsplan,
        [Display(Name = "Upphovsrättsinnehavare")] Upphovsrattsinnehavare = Upphovsrättsinnehavare,
        /// <summary>
        /// Members after the alias block need explicit values. An implicit value follows the member
        /// above it, so a member placed right after Upphovsrattsinnehavare (9) would become 10 and
        /// collide with Undersökningsplan.
        /// </summary>
        [Display(Name = "Föremål")]
        AdwForemal = 55,
        [Display(Name = "Längdstandard")]
        Langdstandard = 56,
        /// <summary>
        /// Aliases for the later members are written right after their target, as here for 56.
        /// </summary>
        [Display(Name = "Längdstandard")] AdwLangdstandard = Langdstandard,
        [Display(Name = "Redskapsgrundtyp")]
        Redskapsgrundtyp = 57,
        [Display(Name = "Redskapsgrundtyp")] AdwRedskapsGrundTyp = Redskapsgrundtyp,
        [Display(Name = "Art")]
        Art = 58,
        /// <summary>
        /// ArtId shares 58 with Art, so a comparison against either name matches the same value.
        /// </summary>
        [Display(Name = "Art")] ArtId = Art,
        [Display(Name = "Datakontroll")]
        Datakontroll = 59,
        [Display(Name = "Fiskemall")]
        FiskeMall = 60,
        [Display(Name = "Individprovparametrar")]
        IndividProvParametrar = 61,
        [Display(Name = "Personal upphovsrätt")]
        PersonalUpphovsrätt = 62,
        [Display(Name = "Undersökningstyp")]
        Undersökningstyp = 63,
        [Display(Name = "Välj fältansvarig")]
        ValjFaltansvarig = 64,
        [Display(Name = "Välj fångstområde")]
        ValjFangstomrade = 65,
        /// <summary>
        /// 66 is the highest value; the next new member should take 67 to keep the range
        /// contiguous.
        /// </summary>
        [Display(Name = "Vegetationslista för område")]
        VegetationslistaOmrade = 66,
    }
}
