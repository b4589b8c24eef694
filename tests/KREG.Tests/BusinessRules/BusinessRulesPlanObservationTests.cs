/*
 * Tests the degree-minute coordinate range check, conversion between degree-minute strings and
 * decimal degrees, and the station number band for representative points.
 */
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BusinessRulesPlanObservationTests
{
    /// <summary>
    /// 90 00.001 and 45 60.001 both fail, so 90 degrees and 60 minutes are upper bounds that hold
    /// only with nothing after them.
    /// </summary>
    [Theory]
    [InlineData("58", "30", "500", true)]
    [InlineData("90", "00", "001", false)]
    [InlineData("45", "61", "000", false)]
    [InlineData("45", "60", "001", false)]
    [InlineData("91", "00", "000", false)]
    public void CheckIfValidCoordinate_KeepsDegreesWithin90AndMinutesWithin60(string deg, string min, string minDec, bool valid)
    {
        var result = BusinessRulesPlanObservation.CheckIfValidCoordinate(deg, min, minDec);

        Assert.Equal(valid, result.Succeeded);
        if (!valid)
            Assert.Equal(BusinessRulesMessages.CoordinateValueOutOfRange, result.Message);
    }

    [Fact]
    public void DegreeMinutes_ConvertToDecimalAndBack()
    {
        // 58 + 30.500/60 = 58.50833..., which rounds to 58.5083, and converting back gives "58
        // 30.500". For 5.05, 0.05 × 60 = 3 minutes, and the degrees are padded to two digits.
        var decimalDegrees = BusinessRulesPlanObservation.ConvertDegMinToDegDecimal("58", "30", "500");

        Assert.Equal(58.5083m, decimal.Round(decimalDegrees, 4));
        Assert.Equal("58 30.500", BusinessRulesPlanObservation.ConvertDegDecToDegMinStr(decimalDegrees));
        Assert.Equal("05 03.000", BusinessRulesPlanObservation.ConvertDegDecToDegMinStr(5.05m));
    }

    [Theory]
    [InlineData(950, false)]
    [InlineData(951, true)]
    [InlineData(1001, false)]
    public void CheckIfRepresentativePoint_OnlyStations951To1000(int stationNumber, bool representative)
    {
        Assert.Equal(representative, BusinessRulesPlanObservation.CheckIfRepresentativePoint(stationNumber).Succeeded);
    }
}
