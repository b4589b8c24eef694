/*
 * Declares lookup and removal of a KregOmgivningsStorning by int id.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningsStorningService
    {
        KregOmgivningsStorning Get(int id);
        void Remove(int id);
    }
}
