/*
 * Returns the AdwRoll that matches a role name string.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IAdwRollService
    {
        AdwRoll GetRollByRoleName(string name);
    }
}
