/*
 * Enumerates the combinations of age-structure sample states that a record can carry. Each has a
 * Swedish Display name that EnumExtensions.GetDisplayName returns. Members are numbered explicitly
 * from 1 to 42 with no aliases, so every value has exactly one name.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.Common.Enums
{
    /// <summary>
    /// No member has the value 0, so an unset field is not a defined member and GetDisplayName
    /// returns an empty string for it. New members need fresh numbers after 42 so that stored
    /// values keep their meaning.
    /// </summary>
    public enum AldersstrukturKombination
    {
        /// <summary>
        /// Values 1 to 17 each record one structure on its own: fjäll at 1 and 2, gällock at 3 to
        /// 6, vingben at 7 to 10, otoliter at 11 to 13 and cleithrum at 14 to 17.
        /// </summary>
        [Display(Name = "Fjäll tagna")]
        FjällTagna = 1, 
        [Display(Name = "Fjäll ej tagna")]
        FjällEjTagna = 2, 
        [Display(Name = "Vänster gällock")]
        VänsterGällock = 3, 
        [Display(Name = "Höger gällock")]
        HögerGällock = 4, 
        [Display(Name = "Båda gällocken")]
        BådaGällocken = 5,
        [Display(Name = "Inget gällock")]
        IngetGällock = 6,
        [Display(Name = "Båda vingbenen")]
        BådaVingbenen = 7,
        [Display(Name = "Vänster vingben")]
        VänsterVingben  = 8,
        [Display(Name = "Höger vingben")]
        HögerVingben = 9,
        [Display(Name = "Inget vingben")]
        IngetVingben = 10,
        [Display(Name = "0 otoliter")]
        NollOtoliter = 11,
        [Display(Name = "1 otolit")]
        EnOtolit = 12,
        [Display(Name = "2 otoliter")]
        TvåOtoliter = 13,
        [Display(Name = "Båda cleithrum")]
        BådaCleithrum = 14,
        [Display(Name = "Vänster cleithrum")]
        VänsterCleithrum = 15,
        [Display(Name = "Höger cleithrum")]
        HögerCleithrum = 16,
        [Display(Name = "Inget cleithrum")]
        IngetCleithrum = 17,
        /// <summary>
        /// Values 18 to 32 pair a fjäll or gällock state with an otolith count. The fjäll states
        /// list 2, 1, 0 under each state, while the gällock states are grouped by count first: 24
        /// to 26 for 2, 27 to 29 for 1 and 30 to 32 for 0.
        /// </summary>
        [Display(Name = "Fjäll tagna, 2 otoliter")]
        FjällTagna2Otoliter  = 18,
        [Display(Name = "Fjäll tagna, 1 otolit")]
        FjällTagna1Otolit = 19,
        [Display(Name = "Fjäll tagna, 0 otoliter")]
        FjällTagna0Otoliter = 20,
        [Display(Name = "Fjäll ej tagna, 2 otoliter")]
        FjällEjTagna2Otoliter = 21,
        [Display(Name = "Fjäll ej tagna, 1 otolit")]
        FjällEjTagna1Otolit = 22,
        [Display(Name = "Fjäll ej tagna, 0 otoliter")]
        FjällEjTagna0Otoliter = 23,
        [Display(Name = "Vänster gällock, 2 otoliter")]
        VänsterGällock2Otoliter = 24,
        [Display(Name = "Höger gällock, 2 otoliter")]
        HögerGällock2Otoliter = 25,
        [Display(Name = "Inget gällock, 2 otoliter")]
        IngetGällock2Otoliter = 26,
        [Display(Name = "VänsterGällockOtolit")]
        VänsterGällock1Otolit = 27,
        [Display(Name = "Höger gällock, 1 otolit")]
        HögerGällock1Otolit = 28,
        [Display(Name = "Inget gällock, 1 otolit")]
        IngetGällock1Otolit = 29,
        [Display(Name = "Vänster gällock, 0 otoliter")]
        VänsterGällock0Otoliter = 30,
        [Display(Name = "Höger gällock, 0 otoliter")]
        HögerGällock0Otoliter = 31,
        [Display(Name = "Inget gällock, 0 otoliter")]
        IngetGällock0Otoliter = 32,
        /// <summary>
        /// Values 33 to 42 are states that name no sampled structure, such as a missing sample, age
        /// or assessment.
        /// </summary>
        [Display(Name = "Saknar åldersprov")]
        SaknarAldersprov = 33,
        [Display(Name = "Saknar ålder")]
        SaknarAlder = 34,
        [Display(Name = "Saknar bedömning")]
        SaknarBedomning = 35,
        [Display(Name = "Saknar prov")]
        SaknarProve = 36,
        [Display(Name = "Inget växtzonsystem")]
        IngetVaxtzonsytemP = 37,
        [Display(Name = "Någon avläses inte")]
        NagonAvlasasInt = 38,
        [Display(Name = "Inte återfunnen")]
        InteAterfunnen = 39,
        [Display(Name = "Inte avläsbar för ålder")]
        InteAvlasasForAlder = 40,
        [Display(Name = "Inte bästa 2")]
        InteBasta2 = 41,
        [Display(Name = "Ej")]
        Ej = 42,
    }
}
