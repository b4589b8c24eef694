/*
 * Supplies the application's paths, database and server connection values, and GPS, autosave and
 * debug settings. Each property first reads the appSettings key named in its ConfigurationProperty
 * attribute. When that key is absent, it falls back to this configuration element's value or its
 * declared DefaultValue. All properties except Debug return raw strings, so callers do their own
 * parsing, and Debug is also gated on how this assembly was built.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace KREG.Common.Settings
{
    /// <summary>
    /// Implements IKregSettings as a ConfigurationElement, so the properties can be filled from a
    /// configuration section while appSettings entries still take precedence over them.
    /// </summary>
    public class KregSettings : ConfigurationElement, IKregSettings
    {

        /// <summary>
        /// The ?? fallback covers only a missing key: an appSettings entry that is present but
        /// empty returns an empty string instead of this default path.
        /// </summary>
        [ConfigurationProperty("DefaultPathImages", DefaultValue = @"C:\KREG\Images")]
        public string DefaultPathImages
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["DefaultPathImages"] ?? (String)this["DefaultPathImages"]; }
        }

        [ConfigurationProperty("DefaultPathBackupImportedDatabase", DefaultValue = @"C:\KREG\Backup Imported Database")]
        public string DefaultPathBackupImportedDatabase
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["DefaultPathBackupImportedDatabase"] ?? (String)this["DefaultPathBackupImportedDatabase"]; }
        }

        [ConfigurationProperty("KregVersion", DefaultValue = "")]
        public string KregVersion
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KregVersion"] ?? (String)this["KregVersion"]; }
        }

        [ConfigurationProperty("CompatibleDbVersion", DefaultValue = "")]
        public string CompatibleDbVersion
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["CompatibleDbVersion"] ?? (String)this["CompatibleDbVersion"]; }
        }

        /// <summary>
        /// Both lookups use the string DNS; the property name Dns plays no part in either.
        /// </summary>
        [ConfigurationProperty("DNS", DefaultValue = "")]
        public string Dns
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["DNS"] ?? (String)this["DNS"]; }
        }

        [ConfigurationProperty("LdapPort", DefaultValue = "")]
        public string LdapPort
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["LdapPort"] ?? (String)this["LdapPort"]; }
        }

        /// <summary>
        /// Unlike AdwServer and AdwDatabase, the Adw credential properties declare no DefaultValue,
        /// so their fallback is whatever the configuration system assigns to an unset string
        /// property.
        /// </summary>
        [ConfigurationProperty("AdwPassword")]
        public string AdwPassword
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["AdwPassword"] ?? (String)this["AdwPassword"]; }
        }

        [ConfigurationProperty("AdwUserId")]
        public string AdwUserId
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["AdwUserId"] ?? (String)this["AdwUserId"]; }
        }

        [ConfigurationProperty("AdwServer", DefaultValue = "")]
        public string AdwServer
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["AdwServer"] ?? (String)this["AdwServer"]; }
        }

        [ConfigurationProperty("AdwDatabase", DefaultValue = "")]
        public string AdwDatabase
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["AdwDatabase"] ?? (String)this["AdwDatabase"]; }
        }

        [ConfigurationProperty("KregDatabase", DefaultValue = "")]
        public string KregDatabase
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KregDatabase"] ?? (String)this["KregDatabase"]; }
        }

        [ConfigurationProperty("KregPort", DefaultValue = "")]
        public string KregPort
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KregPort"] ?? (String)this["KregPort"]; }
        }

        [ConfigurationProperty("KregPassword")]
        public string KregPassword
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KregPassword"] ?? (String)this["KregPassword"]; }
        }

        [ConfigurationProperty("KregUserId")]
        public string KregUserId
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KregUserId"] ?? (String)this["KregUserId"]; }
        }

        [ConfigurationProperty("KulServer", DefaultValue = "")]
        public string KulServer
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KulServer"] ?? (String)this["KulServer"]; }
        }

        [ConfigurationProperty("KulDatabase", DefaultValue = "")]
        public string KulDatabase
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KulDatabase"] ?? (String)this["KulDatabase"]; }
        }

        [ConfigurationProperty("KulPort", DefaultValue = "")]
        public string KulPort
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KulPort"] ?? (String)this["KulPort"]; }
        }

        [ConfigurationProperty("KulPassword")]
        public string KulPassword
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KulPassword"] ?? (String)this["KulPassword"]; }
        }

        [ConfigurationProperty("KulUserId")]
        public string KulUserId
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["KulUserId"] ?? (String)this["KulUserId"]; }
        }

        /// <summary>
        /// GpsUpdateInterval and GpsAutoUpdateEnabled default to an empty string, so a caller that
        /// parses them must handle empty text when neither source sets them.
        /// </summary>
        [ConfigurationProperty("GpsUpdateInterval", DefaultValue = "")]
        public string GpsUpdateInterval
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["GpsUpdateInterval"] ?? (String)this["GpsUpdateInterval"];
            }
        }

        [ConfigurationProperty("DefaultPathPlaneradeFisken", DefaultValue = "")]
        public string DefaultPathPlaneradeFisken
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["DefaultPathPlaneradeFisken"] ?? (String)this["DefaultPathPlaneradeFisken"];
            }
        }

        [ConfigurationProperty("GpsAutoUpdateEnabled", DefaultValue = "")]
        public string GpsAutoUpdateEnabled
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["GpsAutoUpdateEnabled"] ?? (String)this["GpsAutoUpdateEnabled"];
            }
        }

        [ConfigurationProperty("DefaultPathPlaneradSammansattUndersokning", DefaultValue = "")]
        public string DefaultPathPlaneradSammansattUndersokning
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["DefaultPathPlaneradSammansattUndersokning"] ?? (String)this["DefaultPathPlaneradSammansattUndersokning"];
            }
        }

        /// <summary>
        /// This is the only interval with a non-empty default: with no appSettings key or attribute
        /// it returns "15", still as a string.
        /// </summary>
        [ConfigurationProperty("DefaultAutosaveInterval", DefaultValue = "15")]
        public string DefaultAutosaveInterval
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["DefaultAutosaveInterval"] ?? (String)this["DefaultAutosaveInterval"];
            }
        }

        [ConfigurationProperty("Debug", DefaultValue = false)]
        public bool Debug
        {
            get
            {
                // A build without JIT tracking returns false regardless of any setting.
                // GetExecutingAssembly is the assembly that holds KregSettings, not the program
                // that loads it.
                if (!IsAssemblyDebugBuild(Assembly.GetExecutingAssembly())) return false;
                // When the appSettings key exists, only the exact text "false" turns Debug off:
                // "true", "False" or an empty value all reach the final return true.
                if (System.Configuration.ConfigurationManager.AppSettings["Debug"] != null)
                {
                    if (System.Configuration.ConfigurationManager.AppSettings["Debug"] == "false") return false;
                }
                else
                {
                    // With no appSettings key, the element's own value decides, and it is false
                    // unless a Debug attribute sets it.
                    return (bool)this["Debug"];
                }
                return true;
            }
        }

        /// <summary>
        /// Builds a one-line text made of "KREG version: " followed by KregVersion.
        /// </summary>
        public string GetApplicationInfo()
        {
            var sb = new StringBuilder();
            sb.Append("KREG version: ");
            // Reads from a new instance, whose element values are the declared defaults, so the
            // version comes from appSettings or is empty; attributes set on this element are not
            // used here.
            sb.Append(new KregSettings().KregVersion);

            return sb.ToString();
        }

        /// <summary>
        /// Returns true when any DebuggableAttribute on the assembly has JIT tracking enabled, and
        /// false when there is no such attribute.
        /// </summary>
        private static bool IsAssemblyDebugBuild(ICustomAttributeProvider assembly)
        {
            return assembly.GetCustomAttributes(false).OfType<DebuggableAttribute>().Any(da => da.IsJITTrackingEnabled);
        }
    }
}
