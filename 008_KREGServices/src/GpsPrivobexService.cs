using GPSPrivobex;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class GpsPrivobexService : IGpsPrivobexService
    {
        // One connection for the life of the service, so the port found by the first scan is
        // used again by later calls.
        private readonly IGpsConnection gpsConnection = new GpsConnection();

        public GpsResponse GetCurrentPosition()
        {
            return gpsConnection.GetCurrentPosition();
        }
    }
}
