/*
 * Defines the shared enumerations used across the application: survey methods, session roles and
 * modes, catch, sample and comment types, length standards, statuses, severities and UI choices.
 * Most members carry a DataAnnotations Display attribute whose Name holds the Swedish text shown
 * to users, found by reflection on the enum field. Many enums add alias members set to another
 * member's value. An alias is the same number, so comparing, casting or storing cannot tell which
 * name was written, ToString on a shared value returns one of its names without a guaranteed
 * choice, and Enum.GetNames lists every alias. A member with no explicit value takes the previous
 * member's value plus one, starting at 0.
 */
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
    /// Metodiker members are numbered 2, 4 and 6, so 0, the value of an unset Metodiker, matches no
    /// member and formats as the digit 0.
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
    /// Role numbers are not sequential: the declared set is 1 to 3, 6, 8, 14 to 16, 18 to 27, 29
    /// and 30. There is no 0 member, and numbers such as 4 or 28 match no role.
    /// </summary>
    [Display(Name = "Fiskare")] Fiskare = 2,

    [Display(Name = "Fältansvarig")] Faltansvarig = 3,

    [Display(Name = "Registrerare")] Registrerare = 14,

    [Display(Name = "Dataläggningsansvarig")] Dataläggningsansvarig = 6,

    [Display(Name = "Kontrollant")] Kontrollant = 8,

    [Display(Name = "Upphovsrättsinnehavare")] Upphovsrättsinnehavare = 15,

    [Display(Name = "Mall-administratör")] Malladministratör = 16,
    /// <summary>
    /// Upper-case alias of Faltansvarig with value 3; both names parse to 3, and formatting 3 may
    /// give either name.
    /// </summary>
    [Display(Name = "Fältansvarig")] FÄLTANSVARIG = Faltansvarig,
    [Display(Name = "AdwAdmins")] AdwAdmins = 1,
    /// <summary>
    /// Refers forward to KregAdmins, which the compiler allows. KregAdmins is 21, so Administrator
    /// is 21, and Administratör, set from Administrator, is 21 as well; all three share the
    /// KregAdmins display name.
    /// </summary>
    [Display(Name = "KregAdmins")] Administrator = KregAdmins,
    [Display(Name = "KregAdmins")] Administratör = Administrator,
    [Display(Name = "Administration")] Administration = 18,
    [Display(Name = "Projektadministration")] Projektadministration = 19,
    [Display(Name = "Systemadministration")] SystemAdministration = 20,
    [Display(Name = "KregAdmins")] KregAdmins = 21,
    [Display(Name = "KregAnställda")] KregAnstallda = 22,
    [Display(Name = "Ingen åtkomst")] NoAccess = 23,
    [Display(Name = "Kul")] Kul = 24,
    [Display(Name = "Rollansvarig")] RoleManager = 25,
    [Display(Name = "Datakontroll")] Datakontroll = 26,
    [Display(Name = "Fångstman med kontaktperson")] FangstmanMedKontaktperson = 27,
    /// <summary>
    /// Alias of Malladministratör with value 16 and the same display name, so a comparison against
    /// either name matches the same role value.
    /// </summary>
    [Display(Name = "Mall-administratör")] KansLaggaUpMall = Malladministratör,
    [Display(Name = "Personal läsa rapport")] PersonalLäsaRapport = 29,
    [Display(Name = "Skapare")] Skaparelse = 30,
}

/// <summary>
///   Represents the Fisketyp with associated descriptions based on the provided attributes.
/// </summary>
public enum Fisketyper
{
    /// <summary>
    /// Undefined is -1 rather than 0, so an unset Fisketyper field holds 0, which is neither
    /// Undefined nor a named fishing type.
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
    /// None has no Display attribute, and neither do its aliases Saknas and Undetermined, which
    /// also equal -1; a display-name lookup finds nothing on these three fields. Enum.GetValues
    /// orders by unsigned value, so -1 is listed after 2.
    /// </summary>
    None = -1,

    [Display(Name = "Representativ punkt")]
    RepresentativPunkt = 1,

    [Display(Name = "Observation")]
    Observation = 2,
    Saknas = None,
    Undetermined = None,
    /// <summary>
    /// English-named alias of RepresentativPunkt with the same value 1 and the same display name.
    /// </summary>
    [Display(Name = "Representativ punkt")] RepresentativePoint = RepresentativPunkt
}

