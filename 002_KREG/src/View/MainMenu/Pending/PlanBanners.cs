// Stand-in that keeps MainMenuCanvas compiling while issue 12 (planning) is left out of
// KREG.csproj. That issue deletes this file when it brings View/Plan,
// View/PlanSammansattUndersokning and View/OversiktSammansattUndersokning into the build.
using System;
using KREG.Common;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.Plan
{
    public class PlanFiskeBanner : IBanner
    {
        public PlanFiskeBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Planeringen finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}

namespace KREG.View.PlanSammansattUndersokning
{
    public class PlanSammansattUndersokningBanner : IBanner
    {
        public PlanSammansattUndersokningBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Planeringen finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}

namespace KREG.View.OversiktSammansattUndersokning
{
    public class OversiktSammansattUndersokningBanner : IBanner
    {
        public OversiktSammansattUndersokningBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
            => throw new NotSupportedException("Planeringen finns inte i denna version av KREG.");

        public ICanvas GetDefaultCanvasPage() => throw new NotSupportedException();
    }
}
