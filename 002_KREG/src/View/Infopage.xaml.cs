/*
 * Page whose MainGrid takes App.SessionHandler as its DataContext once the XAML is built.
 */
using KREG.Common;
using KREG.ViewModels;
using System.Windows.Controls;

namespace KREG.View
{
    public partial class InfoPage : Page
    {
        public InfoPage()
        {
            InitializeComponent();
            this.MainGrid.DataContext = App.SessionHandler;
        }
    }
}
