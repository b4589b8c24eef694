/*
 * Exposes one call that reads the current GPS position.
 */
using System.IO.Ports;
using Microsoft.Win32.SafeHandles;
using GPSPrivobex.Enums;

namespace GPSPrivobex
{
    public interface IGpsConnection
    {
        GpsResponse GetCurrentPosition();
    }
}
