using System;
using GPSPrivobex.Enums;
using KREG.Services;
using KREG.Tests.Stubs;
using Xunit;

namespace KREG.Tests.Gps;

public class GpsPrivobexServiceTests
{
    [Fact]
    public void GetCurrentPosition_ReturnsPositionTimeAndFixQualityTheGpsSends()
    {
        using (new GpsStandIn(57.66872m, 11.97427m, new TimeSpan(12, 35, 19), 2))
        {
            var response = new GpsPrivobexService().GetCurrentPosition();

            Assert.Equal("OK", response.ResponseStatus);
            // 0.66872 × 60 = 40.123 minutes and 0.97427 × 60 = 58.456 minutes, with three
            // decimals.
            Assert.Equal("57 40.123", response.Latitude);
            Assert.Equal("11 58.456", response.Longitude);
            Assert.Equal(new TimeSpan(12, 35, 19), response.Time.TimeOfDay);
            Assert.Equal(GpsFixQuality.DGPSfix, response.FixQuality);
        }
    }

    [Fact]
    public void GetCurrentPosition_WithNoGps_ReturnsNoGpsFound()
    {
        Assert.Equal("No GPS found on device", new GpsPrivobexService().GetCurrentPosition().ResponseStatus);
    }
}
