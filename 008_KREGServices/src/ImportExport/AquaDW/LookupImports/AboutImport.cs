using KREG.Models;
using KREG.Services.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Import of special about text.
    /// </summary>
    public class AboutImport
    {
        private readonly IKulService KulService;
        private readonly IKregAboutService KregAboutService;

		/// <summary>
		/// Constructor
		/// </summary>
		public AboutImport(IKulService kulService, IKregAboutService kregAboutService)
		{
            KulService = kulService;
            KregAboutService = kregAboutService;
        }

        /// <summary>
        /// To get About text from Kul, and update existing (Kreg) about text.
        /// </summary>
        public void ImportAbout()
        {
            // The about text is read before the existing record is fetched, so a failure in
            // GetAboutText leaves the existing record untouched.
            string newAboutText = KulService.GetAboutText();

            KregAbout existingAbout = KregAboutService.GetAbout();
            // When there is no stored about record, a new one is added; the caller commits it.
            if (existingAbout == null)
            {
                var newAbout = new KregAbout();
                newAbout.AboutText = newAboutText;
                KregAboutService.Add(newAbout);
            }
            if (existingAbout != null)
			{ 
                // Only the object returned by GetAbout is changed; the caller's commit saves it.
                existingAbout.AboutText = newAboutText;
            }
        }
    }
}
