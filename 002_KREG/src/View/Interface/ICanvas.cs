/*
 * Contract for a canvas page whose close routine reports a bool result.
 */
namespace KREG.View.Interface
{
    public interface ICanvas
    {
        #region FUNCTIONS

        bool CloseRoutine();

        #endregion FUNCTIONS
    }
}
