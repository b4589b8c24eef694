/*
 * Single-call contract that returns the current position as a GpsResponse from the GPSPrivobex
 * namespace.
 */
using GPSPrivobex;

namespace KREG.Services.Interfaces
{
    public interface IGpsPrivobexService
    {
        GpsResponse GetCurrentPosition();
    }
}