/// <summary>
///   Represents the Fangsttyp with associated descriptions based on the provided attributes.
/// </summary>
public enum Fangsttyp
{
    /// <summary>
    /// Fangsttyp values are sparse (2, 3, 10, 14); casting any other number, such as 1, gives a
    /// value that Enum.IsDefined rejects.
    /// </summary>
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
/// Two levels with values 1 and 2; the default 0 is neither.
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

/// <summary>
/// No explicit values, so members are numbered by position from 0. HasNoMalbilder is 0 and is also
/// the default; inserting a member shifts the number of every member after it.
/// </summary>
public enum LKButtonStatus
{
    HasNoMalbilder,

    AllMalbilderFinished,

    SomeMalbilderFinished,

    NoMalbilderFinished
}

public enum IndividGrapMode
{
    /// <summary>
    /// Values 1 and 2, so an unset mode matches no member.
    /// </summary>
    [Display(Name = "Tillväxtkurva")] Tillvaxtkurva = 1,
    [Display(Name = "Könsfördelning")] Konsfordlening = 2
}

public enum MalbildVisningsLage
{
    /// <summary>
    /// Implicit numbering gives Egna 0, Sammansatta 1, Total 2, Additiva 3 and Individ 4, and Egna
    /// is the default.
    /// </summary>
    [Display(Name = "Egna målbilder")] Egna,

    [Display(Name = "Egna och sammansatta målbilder")]
    Sammansatta,

    [Display(Name = "Totalmålbilder")] Total,

    [Display(Name = "Egna och additiva målbilder")]
    Additiva,
    [Display(Name = "Individ")] Individ
}

public enum UndanlagdaLangdklasserEnhet
{
    /// <summary>
    /// Mm is 4 and Cm is 3, the same numbers as LangdstandardUnit.Mm and LangdstandardUnit.Lgrstd3,
    /// so a numeric cast between the two enums maps unit to unit. Declaring 4 before 3 has no
    /// effect on the values.
    /// </summary>
    [Display(Name = "Mm")] Mm = 4,

    [Display(Name = "Cm")] Cm = 3
}

public enum SessionMode
{
    /// <summary>
    /// Master and Klon take 0 and 1 by position, and Disconnected is set to 3, so no mode has the
    /// value 2. Master is the value of an unset SessionMode.
    /// </summary>
    [Display(Name = "Master")] Master,

    [Display(Name = "Klon")] Klon,
    [Display(Name = "Disconnected")] Disconnected = 3,
    [Display(Name = "Lokal")] Lokal = 4,
    [Display(Name = "Nermiljö")] Nermiljo = 5,
    [Display(Name = "Import")] IMPORT = 6,
    [Display(Name = "Debug")] Debug = 7,
    [Display(Name = "Visa")] Visa = 8,
}

public enum LangdstandardUnit
{
    /// <summary>
    /// Standards 1 to 3 and Mm at 4 are consecutive, and NoLgrstd jumps to 9, so numbers 5 to 8
    /// match no member here.
    /// </summary>
    [Display(Name = "1-LgrStd 1- 5 cm klasser")]
    Lgrstd1 = 1,

    [Display(Name = "2-LgrStd 2 - 2,5 cm klasser")]
    Lgrstd2 = 2,

    [Display(Name = "3-LgrStd 3 - 1 cm klasser")]
    Lgrstd3 = 3,

    [Display(Name = "Längd i mm")] Mm = 4,

    /// <summary>
    ///  längd saknas
    /// </summary>
    [Display(Name = "Nej - Längd anges inte")]
    NoLgrstd = 9,
    /// <summary>
    /// Cm and cm are both aliases of Lgrstd3 (3) and differ only in case. Enum.Parse is
    /// case-sensitive by default and accepts each name exactly, while formatting 3 returns any one
    /// of the three names.
    /// </summary>
    [Display(Name = "3-LgrStd 3 - 1 cm klasser")] Cm = Lgrstd3,
    [Display(Name = "3-LgrStd 3 - 1 cm klasser")] cm = Lgrstd3
}

/// <summary>
/// Values are AdwLangdstandard.LgrstdId and lie outside the LangdstandardUnit numbers (1 to 4, 9).
/// </summary>
public enum AdwLangdstandards
{
    /// <summary>
    /// Consecutive values 5 to 8; an unset field holds 0, which matches no member.
    /// </summary>
    [Display(Name = "FL mm")] Fl_Mm = 5,
    [Display(Name = "LT mm")] Lt_Mm = 6,
    [Display(Name = "PISM 0,5 cm")] Pism_Halfcm = 7,
    [Display(Name = "PISM mm")] Pism_Mm = 8
}

public enum ProvStatus
{
    /// <summary>
    /// Members without a value are numbered by position: Active 0, Validated 1,
    /// ValidatedWithAnomaly 2, NotSpecified 3, and so on up to OutsideIntervalApproved 16.
    /// Inserting a member before the aliases renumbers everything after it.
    /// </summary>
    [Display(Name = "Aktiv")] Active,

