/*
 * Tests the rules for registering a KregResa, the weight check of a biological sample, total
 * weight from the art's correction factor, range warnings, and when a Malbild count goes up or
 * down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BusinessRulesRegisterFiskeTests
{
    /// <summary>
    /// Builds a KregResa with a fixed person, catch area 7 and gear 3, so two calls differ only in
    /// id and date.
    /// </summary>
    private static KregResa Resa(int id, DateTime datum) => new KregResa
    {
        Id = id,
        Datum = datum,
        FaltAnsvarig = new AdwPerson { PersFnamn = "Anna", PersEnamn = "Ek" },
        AdwFangstomrade = new AdwFangstomrade { FangomrId = 7, FangomrNamn = "Norra fjärden" },
        AdwRedskap = new AdwRedskap { RedId = 3, Redskap = "Nät" }
    };

    [Fact]
    public void ValidateResa_NewResaOnSameDayAreaAndRedskapIsDuplicate()
    {
        var fiske = new KregFiske { Ar = 2024 };
        var saved = new[] { Resa(5, new DateTime(2024, 6, 3, 8, 0, 0)) };

        // The same date at another hour is a duplicate of saved id 5, so the comparison uses the
        // day, not the time. The new record has id 0.
        var sameDay = BusinessRulesRegisterFiske.ValidateResa(Resa(0, new DateTime(2024, 6, 3, 15, 30, 0)), saved, fiske).ToList();
        var nextDay = BusinessRulesRegisterFiske.ValidateResa(Resa(0, new DateTime(2024, 6, 4)), saved, fiske).ToList();

        Assert.Equal(BusinessRulesMessages.DuplicateResa, Assert.Single(sameDay, r => !r.Succeeded).Message);
        // A day that clashes with nothing gives five results, all passing.
        Assert.Equal(5, nextDay.Count);
        Assert.All(nextDay, r => Assert.True(r.Succeeded));
    }

    [Fact]
    public void ValidateResa_DateOutsidePlannedYearFailsAndSkipsDuplicateCheck()
    {
        var resa = Resa(0, new DateTime(2023, 6, 3));

        // The record is in its own saved list, yet only the date failure appears. Just 4 results
        // come back, one fewer than the 5 above, so the duplicate check is left out once the year
        // does not match the plan.
        var results = BusinessRulesRegisterFiske.ValidateResa(resa, new[] { resa }, new KregFiske { Ar = 2024 }).ToList();

        Assert.Equal(4, results.Count);
        Assert.Equal(BusinessRulesMessages.DatumDontMachPlan, Assert.Single(results, r => !r.Succeeded).Message);
    }

    [Fact]
    public void ValidateBiologisktProv_ComparesWeightWithWeightFromLengthClassesAndArtFactors()
    {
        // 2 fish of 30 cm with a = 10, b = 3 weigh 2 * 10e-6 * 30^3 = 0.54 kg.
        var prov = new KregBiologisktProv
        {
            AdwArtbestamning = new AdwArtbestamning { ArtbestFaktora = 10, ArtbestFaktorb = 3 },
            KregBiologiskLangdklass = new List<KregBiologiskLangdklass> { new KregBiologiskLangdklass { Langdklass = 300, Antal = 2 } },
            Provvikt = 0.5m
        };
        // With Cm given, class 300 is read as 30 cm, and 0.5 kg is accepted against the 0.54 kg
        // estimate.
        Assert.True(BusinessRulesRegisterFiske.ValidateBiologisktProv(prov, LangdstandardUnit.Cm, false, false).Succeeded);

        prov.Provvikt = 500m;
        // The same estimate accepts 500 once the last argument is true, about a thousand times the
        // 0.5 accepted with it false.
        Assert.True(BusinessRulesRegisterFiske.ValidateBiologisktProv(prov, LangdstandardUnit.Cm, false, true).Succeeded);

        prov.Provvikt = 1m;
        // 1 kg against 0.54 kg fails at Error severity. The message carries the weight, the
        // estimate, the length in cm and the unit text.
        var anomaly = BusinessRulesRegisterFiske.ValidateBiologisktProv(prov, LangdstandardUnit.Cm, false, false);
        Assert.False(anomaly.Succeeded);
        Assert.Equal(ValidationSeverity.Error, anomaly.ValidationSeverity);
        Assert.Equal(BusinessRulesMessages.WeightAnomaly(1m, 0.54m, 30, "kg"), anomaly.Message);

        // Classes already in cm are taken as they are unless the unit given is Cm.
        prov.KregBiologiskLangdklass.Single().Langdklass = 30;
        prov.Provvikt = 0.5m;
        // With Mm given, class 30 is taken unchanged as 30 cm, so the same 0.54 kg estimate
        // results and 0.5 passes.
        Assert.True(BusinessRulesRegisterFiske.ValidateBiologisktProv(prov, LangdstandardUnit.Mm, false, false).Succeeded);
    }

    [Fact]
    public void CalculateTotalvikt_ScalesSomaticWeightByTheArtsCorrectionFactor()
    {
        // 1000 with factor 0.9 must give 1100. That matches 1000 × (1 + (1 − 0.9)), not 1000 / 0.9
        // ≈ 1111.1 or 1000 × 0.9 = 900.
        Assert.Equal(1100m, BusinessRulesRegisterFiske.CalculateTotalvikt(new AdwArtvikt { Korrektionsfaktor = 0.9m }, 1000m));
    }

    [Theory]
    [InlineData(0, 1, 10, "low")]
    [InlineData(11, 1, 10, "high")]
    [InlineData(100, null, null, null)]
    public void ValidateRange_WarnsOutsideTheGivenBounds(int value, int? min, int? max, string fault)
    {
        // 0 is below min 1 and 11 is above max 10. With both bounds null, 100 passes.
        var result = BusinessRulesRegisterFiske.ValidateRange(value, min, max);

        Assert.Equal(fault == null, result.Succeeded);
        // The warning texts carry a {value} placeholder, filled with the bound that was crossed: 1
        // or 10.
        if (fault == "low")
            Assert.Equal(BusinessRulesMessages.ValueToLow.Replace("{value}", "1"), result.Message);
        if (fault == "high")
            Assert.Equal(BusinessRulesMessages.ValueToHigh.Replace("{value}", "10"), result.Message);
    }

    /// <summary>
    /// Builds an individ whose method lists the length sample type and which has a length value of
    /// 250. Only the age-structure combination varies between cases.
    /// </summary>
    private static KregIndivid MeasuredIndivid(AldersstrukturKombination? kombination) => new KregIndivid
    {
        AldersstrukturKombination = kombination,
        KregIndividProv = new KregIndividProv
        {
            AdwMetodind = new AdwMetodind { AdwIndProvtyper = new List<AdwIndProvtyp> { new AdwIndProvtyp { Id = (int)IndividProvTyp.Langd } } }
        },
        KregIndividParametrar = new List<KregIndividParametrar> { new KregIndividParametrar { ParameterTypId = (int)IndividProvTyp.Langd, ParameterTypVarde = 250 } }
    };

    /// <summary>
    /// A target on the age-structure sample type, open or fulfilled as asked.
    /// </summary>
    private static KregMalbild AldersMalbild(bool uppfylld) =>
        new KregMalbild { Uppfylld = uppfylld, AdwIndProvMalbild = new AdwIndProvMalbild { AdwIndProvtypId = (int)IndividProvTyp.Aldersstruktur } };

    [Theory]
    [InlineData(AldersstrukturKombination.FjällTagna, true)]
    [InlineData(AldersstrukturKombination.SaknarAlder, false)]
    [InlineData(null, false)]
    public void CheckIfToIncrementMalbild_CountsOnlyAnAgeStructureCombinationWithAge(AldersstrukturKombination? kombination, bool counts)
    {
        // FjällTagna counts toward the target; SaknarAlder and null do not.
        Assert.Equal(counts, BusinessRulesRegisterFiske.CheckIfToIncrementMalbild(MeasuredIndivid(kombination), AldersMalbild(false)));
    }

    [Fact]
    public void Malbild_FulfilledStopsCountingUpButNotDown()
    {
        var individ = MeasuredIndivid(AldersstrukturKombination.FjällTagna);

        // A fulfilled target refuses an increment but still allows a decrement, so its count can
        // fall after the target is met.
        Assert.False(BusinessRulesRegisterFiske.CheckIfToIncrementMalbild(individ, AldersMalbild(true)));
        Assert.True(BusinessRulesRegisterFiske.CheckIfToDecrementMalbild(individ, AldersMalbild(true)));
    }
}
