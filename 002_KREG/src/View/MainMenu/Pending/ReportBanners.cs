// Stand-in that keeps MainMenuCanvas compiling while issue 15 (report) is left out of KREG.csproj.
// That issue deletes this file when it brings View/Report (with its ReportBanner) and
// View/ReportSammansattUndersokning into the build.
using System;
using KREG.Common;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.Report
{
    public class ReportBanner : IBanner
    {
        public ReportBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Rapporteringen finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}

namespace KREG.View.ReportSammansattUndersokning
{
    public class ReportSammansattBanner : IBanner
    {
        public ReportSammansattBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Rapporteringen finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}
