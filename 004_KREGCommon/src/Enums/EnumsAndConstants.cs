using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using KREG.Common.Enums;

namespace KREG.Common.Enums;

/// <summary>
///   Represents the Metod with associated descriptions based on the provided attributes.
/// </summary>
public enum Metodiker
{
    /// <summary>
    /// Represents the Metod 80 method with its associated description.
    /// </summary>
    [Display(Name = "Metod 80")]
    Metodik80 = 2,

    /// <summary>
    /// Values are explicit and not consecutive, so a new member needs an unused number. Renumbering
    /// changes every integer already stored or compared for the existing names.
    /// </summary>
    [Display(Name = "Ålprovtagning EU, 5 per cm-klass")]
    AlprovtagningEu5CmKlass = 4,

    [Display(Name = "Metod 801")]
    Metodik801 = 6,
}

/// <summary>
/// Represents the SessionRole with associated descriptions based on the provided attributes.
/// </summary>
public enum SessionRole
{
    /// <summary>
    /// Declaration order differs from numeric order (Registrerare = 14 comes before 6 and 8). Code
    /// that lists or sorts by value gets a different order than the source shows.
    /// </summary>
    [Display(Name = "Fiskare")] Fiskare = 2,

    [Display(Name = "Fältansvarig")] Faltansvarig = 3,

    [Display(Name = "Registrerare")] Registrerare = 14,

    [Display(Name = "Dataläggningsansvarig")] Dataläggningsansvarig = 6,

    [Display(Name = "Kontrollant")] Kontrollant = 8,

    [Display(Name = "Upphovsrättsinnehavare")] Upphovsrättsinnehavare = 15,

    [Display(Name = "Mall-administratör")] Malladministratör = 16,
}

/// <summary>
///   Represents the Fisketyp with associated descriptions based on the provided attributes.
/// </summary>
public enum Fisketyper
{
    /// <summary>
    /// Undefined = -1 sits outside the positive range, but default(Fisketyper) is 0, which matches
    /// no member, so an unset field is not Undefined.
    /// </summary>
    [Display(Name = "Undefined")] Undefined = -1,

    [Display(Name = "Fiskeberoende")] Fiskeberoende = 1,

    [Display(Name = "Fiskeoberoende")] Fiskeoberoende = 2
}

/// <summary>
///   Represents the observation type with associated descriptions based on the provided attributes.
/// </summary>
public enum ObservationType
{
    /// <summary>
    /// None has no Display attribute, unlike the other members, so code reading Display names must
    /// handle its absence.
    /// </summary>
    None = -1,

    [Display(Name = "Representativ punkt")]
    RepresentativPunkt = 1,

    [Display(Name = "Observation")]
    Observation = 2
}

/// <summary>
///   Represents the Fangsttyp with associated descriptions based on the provided attributes.
/// </summary>
public enum Fangsttyp
{
    [Display(Name = "Landad fångst yrkesfiske")]
    LandadFångstYrkesfiske = 2,

    [Display(Name = "Bifångst yrkesfiske")]
    BifangstYrkesfiske = 3,

    [Display(Name = "Blandat-landad & discard")]
    BlandatLandadDiscard = 10,

    [Display(Name = "Fågelinventering")]
    Fagelinventering = 14
}

/// <summary>
/// No explicit values, so Hela and Delar keep the numbers given here.
/// </summary>
public enum RedskapDetaljNivå
{
    [Display(Name = "Hela")] Hela = 1,

    [Display(Name = "Delar")] Delar = 2
}

/// <summary>
///   Represents the fangsttyp gruper
/// </summary>
public enum FangsttypGrupp
{
    [Display(Name = "Fisk")] Fisk = 1,

    [Display(Name = "Fågel")] Fagel = 2,

    [Display(Name = "Däggdjur")] Daggdjur = 3
}

public enum LKButtonStatus
{
    /// <summary>
    /// No explicit values, so members number from 0 in declaration order. Inserting or reordering a
    /// member shifts the integer of every later one.
    /// </summary>
    HasNoMalbilder,

