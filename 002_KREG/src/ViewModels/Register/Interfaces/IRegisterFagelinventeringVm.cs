/*
 * Contract to raise or lower a bifangst count addressed by int id.
 */
namespace KREG.ViewModels.Register.Interfaces
{
    public interface IRegisterFagelinventeringVm
    {
        #region FUNCTIONS

        void IncreaseBifangst(int biFangstId);

        void DecreaseBifangst(int biFangstId);

        #endregion FUNCTIONS
    }
}
