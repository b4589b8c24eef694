/*
 * Setting Kommentarer, in code or through a binding, fires the property's change callback, which
 * hands the new collection to KommentarGrid as its items source; the grid shows whatever was set
 * last.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Read-only table of comments (KregKommentar): date, what it is on, who wrote it, the text.
    /// </summary>
    public partial class KommentarTableControl : UserControl
    {
        /// <summary>
        /// The callback copies each new value, null included, to KommentarGrid.ItemsSource, so
        /// setting null empties the grid.
        /// </summary>
        public static readonly DependencyProperty KommentarerDependencyProperty =
            DependencyProperty.Register(nameof(Kommentarer), typeof(IEnumerable), typeof(KommentarTableControl),
                new PropertyMetadata(null, (d, e) => ((KommentarTableControl)d).KommentarGrid.ItemsSource = (IEnumerable)e.NewValue));

        public IEnumerable Kommentarer
        {
            get => (IEnumerable)GetValue(KommentarerDependencyProperty);
            set => SetValue(KommentarerDependencyProperty, value);
        }

        public KommentarTableControl()
        {
            InitializeComponent();
        }
    }
}
