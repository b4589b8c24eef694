/*
 * Contract that reads the KregAbout record or adds one.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregAboutService
    {
        KregAbout GetAbout();
        void Add(KregAbout kregAbout);
    }
}