    [Display(Name = "Validerad Ok")] Validated,

    [Display(Name = "Validerad med avvikelse")]
    ValidatedWithAnomaly,

    [Display(Name = "Värde saknas")] NotSpecified,

    [Display(Name = "Indivdens längd saknas i undanlagda längdklasser")]
    Undanlagda,
    [Display(Name = "Nyskapad")] Nyskapad,
    [Display(Name = "Preliminär")] Preliminär,
    [Display(Name = "Registrerad")] Registrerad,
    [Display(Name = "Godkänd")] Godkänd,
    [Display(Name = "Korrekt")] Correct,
    [Display(Name = "Pågående")] Ongoing,
    [Display(Name = "Klar")] Ready,
    [Display(Name = "Återkallad")] Retracted,
    [Display(Name = "Tvingat giltig")] FORCE_VALID,
    [Display(Name = "Sparning avbruten")] SAVE_CANCELED,
    [Display(Name = "Kräver åsidosättning")] OverRideNeeded,
    [Display(Name = "Utanför intervall godkänd")] OutsideIntervalApproved,
    /// <summary>
    /// Ok, Validerat and VALID all equal Validated (1). VALID is set from Ok, which is set from
    /// Validated, so the chain resolves to 1.
    /// </summary>
    [Display(Name = "Validerad Ok")] Ok = Validated,
    [Display(Name = "Validerad Ok")] Validerat = Validated,
    [Display(Name = "Validerad Ok")] VALID = Ok,
    /// <summary>
    /// Alias of NotSpecified, which is 3 by position.
    /// </summary>
    [Display(Name = "Värde saknas")] Unspecified = NotSpecified,
    /// <summary>
    /// GODKAND equals Godkänd, which is 8 by position. A new member added after it without a value
    /// would be 9 and would alias Correct.
    /// </summary>
    [Display(Name = "Godkänd")] GODKAND = Godkänd
}

public enum PlannedUndersokningStatus
{
    /// <summary>
    /// NonSaved through ExportedAsMall take 0 to 5 by position. NonSaved is the default and also
    /// has the aliases Planerad, Planned and UnderArbete.
    /// </summary>
    NonSaved,

    Saved,

    Imported,

    Exported,

    ImportedFromMall,

    ExportedAsMall,
    Exporterad = Exported,
    Planerad = NonSaved,
    Planned = NonSaved,
    /// <summary>
    /// A member appended after UnderArbete without a value would take 1 and alias Saved, because
    /// implicit numbering continues from the previous member's value, here 0.
    /// </summary>
    UnderArbete = NonSaved
}

public enum Kon
{
    [Display(Name = "Hona")] Hona = 1,
    [Display(Name = "Hane")] Hane = 2,
    [Display(Name = "Obestämd")] Obestämd = 3,
    [Display(Name = "Inget kön")] IngetKon = 4,
    /// <summary>
    /// Obestamd and Obestamnd are aliases of Obestämd (3); all three parse to 3 and share one
    /// display name.
    /// </summary>
    [Display(Name = "Obestämd")] Obestamd = Obestämd,
    [Display(Name = "Obestämd")] Obestamnd = Obestämd,
    [Display(Name = "Ospecificerat kön")] OspecificeratKon = 5,
    [Display(Name = "Ikke angiven")] IkkeAngiven = 6,
    [Display(Name = "Okänd")] Okand = 7,
    [Display(Name = "Ny individ")] NyIndivid = 8,
    [Display(Name = "Pine")] Pine = 9,
    [Display(Name = "Spruce")] Spruce = 10,
    [Display(Name = "Larch")] Larch = 11
}

public enum Undersokningstyp
{
    [Display(Name = "Fiske")] Fiske = 1,

    [Display(Name = "Sammansatta Undersökning")]
    SammansattUndersokning = 2,

