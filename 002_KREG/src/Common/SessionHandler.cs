/*
 * Holds the state of one application session (connection strings, user, role, mode, IP addresses,
 * version strings and two flags) and raises PropertyChanged whenever a property's value actually
 * changes, so bound views can refresh. The constructor fills starting values from the settings
 * object and from the first IPv4 address found on an active adapter whose description contains the
 * Wifi marker. ResetSession returns the session to a disconnected state with no database and
 * detects the IP again, while LogOut clears only the user and role. Every setter goes through
 * OnPropertyChanged; during construction no handler can be attached yet, so those first
 * assignments raise nothing.
 */
using KREG.Common.Settings;
using KREG.Models;
using KREG.Common.Extensions;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using KREG.Common.Enums;

namespace KREG.Common
{
    public class SessionHandler : ISessionHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// Matched against the upper-cased adapter description, so it must stay upper case; for
        /// example "Intel Wi-Fi 6" becomes "INTEL WI-FI 6", which contains "WI".
        /// </summary>
        private const string Wifi = "WI";
        private string _kregCurrentConnectionString;
        private string _localMasterConnectionString;
        private AdwPerson _user;
        private string _role;
        private string _mode;
        private string _ipadress;
        private string _connectedIpAdress;
        private string _kregVersion;
        private string _compatibleDbVersion;
        private bool _noDb;
        private bool _debug;

        public event PropertyChangedEventHandler PropertyChanged;

        public string KregCurrentConnectionString
        {
            get
            {
                return _kregCurrentConnectionString;
            }
            set
            {
                // Ordinal comparison: assigning an identical string, or null over null, returns
                // early and raises no event.
                if (string.Equals(_kregCurrentConnectionString, value, StringComparison.Ordinal)) return;
                _kregCurrentConnectionString = value;
                OnPropertyChanged(nameof(KregCurrentConnectionString));
            }
        }

        public string LocalMasterConnectionString
        {
            get
            {
                return _localMasterConnectionString;
            }
            set
            {
                if (string.Equals(_localMasterConnectionString, value, StringComparison.Ordinal)) return;
                _localMasterConnectionString = value;
                OnPropertyChanged(nameof(LocalMasterConnectionString));
            }
        }

        public AdwPerson User
        {
            get
            {
                return _user;
            }
            set
            {
                // Static object.Equals accepts null on either side, so clearing an already empty
                // user raises no event.
                if (Equals(_user, value)) return;
                _user = value;
                OnPropertyChanged(nameof(User));
            }
        }

        public string Role
        {
            get
            {
                return _role;
            }
            set
            {
                if (string.Equals(_role, value, StringComparison.Ordinal)) return;
                _role = value;
                OnPropertyChanged(nameof(Role));
            }
        }

        public string Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                if (string.Equals(_mode, value, StringComparison.Ordinal)) return;
                _mode = value;
                OnPropertyChanged(nameof(Mode));
            }
        }

        public string IpAdress
        {
            get
            {
                return _ipadress;
            }
            set
            {
                if (string.Equals(_ipadress, value, StringComparison.Ordinal)) return;
                _ipadress = value;
                OnPropertyChanged(nameof(IpAdress));
            }
        }

        public string ConnectedIpAdress
        {
            get
            {
                return _connectedIpAdress;
            }
            set
            {
                if (string.Equals(_connectedIpAdress, value, StringComparison.Ordinal)) return;
                _connectedIpAdress = value;
                OnPropertyChanged(nameof(ConnectedIpAdress));
            }
        }

        public string KregVersion
        {
            get
            {
                return _kregVersion;
            }
            set
            {
                if (string.Equals(_kregVersion, value, StringComparison.Ordinal)) return;
                _kregVersion = value;
                OnPropertyChanged(nameof(KregVersion));
            }
        }

        public string CompatibleDbVersion
        {
            get
            {
                return _compatibleDbVersion;
            }
            set
            {
                if (string.Equals(_compatibleDbVersion, value, StringComparison.Ordinal)) return;
                _compatibleDbVersion = value;
                OnPropertyChanged(nameof(CompatibleDbVersion));
            }
        }

        public bool NoDb
        {
            get
            {
                return _noDb;
            }
            set
            {
                // Value types compare directly; only a real flip of the flag notifies listeners.
                if (_noDb == value) return;
                _noDb = value;
                OnPropertyChanged(nameof(NoDb));
            }
        }

        public bool Debug
        {
            get
            {
                return _debug;
            }
            set
            {
                if (_debug == value) return;
                _debug = value;
                OnPropertyChanged(nameof(Debug));
            }
        }

        public SessionHandler(IKregSettings kregsettings)
        {
            // The settings object is dereferenced during setup, so it must not be null.
            SetUpSession(kregsettings);
        }

        /// <summary>
        /// Method to set up the session for the specified machine.
        /// This method is to be used when no login has occured yet and no session is established.
        /// </summary>
        private void SetUpSession(IKregSettings kregsettings)
        {
            IpAdress = GetWifiIp();
            User = null;
            // The role becomes the NoAccess display name here, whereas ResetSession and LogOut set
            // it to an empty string.
            Role = SessionRole.NoAccess.GetDisplayName();
            Mode = SessionMode.Disconnected.GetDisplayName();
            ConnectedIpAdress = null;
            // The version strings and Debug are read from settings only here; ResetSession and
            // LogOut leave them as they are.
            KregVersion = kregsettings.KregVersion;
            CompatibleDbVersion = kregsettings.CompatibleDbVersion;
            // Starts with no database; only other code that sets NoDb can change this.
            NoDb = true;
            Debug = kregsettings.Debug;
        }

        /// <summary>
        /// Method to automatically detect the wifi IP-address.
        /// </summary>
        private static string GetWifiIp()
        {
            // Returns the first match in the order GetAllNetworkInterfaces yields, so with two
            // active wifi adapters the earlier one wins.
            foreach (var netInt in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (var ip in netInt.GetIPProperties().UnicastAddresses)
                {
                    // Only IPv4 (InterNetwork) addresses qualify, so an IPv6 address on the same
                    // adapter is skipped and the loop moves on.
                    if (netInt.OperationalStatus == OperationalStatus.Up
                        && ip.Address.AddressFamily == AddressFamily.InterNetwork
                        && netInt.Description.ToUpper().Contains(Wifi))
                    {
                        return ip.Address.ToString();
                    }
                }
            }
            // With no match the result is an empty string rather than null, so IpAdress is "" on a
            // machine without an active wifi adapter.
            return string.Empty;
        }

        /// <summary>
        /// Connection strings, version strings and Debug keep their values; only the connection
        /// state, identity and local IP are reset.
        /// </summary>
        public void ResetSession()
        {
            Mode = SessionMode.Disconnected.GetDisplayName();
            User = null;
            Role = string.Empty;
            // The IP is detected again because the active adapter may have changed since the
            // session started.
            IpAdress = GetWifiIp();
            ConnectedIpAdress = null;
            NoDb = true;
        }

        /// <summary>
        /// Mode, the IP addresses and NoDb stay as they are, so the connection state outlives the
        /// logout.
        /// </summary>
        public void LogOut()
        {
            User = null;
            Role = string.Empty;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips the event when no handler is attached; handlers run
            // synchronously on the thread that set the property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
