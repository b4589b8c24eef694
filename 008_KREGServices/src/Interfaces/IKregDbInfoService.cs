/*
 * Declares access to the current KregDbinfo record and its version string.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregDbInfoService
    {
        KregDbinfo GetCurrentDbInfo();
        string GetDbVersion();
    }
}
