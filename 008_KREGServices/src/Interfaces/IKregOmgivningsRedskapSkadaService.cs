/*
 * Declares lookup and removal of a KregOmgivningsRedskapSkada by int id.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningsRedskapSkadaService
    {
        KregOmgivningsRedskapSkada Get(int id);
        void Remove(int id);
    }
}