    [Display(Name = "Fågelinventering")] Fagelinventering = 3,
    [Display(Name = "Sammansatta Undersökning")] SamanasattUndersokning = SammansattUndersokning,
    [Display(Name = "Fiske")] KategoriA = Fiske,
    [Display(Name = "Fågelinventering")] KategoriB = Fagelinventering,
    [Display(Name = "Fågelinventering")] Inventering = Fagelinventering,
    [Display(Name = "Utbildning")] Utbildning = 4,
    [Display(Name = "Kryssmaths")] Kryssmaths = 5,
    [Display(Name = "Matfiske")] Matfiske = 6,
    [Display(Name = "Miljöövervakning")] Miljoovervakning = 7,
    /// <summary>
    /// Provfiske and Bifangst, like KategoriA, equal Fiske (1) and show its display name, so a
    /// comparison with Bifangst also matches every Fiske value.
    /// </summary>
    [Display(Name = "Fiske")] Provfiske = Fiske,
    /// <summary>
    /// StandardUtokning is 9 while Miljoovervakning is 7, so no member has the value 8.
    /// </summary>
    [Display(Name = "Standardutökning")] StandardUtokning = 9,
    [Display(Name = "Fiske")] Bifangst = Fiske
}

public enum KommentarSubTyp
{
    /// <summary>
    /// NotUsed takes 1, so 0 is unnamed here too.
    /// </summary>
    [Display(Name = "NotUsed")] NotUsed = 1,

    [Display(Name = "Fiskeplanering")] Fiskeplanering = 2,

    [Display(Name = "Fiske intern")] FiskeIntern = 3,

    [Display(Name = "Fiske publik")] FiskePublic = 4,
    /// <summary>
    /// Planering and SparaPlanering alias Fiskeplanering (2). The four aliases below map the intern
    /// names onto 3 and the publik names onto 4.
    /// </summary>
    [Display(Name = "Fiskeplanering")] Planering = Fiskeplanering,
    [Display(Name = "Fiskeplanering")] SparaPlanering = Fiskeplanering,
    [Display(Name = "Fiske intern")] InterntKommentar = FiskeIntern,
    [Display(Name = "Fiske intern")] Internkommentar_Rapportering = FiskeIntern,
    [Display(Name = "Fiske publik")] PubliktKommentar = FiskePublic,
    [Display(Name = "Fiske publik")] Publik_kommentar = FiskePublic,
    [Display(Name = "Standard")] Standard = 5,
    [Display(Name = "Företagskod")] Foretagskod = 6,
    [Display(Name = "Övrigt")] Övrigt = 7
}

public enum TidTyp
{
    /// <summary>
    /// Member names are lower case, so ToString yields lower-case text such as dygn; values run 1
    /// to 7.
    /// </summary>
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
    /// Discrete is 0 and is therefore the value of an unset TidTypFormat; None is 2, not the
    /// default.
    /// </summary>
    [Display(Name = "Discrete")] Discrete = 0,

    [Display(Name = "DateTime")] DateTime = 1,

