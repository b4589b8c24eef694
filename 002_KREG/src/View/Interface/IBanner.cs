/*
 * Contract for a banner that hands out its default ICanvas page.
 */
namespace KREG.View.Interface
{
    public interface IBanner
    {
        #region FUNCTIONS

        ICanvas GetDefaultCanvasPage();

        #endregion FUNCTIONS
    }
}