    AllMalbilderFinished,

    SomeMalbilderFinished,

    NoMalbilderFinished
}

public enum IndividGrapMode
{
    [Display(Name = "Tillväxtkurva")] Tillvaxtkurva = 1,
    [Display(Name = "Könsfördelning")] Konsfordlening = 2
}

public enum MalbildVisningsLage
{
    /// <summary>
    /// Numbered implicitly from 0, so declaration order fixes each value. Egna is 0 and is also
    /// default(MalbildVisningsLage).
    /// </summary>
    [Display(Name = "Egna målbilder")] Egna,

    [Display(Name = "Egna och sammansatta målbilder")]
    Sammansatta,

    [Display(Name = "Totalmålbilder")] Total,

    [Display(Name = "Egna och additiva målbilder")]
    Additiva
}

public enum UndanlagdaLangdklasserEnhet
{
    /// <summary>
    /// Mm = 4 and Cm = 3 match LangdstandardUnit.Mm = 4 and Lgrstd3 = 3 (1 cm classes). Changing
    /// one set of numbers breaks any cast between the two enums.
    /// </summary>
    [Display(Name = "Mm")] Mm = 4,

    [Display(Name = "Cm")] Cm = 3
}

public enum SessionMode
{
    /// <summary>
    /// Implicit values: Master is 0 and so is the default for an unset SessionMode.
    /// </summary>
    [Display(Name = "Master")] Master,

    [Display(Name = "Klon")] Klon
}

public enum LangdstandardUnit
{
    [Display(Name = "1-LgrStd 1- 5 cm klasser")]
    Lgrstd1 = 1,

    [Display(Name = "2-LgrStd 2 - 2,5 cm klasser")]
    Lgrstd2 = 2,

    [Display(Name = "3-LgrStd 3 - 1 cm klasser")]
    Lgrstd3 = 3,

    /// <summary>
    /// NoLgrstd = 9 leaves a gap after 4, so a range check such as "value &lt;= 4" excludes it.
    /// </summary>
    [Display(Name = "Längd i mm")] Mm = 4,

    /// <summary>
    ///  längd saknas
    /// </summary>
    [Display(Name = "Nej - Längd anges inte")]
    NoLgrstd = 9
}

public enum ProvStatus
{
    /// <summary>
    /// Implicit values from 0; Active is both first and the default. A new status belongs at the
    /// end so existing numbers stay unchanged.
    /// </summary>
    [Display(Name = "Aktiv")] Active,

    [Display(Name = "Validerad Ok")] Validated,

    [Display(Name = "Validerad med avvikelse")]
    ValidatedWithAnomaly,

    [Display(Name = "Värde saknas")] NotSpecified,

    [Display(Name = "Indivdens längd saknas i undanlagda längdklasser")]
    Undanlagda
}

public enum PlannedUndersokningStatus
{
    /// <summary>
    /// Implicit values from 0 in declaration order; NonSaved is the default for an unset field.
    /// </summary>
    NonSaved,

    Saved,

    Imported,

    Exported,

    ImportedFromMall,

    ExportedAsMall
}

public enum Kon
{
    [Display(Name = "Hona")] Hona = 1,
    [Display(Name = "Hane")] Hane = 2,
    [Display(Name = "Obestämd")] Obestämd = 3,
    [Display(Name = "Inget kön")] IngetKon = 4
}

public enum Undersokningstyp
{
    [Display(Name = "Fiske")] Fiske = 1,

    [Display(Name = "Sammansatta Undersökning")]
    SammansattUndersokning = 2,

    [Display(Name = "Fågelinventering")] Fagelinventering = 3
}

public enum KommentarSubTyp
{
    [Display(Name = "NotUsed")] NotUsed = 1,

    [Display(Name = "Fiskeplanering")] Fiskeplanering = 2,