    [Display(Name = "None")] None = 2,
    [Display(Name = "Klockslag")] Klockslag = 3,
    [Display(Name = "Timintervall")] TimIntervall = 4,
    [Display(Name = "Kombination av båda typerna")] KombinationAvBadaTypema = 5
}

public enum EnvironmentalCategory
{
    /// <summary>
    /// None (-1) is the only member without a Display attribute. An unset field holds 0, which is
    /// not None.
    /// </summary>
    None = -1,
    [Display(Name = "Meterologi")] Meterologi = 1,
    [Display(Name = "Hydrologi")] Hydrologi = 2,
    [Display(Name = "Substrat")] Substrat = 3,
    [Display(Name = "Position")] Position = 4,
    [Display(Name = "Allmänna värden")] AllmannaVarden = 5,
    [Display(Name = "Miljöparametrar")] Miljoparametrar = 6
}

public enum MalbildStatus
{
    /// <summary>
    /// No member has a Display attribute. NoChange is -1 and 0 is unnamed, so an unset status is
    /// none of these four.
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
    /// Values are sparse: 1 to 4, then 7 upward with gaps, a block from 100 to 212, and codes 9995
    /// to 9999 at the top. Every member states its value, so declaration order does not follow the
    /// numbers.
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
    /// <summary>
    /// LangdklassSaknas sits among the two-digit codes but is 9995. Because KemiskMarkning states
    /// 76 explicitly, the members that follow are not numbered on from 9995.
    /// </summary>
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
    /// <summary>
    /// IngenVikt 9996, Id 9997 and Kommentar 9999 leave 9998 unnamed.
    /// </summary>
    [Display(Name = "Ingen vikt")] IngenVikt = 9996,
    [Display(Name = "Id")] Id = 9997,
    [Display(Name = "Kommentar")] Kommentar = 9999,
    [Display(Name = "Ansningscirkel")] Ansningscirkel = 100,
    [Display(Name = "ArStammad")] ArStammad = 101,
    [Display(Name = "AvelBastboltHane")] AvelBastboltHane = 102,
    [Display(Name = "AvelBastonghona")] AvelBastonghona = 103,
    [Display(Name = "AvelNotareHane")] AvelNotareHane = 104,
    [Display(Name = "Avhang")] Avhang = 105,
    [Display(Name = "Bakgardsvidd")] Bakgardsvidd = 106,
    [Display(Name = "Barighet")] Barighet = 107,
    [Display(Name = "Beläggning0")] Beläggning0 = 108,
    [Display(Name = "BenaMedFibula")] BenaMedFibula = 109,
    [Display(Name = "BenaUtanFibula")] BenaUtanFibula = 110,
    [Display(Name = "Benskorhet")] Benskorhet = 111,
    [Display(Name = "Blodvite")] Blodvite = 112,
    [Display(Name = "BotkroppMått")] BotkroppMått = 113,
    [Display(Name = "Brostvidd")] Brostvidd = 114,
    [Display(Name = "Bränndys")] Bränndys = 115,
    [Display(Name = "BröstkorgMed")] BröstkorgMed = 116,
    [Display(Name = "ChemicalIntake")] ChemicalIntake = 117,
    [Display(Name = "Deklaration")] Deklaration = 118,
    [Display(Name = "Dryckning")] Dryckning = 119,
    [Display(Name = "Evisceration")] Evisceration = 120,
    [Display(Name = "Felfritt")] Felfritt = 121,
    [Display(Name = "Fenparasiter")] Fenparasiter = 122,
    [Display(Name = "Flackstorlek")] Flackstorlek = 123,
    [Display(Name = "Flada")] Flada = 124,
    [Display(Name = "Flughet")] Flughet = 125,
    [Display(Name = "Flyghet")] Flyghet = 126,
    [Display(Name = "Fodelsevikt")] Fodelsevikt = 127,
    [Display(Name = "ForetradesfortradetMarkta")] ForetradesfortradetMarkta = 128,
    [Display(Name = "FortfaringAvArmbagslederHoger")] FortfaringAvArmbagslederHoger = 129,
    [Display(Name = "FortfaringAvArmbagslederVanster")] FortfaringAvArmbagslederVanster = 130,
    [Display(Name = "Fortvackning")] Fortvackning = 131,
    [Display(Name = "FortvackningVanster")] FortvackningVanster = 132,
    [Display(Name = "FysicalImpact")] FysicalImpact = 133,
    [Display(Name = "Föraredidethärförsöket")] Föraredidethärförsöket = 134,
    [Display(Name = "Gultublickarummetbroställback")] Gultublickarummetbroställback = 135,
    [Display(Name = "Gördevänsterbakftassdynså")] Gördevänsterbakftassdynså = 136,
    [Display(Name = "HalkyllequoteinklrepläderMått")] HalkyllequoteinklrepläderMått = 137,
    [Display(Name = "Halskärlståndsmellankotmellvärklekogh")] Halskärlståndsmellankotmellvärklekogh = 138,
    [Display(Name = "Halsvidd")] Halsvidd = 139,
    [Display(Name = "Harkorthäradesvansen")] Harkorthäradesvansen = 140,
    [Display(Name = "Harsevulvareportisknippan")] Harsevulvareportisknippan = 141,
    [Display(Name = "HarvaxKorsenRygg")] HarvaxKorsenRygg = 142,
    [Display(Name = "HoftVid6Manad")] HoftVid6Manad = 143,
    [Display(Name = "Hufsynlig")] Hufsynlig = 144,
    [Display(Name = "Hälgd")] Hälgd = 145,
    [Display(Name = "HärdarelängdMått")] HärdarelängdMått = 146,
    [Display(Name = "HöftbenbredMått")] HöftbenbredMått = 147,
    [Display(Name = "HögerbaktassMedpapper")] HögerbaktassMedpapper = 148,
    [Display(Name = "HögerbaktassUtanpapper")] HögerbaktassUtanpapper = 149,
    [Display(Name = "InStighet")] InStighet = 150,
    [Display(Name = "Infanticid")] Infanticid = 151,
    [Display(Name = "InfectionInflammation")] InfectionInflammation = 152,
    [Display(Name = "KadeGenetisktMarkta")] KadeGenetisktMarkta = 153,
    [Display(Name = "KanKnappaHalaKRForande")] KanKnappaHalaKRForande = 154,
    [Display(Name = "Kanskeredanmed")] Kanskeredanmed = 155,
    [Display(Name = "Kottorlek")] Kottorlek = 156,
    [Display(Name = "Kroppsvikt")] Kroppsvikt = 157,
    [Display(Name = "KullProvtagningsvikt")] KullProvtagningsvikt = 158,
    [Display(Name = "Kärlsjukdomarprover")] Kärlsjukdomarprover = 159,
    [Display(Name = "LasertImarkering")] LasertImarkering = 160,
    [Display(Name = "Livmoderärhopvuxen")] Livmoderärhopvuxen = 161,
    [Display(Name = "MageInnehåll")] MageInnehåll = 162,
    [Display(Name = "MaskhalsMått")] MaskhalsMått = 163,
    [Display(Name = "MätSlaktat")] MätSlaktat = 164,
    [Display(Name = "MätVärden")] MätVärden = 165,
    [Display(Name = "Mätbenpreparat")] Mätbenpreparat = 166,
    [Display(Name = "NackeFin")] NackeFin = 167,
    [Display(Name = "NationellMiljoovervakning")] NationellMiljoovervakning = 168,
    [Display(Name = "Nedoddhet")] Nedoddhet = 169,
    [Display(Name = "Njure")] Njure = 170,
    [Display(Name = "NormalTyngdTid")] NormalTyngdTid = 171,
    [Display(Name = "Ovarieblock")] Ovarieblock = 172,
    [Display(Name = "Ovarier")] Ovarier = 173,
    [Display(Name = "PaBinga")] PaBinga = 174,
    [Display(Name = "PannbenMått")] PannbenMått = 175,
    [Display(Name = "Parasitforekomst")] Parasitforekomst = 176,
    [Display(Name = "Parningstid")] Parningstid = 177,
    [Display(Name = "PockemärkenSymptom")] PockemärkenSymptom = 178,
    [Display(Name = "Populationsstruktur")] Populationsstruktur = 179,
    [Display(Name = "Position")] Position = 180,
    [Display(Name = "Provnummer")] Provnummer = 181,
    [Display(Name = "RobustFardigtTom")] RobustFardigtTom = 182,
    [Display(Name = "SkadorAvSlagsmål")] SkadorAvSlagsmål = 183,
    [Display(Name = "Skrovmålstagnad")] Skrovmålstagnad = 184,
    [Display(Name = "Solnedgång")] Solnedgång = 185,
    [Display(Name = "SomatiskVikt2")] SomatiskVikt2 = 186,
    [Display(Name = "SomatiskVikt3")] SomatiskVikt3 = 187,
    [Display(Name = "SomatiskaVikt")] SomatiskaVikt = 188,
    [Display(Name = "Staplat")] Staplat = 189,
    [Display(Name = "StartsPermeabilet")] StartsPermeabilet = 190,
    [Display(Name = "Svanslängd")] Svanslängd = 191,
    [Display(Name = "Svanstjocklek")] Svanstjocklek = 192,
    [Display(Name = "Svullenhet")] Svullenhet = 193,
    [Display(Name = "TaCsection")] TaCsection = 194,
    [Display(Name = "Tarsogningar")] Tarsogningar = 195,
    [Display(Name = "UppenbarTyngdförlust")] UppenbarTyngdförlust = 196,
    [Display(Name = "UppenbartBenbrott")] UppenbartBenbrott = 197,
    [Display(Name = "UtanKull")] UtanKull = 198,
    [Display(Name = "UteN")] UteN = 199,
    [Display(Name = "ValT1")] ValT1 = 200,
    [Display(Name = "ValT2")] ValT2 = 201,
    [Display(Name = "ValT3")] ValT3 = 202,
    [Display(Name = "ValT4")] ValT4 = 203,
    [Display(Name = "Vansklingar")] Vansklingar = 204,
    /// <summary>
    /// Vikt is an alias of Totalvikt (7), declared where 205 would fall in sequence, so no member
    /// has 205.
    /// </summary>
    [Display(Name = "Totalvikt")] Vikt = Totalvikt,
    [Display(Name = "VikteEfterEvisceration")] VikteEfterEvisceration = 206,
    [Display(Name = "VikteFörEvisceration")] VikteFörEvisceration = 207,
    [Display(Name = "VingBak")] VingBak = 208,
    [Display(Name = "VänsterbaktassMedpapper")] VänsterbaktassMedpapper = 209,
    [Display(Name = "VänsterbaktassMått")] VänsterbaktassMått = 210,
    [Display(Name = "VänsterbaktassUtanpapper")] VänsterbaktassUtanpapper = 211,
    [Display(Name = "YttreöronMått")] YttreöronMått = 212,
    /// <summary>
    /// None is -1 and has no Display attribute; Enum.GetValues orders by unsigned value, so it is
    /// listed after 9999.
    /// </summary>
    None = -1,
    /// <summary>
    /// Every member from here on aliases an earlier one. For example, Gonad, GonadStatus, Gonader
    /// and Könsmognad all equal Gonadstatus (73), and Langd and Längd equal Totallangd (8).
    /// </summary>
    [Display(Name = "Ålder")] Aldersstruktur = Alder,
    [Display(Name = "Antal individer")] Antalindivider = AntalIndivider,
    [Display(Name = "Foto sparat")] Foto = FotoSparat,
    [Display(Name = "Gälräffständer antal")] Galraffstanderantal = GalraffstanderAntal,
    [Display(Name = "Gonadstatus")] Gonad = Gonadstatus,
    [Display(Name = "Gonadstatus")] GonadStatus = Gonadstatus,
    [Display(Name = "Gonadstatus")] Gonader = Gonadstatus,
    [Display(Name = "Kön")] Kön = Kon,
    [Display(Name = "Gonadstatus")] Könsmognad = Gonadstatus,
    [Display(Name = "Totallängd")] Langd = Totallangd,
    [Display(Name = "Lever sparad")] Lever = LeverSparad,
    [Display(Name = "Totallängd")] Längd = Totallangd,
    [Display(Name = "Magsäck sparad")] Magsäck = MagsackSparad,
    [Display(Name = "Muskel sparad")] Muskel = MuskelSparad,
    [Display(Name = "Totalvikt")] TotalVikt = Totalvikt,
    /// <summary>
    /// Ålder equals Alder (72), as does Aldersstruktur, so three names parse to 72 and share the
    /// display name Ålder.
    /// </summary>
    [Display(Name = "Ålder")] Ålder = Alder
}

/// <summary>
///  Represents the default art with associated descriptions based on the provided attributes.
/// </summary>
[DefaultValue(None)]
public enum DefaultArter
{
    /// <summary>
    /// The DefaultValue attribute on the enum is metadata only. default(DefaultArter) and an unset
    /// field are still 0, which is ABBO, not None.
    /// </summary>
    None = -1,

