/*
 * Generic comment contract for any object: show and edit, or test existence, both defaulting to
 * KommentarSubTyp.SparaPlanering.
 */
using KREG.Common.Enums;

namespace KREG.ViewModels.Common.Interfaces
{
    public interface IHandleKommentarer
    {
        #region FUNCTIONS

        void DisplayAndEditKommentarer<T>(T objectToComment, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.SparaPlanering);

        bool KommentarExists<T>(T objectToCheckForComment, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.SparaPlanering);

        #endregion FUNCTIONS
    }
}
