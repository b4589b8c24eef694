/*
 * Splash page whose bindings under the main grid resolve against the application-wide session
 * handler.
 */
#region USING_DIRECTIVES

using System.Windows;
using System.Windows.Controls;


#endregion

namespace KREG.View
{
    public partial class SplashScreen : Page
    {

        #region CONSTRUCTOR

        public SplashScreen()
        {
            InitializeComponent();
            // MainGrid exists only after InitializeComponent loads the markup, so this must follow
            // it.
            MainGrid.DataContext = App.SessionHandler;
        }

        #endregion
    }
}
