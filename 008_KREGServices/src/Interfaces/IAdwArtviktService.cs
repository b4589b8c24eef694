/*
 * Looks up an AdwArtvikt for a given AdwArtbestamning, through two separately named methods.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IAdwArtviktService
    {
        AdwArtvikt GetKorrektionForArt(AdwArtbestamning adwArt);
        AdwArtvikt Get(AdwArtbestamning adwArtbestamning);
    }
}
