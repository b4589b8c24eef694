using KREG.Common.Enums;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.ViewModels.Common
{
    /// <summary>
    /// Checks this program's versions against those KUL gives, before work that ends up in KUL.
    /// </summary>
    public static class CheckVersion
    {
        private const string FelAppVersion = "Denna version av KREG ({0}) är inte kompatibel med KUL, som kräver version {1}.";
        private const string FelDbVersion = "KREG:s databasversion ({0}) är inte kompatibel med KUL, som kräver version {1}.";

        /// <summary>
        /// The program version is always compared; the database version only when
        /// checkDbVersion is set (the roles that load to KUL). A failed comparison is shown to the
        /// user; when KUL cannot be reached, HandleKul has already said so.
        /// </summary>
        public static bool CheckIfVersionCompatibleWithKul(bool checkDbVersion)
        {
            var versionsFromKul = App.Contanier.With(App.UnitOfWork).GetInstance<IHandleKul>().GetLatestVersionsFromKul();
            if (versionsFromKul == null) return false;

            var versionService = App.Contanier.GetInstance<IVersionService>();
            string message = null;
            if (!versionService.CheckVersionCompatibility(App.SessionHandler.KregVersion, versionsFromKul.KregAppVersion))
            {
                message = string.Format(FelAppVersion, App.SessionHandler.KregVersion, versionsFromKul.KregAppVersion);
            }
            else if (checkDbVersion && !versionService.CheckVersionCompatibility(App.SessionHandler.CompatibleDbVersion, versionsFromKul.KregDbVersion))
            {
                message = string.Format(FelDbVersion, App.SessionHandler.CompatibleDbVersion, versionsFromKul.KregDbVersion);
            }

            if (message == null) return true;
            new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
            return false;
        }
    }
}
