// Stand-in that keeps MainMenuCanvas compiling while issue 16 (admin, backup, about, test) is left
// out of KREG.csproj. That issue deletes this file when it brings View/Admin and View/Test into
// the build.
using System;
using KREG.Common;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.Admin
{
    public class AdminBanner : IBanner
    {
        public AdminBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Denna del finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}

namespace KREG.View.Test
{
    public class TestBanner : IBanner
    {
        public TestBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Denna del finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}