    /// <summary>
    /// Display Order is one more than each member's value: ABBO 0 has Order 1 and TÅLA 15 has Order
    /// 16, so sorting by Order and sorting by value give the same sequence.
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
    /// Standard is 0 and has the alias Default, while None is 2, so an unset ColorCoding is
    /// Standard rather than None.
    /// </summary>
    [Display(Name = "Standard")] Standard = 0,

    [Display(Name = "Observation")] Observation = 1,
    [Display(Name = "Standard")] Default = Standard,
    [Display(Name = "Ingen")] None = 2,
    [Display(Name = "Gul")] Yellow = 3,
    [Display(Name = "Firebrick")] Firebrick = 4
}

/// <summary>
///  Represents the validation severity with associated descriptions based on the provided attributes.
/// </summary>
public enum ValidationSeverity
{
    /// <summary>
    /// Error is 0, the value of an unset ValidationSeverity. Warning is 3 and None is -1 without a
    /// Display attribute, so the numbers follow neither declaration order nor a single scale.
    /// </summary>
    [Display(Name = "Validerings fel")] Error = 0,

    [Display(Name = "Validerings Information")]
    Information = 1,

    [Display(Name = "Validering Ok")] Ok = 2,
    /// <summary>
    /// Info and OK are aliases of Information (1) and Ok (2) with the same display names.
    /// </summary>
    [Display(Name = "Validerings Information")] Info = Information,
    [Display(Name = "Validering Ok")] OK = Ok,
    [Display(Name = "Validerings varning")] Warning = 3,
    [Display(Name = "Validering ej Ok")] NotOk = 4,
    [Display(Name = "Validerings råd")] Advise = 5,
    None = -1
}

/// <summary>
///  Represents the overlay last action with associated descriptions based on the provided attributes.
/// </summary>
public enum OverlayLastAction
{
    /// <summary>
    /// Ok is 0 and None is 2, so an unset OverlayLastAction reads as Ok.
    /// </summary>
    [Display(Name = "Ok")] Ok = 0,

