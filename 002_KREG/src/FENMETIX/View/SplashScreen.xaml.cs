#region USING_DIRECTIVES

using System.Windows;
using System.Windows.Controls;
using DLayer.DBObjects.Lookup;
using FENMETIX.Common;
using FENMETIX.View.Async_calls;
using FenmetixInfo = FENMETIX.Common.FenmetixInfo;


#endregion

namespace FENMETIX.View
{
    public partial class SplashScreen : Page
    {

        #region CONSTRUCTOR

        public SplashScreen()
        {
            InitializeComponent();
            // MainGrid exists only after InitializeComponent; bindings inside the grid resolve
            // against the shared session handler.
            MainGrid.DataContext = App.SessionHandler;
        }

        #endregion
    }
}
