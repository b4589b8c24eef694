/*
 * Session state shared by the app: connection strings, version, IP, mode and role strings, the
 * signed-in AdwPerson, Debug and NoDb flags, plus LogOut and ResetSession.
 */
using KREG.Models;

namespace KREG.Common
{
    public interface ISessionHandler
    {
        string KregCurrentConnectionString { get; set; }
        string LocalMasterConnectionString { get; set; }
        string CompatibleDbVersion { get; set; }
        string ConnectedIpAdress { get; set; }
        bool Debug { get; set; }
        string IpAdress { get; set; }
        string KregVersion { get; set; }
        string Mode { get; set; }
        bool NoDb { get; set; }
        string Role { get; set; }
        AdwPerson User { get; set; }
        void LogOut();
        void ResetSession();
    }
}