    [Display(Name = "Abort")] Abort = 1,
    [Display(Name = "None")] None = 2,
    [Display(Name = "Save")] Save = 3,
    [Display(Name = "Cancel")] Cancel = 4,
    [Display(Name = "Accept")] Accept = 5,
    [Display(Name = "Decline")] Decline = 6,
    [Display(Name = "Done")] Done = 7,
    [Display(Name = "Exit")] Exit = 8,
    [Display(Name = "Submit")] Submit = 9
}

/// <summary>
///  Represents the message
/// </summary>
public enum MessageSeverity
{
    /// <summary>
    /// Error is 0 and so is the default. Critical is 3, and Info is an alias of Information (1)
    /// with the same display name.
    /// </summary>
    [Display(Name = "Felmeddelande")] Error = 0,

    [Display(Name = "Information")] Information = 1,

    [Display(Name = "Warning")] Warning = 2,
    [Display(Name = "Information")] Info = Information,
    [Display(Name = "Kritiskt fel")] Critical = 3
}

/// <summary>
///  Represents the TextInputOverlay Name on the third line with associated descriptions based on the provided
///  attributes.
/// </summary>
public enum TextInputOverlayNames
{
    [Display(Name = "Namn")] Namn = 0,
    [Display(Name = "Undersökningsnamn")] AdwUndersokningsNamn = 1
}

/// <summary>
///  Represents the MessageTitle with associated descriptions based on the provided
///  attributes.
/// </summary>
public enum MessageTitles
{
    [Display(Name = "Information")] Information = 0,

