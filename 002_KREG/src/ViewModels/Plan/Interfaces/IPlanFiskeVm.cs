/*
 * Plan view model over a KregFiske and its AdwFiske, with one parameterless Select call per
 * planning field, from year and area through redskap, syfte and mall to yrkesfiskare and
 * arsundersokning, a default-year setter and a bool check on whether a Kul id exists.
 */
using KREG.Models;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanFiskeVm
    {
        #region PROPERTIES

        AdwFiske AdwFiske { get; set; }
        KregFiske Fiske { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        bool DoesKulIdExists();

        void SelectAr();

        void SelectArea();

        void SelectFisketyp();

        void SelectLangdgruppsskala();

        void SelectNamn();

        void SelectProgram();

        void SelectRedskap();

        void SelectRedskapsdetaljniva();

        void SelectRedskapstyp();

        void SelectSyfte();

        void SelectTidtyp();

        void SelectUndersokningsplan();

        void SelectUpphovsrattsinnehavare();

        void SelectKontrollant();

        void SelectMall();

        void SelectYrkesfiskare();

        void SelectArsundersokning();

        void SetDefaultYear();

        #endregion FUNCTIONS
    }
}
