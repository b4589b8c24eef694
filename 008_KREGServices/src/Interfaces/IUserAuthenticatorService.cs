/*
 * Declares a login that takes settings, username and password and returns a Boolean.
 */
using KREG.Common.Settings;
using System;

namespace KREG.Services.Interfaces
{
    public interface IUserAuthenticatorService
    {
        Boolean Login(IKregSettings kregSettings, String username, String password);
    }
}
