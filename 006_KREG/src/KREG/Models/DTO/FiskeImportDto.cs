namespace KREG.Models.DTO
{
    /// <summary>
    /// Result of importing a survey plan from file (IImportExportFiskePlaneringService.ImportFiskeplanering).
    /// </summary>
    public class FiskeImportDto
    {
    }
}
