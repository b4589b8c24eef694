/*
 * Declares read-only connection, version, path and interval settings for the databases, LDAP and
 * GPS features; implementations supply the values, and this interface offers no setters.
 */
namespace KREG.Common.Settings;

public interface IKregSettings
{
    string AdwDatabase { get; }
    string AdwPassword { get; }
    string AdwServer { get; }
    string AdwUserId { get; }
    string CompatibleDbVersion { get; }
    bool Debug { get; }
    string Dns { get; }
    string KregDatabase { get; }
    string KregPassword { get; }
    string KregPort { get; }
    string KregUserId { get; }
    string KregVersion { get; }
    string LdapPort { get; }
    string KulDatabase { get; }
    string KulServer { get; }
    string KulPort { get; }
    string KulUserId { get; }
    string KulPassword { get; }
    /// <summary>
    /// Every setting except Debug is a string, so intervals and flags such as these must be parsed
    /// by the caller.
    /// </summary>
    string GpsUpdateInterval { get; }
    string GpsAutoUpdateEnabled { get; }
    string DefaultPathPlaneradeFisken { get; }
    string DefaultPathBackupImportedDatabase { get; }
    string DefaultAutosaveInterval { get; }
}
