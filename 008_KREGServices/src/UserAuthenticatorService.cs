/*
 * Checks a username and password against a directory server over LDAP with SSL. Login resolves the
 * host name from the settings, then tries each resolved address in turn: unreachable addresses are
 * skipped, and on a reachable one it binds first with a fixed read account and then with the
 * user's own credentials. The first address where both binds succeed ends the search with true.
 * LDAP error code 49 returns false at once, while a DNS failure or running out of addresses throws
 * after logging through LogError.
 */
using System;
using System.Net;
using System.DirectoryServices.Protocols;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using KREG.Common.Settings;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Reflection;

namespace KREG.Services
{
    public class UserAuthenticatorService : IUserAuthenticatorService
    {
        private const string ReadUser = "LDAP-Read";
        private const string ReadUserPwd = "<LDAP_READ_PASSWORD>";
        private const string LdapExceptionMessage = "Kunde inte ansluta till LDAP-servern.";
        private const string TeldevexNetExceptionMessage = "Kunde inte ansluta till ad.teldevex.se. Kontrollera att du är ansluten till SLUs nätverk.";

        private IKregSettings KregSettings;

        public bool Login(IKregSettings kregSettings, string username, string password)
        {
            // Settings are kept in a field for the call; each call overwrites it.
            KregSettings = kregSettings;

            IPHostEntry hostinfo;

            // Class and method names are captured once and passed to every log entry.
            var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
            var currentMethod = MethodBase.GetCurrentMethod().Name;

            try
            {
                hostinfo = Dns.GetHostEntry(KregSettings.Dns);
            }
            catch (Exception ex)
            {
                // Wraps the DNS failure in a user-facing message, keeping the original as inner
                // exception, logs it and rethrows.
                var customEx = new Exception(TeldevexNetExceptionMessage, ex);
                LogError(customEx, customEx.Message, currentClass, currentMethod);
                throw customEx;
            }
            
            
            var loginOk = false;

            foreach (IPAddress adIp in hostinfo.AddressList)
            {
                try
                {
                    
                    // A failed ping skips the address without trying LDAP.
                    if (new Ping().Send(adIp).Status != IPStatus.Success)
                    {
                        LogError(null, "No answer from Ldap-server: " + adIp, currentClass, currentMethod);
                        continue;
                    }

                    // The address and LdapPort are joined as they stand, with no separator added.
                    string adString = string.Format("{0}{1}", adIp, KregSettings.LdapPort);

                    var ldapConnection = new LdapConnection(adString)
                    {
                        SessionOptions = { SecureSocketLayer = true }
                    };

                    ldapConnection.SessionOptions.VerifyServerCertificate += (connection, certificate) =>
                    {
                        // The server certificate is accepted if its chain builds; revocation is
                        // not checked.
                        using (var chain = new X509Chain { ChainPolicy = { RevocationMode = X509RevocationMode.NoCheck } })
                        {
                            return chain.Build(new X509Certificate2(certificate));
                        }
                    };

                    ldapConnection.AuthType = AuthType.Negotiate;
                    var nc = new NetworkCredential(ReadUser, ReadUserPwd);

                    ldapConnection.Bind(nc);
                    nc = new NetworkCredential(username, password);

                    // This second Bind, with the user's credentials, is what tests the password;
                    // if either bind throws, control goes to the catch blocks.
                    ldapConnection.Bind(nc);
                    loginOk = true;
                }
                catch (LdapException ex)
                {
                    LogError(ex, ex.Message + ", Ldap-server: " + adIp, currentClass, currentMethod);

                    // Code 49 stops the loop and returns false without trying other addresses; any
                    // other LDAP error moves on to the next address.
                    if (ex.ErrorCode == 49)
                    {
                        loginOk = false;
                        return loginOk;
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    LogError(ex, ex.Message + ", Ldap-server: " + adIp, currentClass, currentMethod);
                    continue;
                }

                // Reached only after both binds succeed, so the remaining addresses are not tried.
                break;
            }
            // No address succeeded and none returned code 49, so the failure is reported as an
            // exception rather than false.
            if (!loginOk)
            {
                var customEx = new Exception(LdapExceptionMessage);
                LogError(customEx, customEx.Message, currentClass, currentMethod);

                throw customEx;

            }
            return loginOk;
        }

        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            // Creates a LoggerService on each call and sends the message as a single LogPost; ex
            // may be null, as in the ping case.
            var logger = new LoggerService();
            var logPost = new Logger.LogPost
            {
                Message = message
            };
            logger.LogError(new List<Logger.LogPost> { logPost }, currentClass, currentMethod, ex);
        }
    }
}
