/*
 * Declares a check that compares two version strings and returns whether they are compatible.
 */
using System;

namespace KREG.Services.Interfaces
{
    public interface IVersionService
    {
        Boolean CheckVersionCompatibility(String versionA, String versionB);
    }
}