    [Display(Name = "Fiske intern")] FiskeIntern = 3,

    [Display(Name = "Fiske publik")] FiskePublic = 4
}

public enum TidTyp
{
    [Display(Name = "dygn")] dygn = 1,
    [Display(Name = "natt")] natt = 2,
    [Display(Name = "timme")] timme = 3,
    [Display(Name = "minut")] minut = 4,
    [Display(Name = "vittjning")] vittjning = 5,
    [Display(Name = "ögonblicksbild")] ogonblicksbild = 6,
    [Display(Name = "drag")] drag = 7
}

/// <summary>
/// Denna enum är skapad för att hålla reda på en aktuell
/// fångsts period och därmed hålla ordning på TidPeriod > 9000
/// </summary>
public enum TidTypFormat
{
    /// <summary>
    /// Discrete = 0 is the default value of this enum.
    /// </summary>
    [Display(Name = "Discrete")] Discrete = 0,

    [Display(Name = "DateTime")] DateTime = 1,

    [Display(Name = "None")] None = 2
}

public enum EnvironmentalCategory
{
    /// <summary>
    /// None = -1 has no Display name, while the real categories start at 1.
    /// </summary>
    None = -1,
    [Display(Name = "Meterologi")] Meterologi = 1,
    [Display(Name = "Hydrologi")] Hydrologi = 2,
    [Display(Name = "Substrat")] Substrat = 3,
    [Display(Name = "Position")] Position = 4
}

public enum MalbildStatus
{
    /// <summary>
    /// NoChange = -1 lies outside the 1 to 3 range of the real states.
    /// </summary>
    NoChange = -1,

    Ready = 1,

    InProgress = 2,

    NotStarted = 3
}

/// <summary>
///   Represents the individ prov type with associated descriptions based on the provided attributes.
/// </summary>
public enum IndividProvTyp
{
    /// <summary>
    /// Values skip numbers, and 9995 to 9999 lie far above the rest. LangdklassSaknas (9995) is
    /// declared between 75 and 76, so Enum.GetValues, which sorts by value, places it near the end.
    /// </summary>
    [Display(Name = "Totalvikt exkl. mage,tarmar,gonad")]
    TotalviktExklMageTarmarGonad = 1,

    [Display(Name = "Totalvikt exkl. lever,mage,tarmar,gonad")]
    TotalviktExklLeverMageTarmarGonad = 2,

    [Display(Name = "Totalvikt exkl. lever, mage,tarmar")]
    TotalviktExklLeverMageTarmar = 3,

    [Display(Name = "Totalvikt exkl. mage,tarmar")]
    TotalviktExklMageTarmar = 4,

