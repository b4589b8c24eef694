/*
 * Plan view model for a sammansatt undersokning with one parameterless Select call per field,
 * covering kontrollant, upphovsrattsinnehavare, year, name, syfte, gonadstatus, metodik,
 * aldersstruktur, program, art and mall.
 */
namespace KREG.ViewModels.PlanSammansattUndersokning.Interfaces
{
    public interface IPlanSammansattUndersokningVm
    {
        #region FUNCTIONS

        void SelectKontrollant();

        void SelectUpphovsrattsinnehavare();

        void SelectAr();

        void SelectUndersokningsNamn();

        void SelectSyfte();

        void SelectGonadstatus();

        void SelectMetodik();

        void SelectAldersstruktur();

        void SelectProgram();

        void SelectArt();

        void SelectMall();

        #endregion FUNCTIONS
    }
}
