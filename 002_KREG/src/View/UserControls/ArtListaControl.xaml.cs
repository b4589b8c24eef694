using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace KREG.View.UserControls
{
    /// <summary>
    /// One button per species (AdwArtbestamning) in Arts. A click raises ArtClick with the button
    /// as sender and the species as its CommandParameter.
    /// </summary>
    public partial class ArtListaControl : UserControl
    {
        public static readonly DependencyProperty ArtsDependencyProperty =
            DependencyProperty.Register(nameof(Arts), typeof(IEnumerable), typeof(ArtListaControl),
                new PropertyMetadata(null, (d, e) => ((ArtListaControl)d).ArtItems.ItemsSource = (IEnumerable)e.NewValue));

        public event RoutedEventHandler ArtClick;

        public IEnumerable Arts
        {
            get => (IEnumerable)GetValue(ArtsDependencyProperty);
            set => SetValue(ArtsDependencyProperty, value);
        }

        public ArtListaControl()
        {
            InitializeComponent();
        }

        private void BtnArt_OnClick(object sender, RoutedEventArgs e)
        {
            ArtClick?.Invoke(sender, e);
        }
    }
}
