/*
 * Overlay contract yielding a covariant typed result and its last OverlayLastAction.
 */
using KREG.Common.Enums;

namespace KREG.View.Overlays
{
    public interface IOverlayGenericResult<out T>
    {
        #region FUNCTIONS

        T GetResult();

        OverlayLastAction GetLastAction();

        #endregion FUNCTIONS
    }
}
