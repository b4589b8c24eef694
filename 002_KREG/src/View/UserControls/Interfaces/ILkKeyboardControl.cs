/*
 * Keyboard control built from an AdwLangdstandard, a two-int selection callback, minValue (default
 * 1) and an optional exit callback, with per-key styling.
 */
using KREG.Models;
using System;

namespace KREG.View.UserControls.Interfaces
{
    public interface ILkKeyboardControl
    {
        #region FUNCTIONS

        void InitLkKeyControl(AdwLangdstandard langdstandard, Action<int, int> lkSelectedFunc, int minValue = 1, Action exitFunc = null);

        void SetButtonStyle(int buttonKey, string style);

        void ResetAllButtonStyle();

        #endregion FUNCTIONS
    }
}