    [Display(Name = "Totalvikt")] Totalvikt = 7,
    [Display(Name = "Totallängd")] Totallangd = 8,
    [Display(Name = "Gonadvikt")] Gonadvikt = 9,
    [Display(Name = "Levervikt")] Levervikt = 10,
    [Display(Name = "Ögondiameter")] Ogondiameter = 16,
    [Display(Name = "Fångstmaska")] Fangstmaska = 18,
    [Display(Name = "Fetthalt")] Fetthalt = 21,
    [Display(Name = "Vridenhet")] Vridenhet = 27,
    [Display(Name = "Antal parasiter")] Antalparasiter = 32,
    [Display(Name = "Gälräffständer antal högersida")] GalraffstanderAntalHogersida = 33,
    [Display(Name = "Gälräffständer antal")] GalraffstanderAntal = 34,
    [Display(Name = "Antal individer")] AntalIndivider = 35,
    [Display(Name = "Smoltålder")] Smoltalder = 36,
    [Display(Name = "Havsålder")] Havsalder = 37,
    [Display(Name = "Parasitförekomst Anguillicola")] ParasitAnguillicolaforekomst = 43,
    [Display(Name = "Leverparasit förekomst")] Leverparasitforekomst = 45,
    [Display(Name = "Gälar sparade")] GalarSparade = 48,
    [Display(Name = "Fena sparad")] FenaSparad = 49,
    [Display(Name = "Helkropp sparad")] HelkroppSparad = 51,
    [Display(Name = "Muskel sparad")] MuskelSparad = 52,
    [Display(Name = "Blod sparat")] BlodSparat = 53,
    [Display(Name = "Gonad sparad")] GonadSparad = 54,
    [Display(Name = "Lever sparad")] LeverSparad = 55,
    [Display(Name = "Tarm sparad")] TarmSparad = 56,
    [Display(Name = "Öga sparat")] OgaSparat = 57,
    [Display(Name = "Galla sparad")] GallaSparad = 58,
    [Display(Name = "Foto sparat")] FotoSparat = 60,
    [Display(Name = "Magsäck sparad")] MagsackSparad = 63,
    [Display(Name = "Fettfena finns")] FettfenaFinns = 70,
    [Display(Name = "Kön")] Kon = 71,
    [Display(Name = "Ålder")] Alder = 72,
    [Display(Name = "Gonadstatus")] Gonadstatus = 73,
    [Display(Name = "Löpnummer")] Lopnummer = 74,
    [Display(Name = "Sjukdom")] Sjukdom = 75,
    [Display(Name = "Individ i vald längdklass saknas")] LangdklassSaknas = 9995,
    [Display(Name = "Kemisk märkning")] KemiskMarkning = 76,
    [Display(Name = "Höger öga horisontell (HöH)")] HogerOgaHorisontell = 79,
    [Display(Name = "Höger öga vertikal (HöV)")] HogerOgaVertikal = 80,
    [Display(Name = "Vänster öga horisontell (VöH)")] VansterOgaHorisontell = 81,
    [Display(Name = "Vänster öga vertikal (VöV)")] VansterOgaVertikal = 82,
    [Display(Name = "Höger bröstfena (HöBr)")] HogerBrostfena = 83,
    [Display(Name = "Vänster bröstfena (VäBr)")] VansterBrostfena = 84,
    [Display(Name = "Prov för radionuklid mixprov")] ProvForRadionuklidMixprov = 85,
    [Display(Name = "Mag-tarmpaket vikt")] MagTarmpaketVikt = 86,
    [Display(Name = "DNA-prov sparad")] DnaProvSparad = 87,
    [Display(Name = "SI-prov sparad")] SiProvSparad = 88,
    [Display(Name = "Radiologisk vikt")] RadiologiskVikt = 89,
    [Display(Name = "SI-prov sparad mixprov")] SiProvSparadMixprov = 91,
    [Display(Name = "Neuromaster")] Neuromaster = 92,
    [Display(Name = "Ingen vikt")] IngenVikt = 9996,
    [Display(Name = "Id")] Id = 9997,
    [Display(Name = "Kommentar")] Kommentar = 9999
}

/// <summary>
///  Represents the default art with associated descriptions based on the provided attributes.
/// </summary>
[DefaultValue(None)]
public enum DefaultArter
{
    /// <summary>
    /// The DefaultValue(None) attribute is metadata only. default(DefaultArter) is still 0, which
    /// is ABBO, so an uninitialised field reads as Abborre, not None.
    /// </summary>
    None = -1,

    /// <summary>
    /// Display Order is always the numeric value plus one. For example BRAX = 2 has Order = 3, so a
    /// new species must keep both in step.
    /// </summary>
    [Display(Name = "Abborre", Order = 1)] ABBO = 0,
    [Display(Name = "Björkna", Order = 2)] BJÖR = 1,
    [Display(Name = "Braxen", Order = 3)] BRAX = 2,
    [Display(Name = "Gädda", Order = 4)] GÄDD = 3,
    [Display(Name = "Gärs", Order = 5)] GERS = 4,
    [Display(Name = "Gös", Order = 6)] GÖS = 5,
    [Display(Name = "Löja", Order = 7)] LÖJA = 6,
    [Display(Name = "Mört", Order = 8)] MÖRT = 7,
    [Display(Name = "Nors", Order = 9)] NORS = 8,
    [Display(Name = "Sarv", Order = 10)] SARV = 9,
    [Display(Name = "Sik", Order = 11)] SIK = 10,
    [Display(Name = "Skarpsill", Order = 12)] SKSI = 11,
    [Display(Name = "Skrubbskädda", Order = 13)] SKSK = 12,
    [Display(Name = "Storspigg", Order = 14)] STSP = 13,
    [Display(Name = "Strömming", Order = 15)] STRÖ = 14,
    [Display(Name = "Tånglake", Order = 16)] TÅLA = 15
}

