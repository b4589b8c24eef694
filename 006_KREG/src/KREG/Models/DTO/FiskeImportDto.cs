using System;

namespace KREG.Models.DTO
{
    /// <summary>
    /// Result of importing a survey plan from file (IImportExportFiskePlaneringService.ImportFiskeplanering):
    /// the plan when Succeeded, otherwise the reason in Ex.
    /// </summary>
    public class FiskeImportDto
    {
        public KregFiske KregFiske { get; set; }
        public bool Succeeded { get; set; }
        public Exception Ex { get; set; }
    }
}
