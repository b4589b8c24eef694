// Stand-in that keeps MainMenuCanvas compiling while issue 13 (register) is left out of
// KREG.csproj. That issue deletes this file when it brings View/Register and its RegisterBanner
// into the build.
using System;
using KREG.Common;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.Register
{
    public class RegisterBanner : IBanner
    {
        public RegisterBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Registreringen finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}