    [Display(Name = "Varning")] Varning = 1,

    [Display(Name = "Fel")] Fel = 2,
    /// <summary>
    /// Error is an alias of Fel (2) and shares its display name; Observation is 3.
    /// </summary>
    [Display(Name = "Fel")] Error = Fel,
    [Display(Name = "Observation")] Observation = 3
}

public enum ExternalDevices
{
    /// <summary>
    /// Implicit numbering gives None 0, Scales 1 and MeasurementBoards 2, and None is the default.
    /// </summary>
    [Display(Name = "None")] None,

    [Display(Name = "Scales")] Scales,

    [Display(Name = "MeasurementBoards")] MeasurementBoards
}

public enum KvalitetKonfirmerad
{
    /// <summary>
    /// No Display attributes; Ja is 1 and Nej is 2, so 0 is neither.
    /// </summary>
    Ja = 1,
    Nej = 2
}

public enum RecomendedFangsttyp
{
    /// <summary>
    /// Members are declared out of numeric order with explicit values (7, 8, 9, 16, then 1, 4 and
    /// on). Enum.GetValues returns them sorted by value, so Otill_lattFiske (1) comes first. No
    /// member has 2, 3, 10 or 14.
    /// </summary>
    [Display(Name = "Skadad fångst ospecificerat")]
    OspecificeradSkada = 7,

    [Display(Name = "Bifångst däggdjur")] BifangstDaggdjur = 8,

    [Display(Name = "Bifångst fågel")] BifangstFagel = 9,

    [Display(Name = "Hanteringsskadad fångst")]
    Hanteringsskada = 16,
    [Display(Name = "Otillåtet fiske")] Otill_lattFiske = 1,
    [Display(Name = "Oslaktat")] Oslaktat = 4,
    [Display(Name = "Ej angivet")] Ej_angegivet = 5,
    [Display(Name = "Oskäplig metodik")] Oskaplig_metodik = 6,
    [Display(Name = "Försök")] Forsok = 11,
    [Display(Name = "Fritidsfiske")] Fritidsfiske = 12,
    [Display(Name = "Provfiske")] Provfiske = 13,
    [Display(Name = "Kommersiell trol.")] Kommersiell_trol = 15
}

public enum FangsttypTyper
{
    [Display(Name = "Provtagen fångst")] ProvtagenFangst = 1,

    [Display(Name = "Bifångst")] Bifangst = 2,

    [Display(Name = "Skadad Fångst")] SkadadFangst = 3,
    /// <summary>
    /// Provfiske aliases ProvtagenFangst (1), and Skador and Skada both alias SkadadFangst (3).
    /// </summary>
    [Display(Name = "Provtagen fångst")] Provfiske = ProvtagenFangst,
    [Display(Name = "Skadad Fångst")] Skador = SkadadFangst,
    [Display(Name = "Skadad Fångst")] Skada = SkadadFangst
}

public enum FangsttypTyp
{
    /// <summary>
    /// Single member with value 1; any other number has no name.
    /// </summary>
    [Display(Name = "Biologiskt")] Biologiskt = 1
}

public enum LdapErrorCodes
{
    /// <summary>
    /// Only one code is named. Casting any other numeric code gives an unnamed value whose ToString
    /// is the number itself.
    /// </summary>
    UnableToLogin = 49
}

public enum LogEvent
{
    /// <summary>
    /// Only member, value 1; 0 is unnamed.
    /// </summary>
    [Display(Name = "Öppnat fiske för registrering")]
    StartReg = 1
}
