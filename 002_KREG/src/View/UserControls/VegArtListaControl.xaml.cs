using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace KREG.View.UserControls
{
    /// <summary>
    /// One button per vegetation species (AdwVegetationArt) in VegArts. A click raises VegArtClick
    /// with the button as sender and the species as its CommandParameter.
    /// </summary>
    public partial class VegArtListaControl : UserControl
    {
        public static readonly DependencyProperty VegArtsDependencyProperty =
            DependencyProperty.Register(nameof(VegArts), typeof(IEnumerable), typeof(VegArtListaControl),
                new PropertyMetadata(null, (d, e) => ((VegArtListaControl)d).ArtItems.ItemsSource = (IEnumerable)e.NewValue));

        public event RoutedEventHandler VegArtClick;

        public IEnumerable VegArts
        {
            get => (IEnumerable)GetValue(VegArtsDependencyProperty);
            set => SetValue(VegArtsDependencyProperty, value);
        }

        public VegArtListaControl()
        {
            InitializeComponent();
        }

        private void BtnVegArt_OnClick(object sender, RoutedEventArgs e)
        {
            VegArtClick?.Invoke(sender, e);
        }
    }
}
