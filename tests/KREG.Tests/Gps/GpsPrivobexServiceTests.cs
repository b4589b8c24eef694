using System;
using GPSPrivobex.Enums;
using KREG.Services;
using KREG.Tests.Stubs;
using Xunit;

namespace KREG.Tests.Gps;

public class GpsPrivobexServiceTests
{
    [Theory]
    [InlineData(57.66872, 11.97427, "57 40.123", "11 58.456")]
    [InlineData(-57.66872, -11.97427, "-57 -40.123", "-11 -58.456")]
    public void GetCurrentPosition_ReturnsPositionTimeAndFixQualityTheGpsSends(decimal latitude, decimal longitude, string expectedLatitude, string expectedLongitude)
    {
        using (new GpsStandIn(latitude, longitude, new TimeSpan(12, 35, 19), 2))
        {
            var response = new GpsPrivobexService().GetCurrentPosition();

            Assert.Equal("OK", response.ResponseStatus);
            // Example: 57.66872 is written as 5740.1232,N, and the expected value is degrees, then
            // minutes to three decimals. The negative row expects the sign on both parts.
            Assert.Equal(expectedLatitude, response.Latitude);
            Assert.Equal(expectedLongitude, response.Longitude);
            Assert.Equal(new TimeSpan(12, 35, 19), response.Time.TimeOfDay);
            // Fix quality 2 in the sentence is expected to map to DGPSfix.
            Assert.Equal(GpsFixQuality.DGPSfix, response.FixQuality);
        }
    }

    [Fact]
    public void GetCurrentPosition_WithNoGps_ReturnsNoGpsFound()
    {
        Assert.Equal("No GPS found on device", new GpsPrivobexService().GetCurrentPosition().ResponseStatus);
    }
}