/// <summary>
///   Represents the background color for buttons in the application reference to ModernWPF
/// </summary>
public enum ColorCoding
{
    /// <summary>
    /// Standard = 0 is also the value of an unset ColorCoding.
    /// </summary>
    [Display(Name = "Standard")] Standard = 0,

    [Display(Name = "Observation")] Observation = 1
}

/// <summary>
///  Represents the validation severity with associated descriptions based on the provided attributes.
/// </summary>
public enum ValidationSeverity
{
    [Display(Name = "Validerings fel")] Error = 0,

    [Display(Name = "Validerings Information")]
    Information = 1,

    [Display(Name = "Validering Ok")] Ok = 2
}

/// <summary>
///  Represents the overlay last action with associated descriptions based on the provided attributes.
/// </summary>
public enum OverlayLastAction
{
    [Display(Name = "Ok")] Ok = 0,

    [Display(Name = "Abort")] Abort = 1
}

/// <summary>
///  Represents the message
/// </summary>
public enum MessageSeverity
{
    [Display(Name = "Felmeddelande")] Error = 0,

    [Display(Name = "Information")] Information = 1,

    [Display(Name = "Warning")] Warning = 2
}

/// <summary>
///  Represents the TextInputOverlay Name on the third line with associated descriptions based on the provided
///  attributes.
/// </summary>
public enum TextInputOverlayNames
{
    [Display(Name = "Namn")] Namn = 0
}

/// <summary>
///  Represents the MessageTitle with associated descriptions based on the provided
///  attributes.
/// </summary>
public enum MessageTitles
{
    [Display(Name = "Information")] Information = 0,

    [Display(Name = "Varning")] Varning = 1,

    [Display(Name = "Fel")] Fel = 2
}

public enum ExternalDevices
{
    /// <summary>
    /// Implicit numbering from 0 makes None the default device.
    /// </summary>
    [Display(Name = "None")] None,

    [Display(Name = "Scales")] Scales,

    [Display(Name = "MeasurementBoards")] MeasurementBoards
}

public enum KvalitetKonfirmerad
{
    /// <summary>
    /// Ja = 1 and Nej = 2 leave 0, the default, as neither answer.
    /// </summary>
    Ja = 1,
    Nej = 2
}

public enum RecomendedFangsttyp
{
    /// <summary>
    /// Values 7, 8, 9 and 16 sit in gaps of the Fangsttyp numbers (2, 3, 10, 14).
    /// </summary>
    [Display(Name = "Skadad fångst ospecificerat")]
    OspecificeradSkada = 7,

    [Display(Name = "Bifångst däggdjur")] BifangstDaggdjur = 8,

    [Display(Name = "Bifångst fågel")] BifangstFagel = 9,

    [Display(Name = "Hanteringsskadad fångst")]
    Hanteringsskada = 16
}

public enum FangsttypTyper
{
    [Display(Name = "Provtagen fångst")] ProvtagenFangst = 1,

    [Display(Name = "Bifångst")] Bifangst = 2,

    [Display(Name = "Skadad Fångst")] SkadadFangst = 3
}

public enum LdapErrorCodes
{
    UnableToLogin = 49
}

public enum LogEvent
{
    [Display(Name = "Öppnat fiske för registrering")]
    StartReg = 1
}
