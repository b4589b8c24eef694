/*
 * Treats two version strings as compatible when everything before their last dot is equal.
 */
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class VersionService : IVersionService 
    {
        public bool CheckVersionCompatibility(string versionA, string versionB)
        {
            // For example, 2.3.1 and 2.3.7 both reduce to 2.3 and match. A string without a dot
            // gives index -1, and Substring throws.
            var lastVersionACharIndex = versionA.LastIndexOf('.');
            var deviceFirstPartOfVersion = versionA.Substring(0, lastVersionACharIndex);

            var lastVersionBCharIndex = versionB.LastIndexOf('.');
            var otherFirstPartOfVersion = versionB.Substring(0, lastVersionBCharIndex);

            return deviceFirstPartOfVersion == otherFirstPartOfVersion;
        }
    }
}
