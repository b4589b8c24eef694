/*
 * A WPF page in the ICanvas role that keeps an injected banner, binds its main grid to itself and
 * fills its bar chart with fixed sample data in the constructor, so the chart shows data as soon
 * as the page is built.
 */
using KREG.Common.Enums;
using KREG.View.Interface;
using System.Windows.Controls;

namespace KREG.View.Test
{
    public partial class TestCanvas : Page, ICanvas
    {
        private readonly IBanner Banner;
        public TestCanvas(IBanner banner)
        {
            InitializeComponent();
            Banner = banner;

            // Bindings inside MainGrid resolve against this page's own members.
            MainGrid.DataContext = this;

            KonBarChart.SetLengthClassUnit("cm");
            // Fixed test data: class 5 gets two Pine, one Spruce and one Larch call, class 3 gets
            // six Larch and one Pine, and class 4 gets three Pine.
            KonBarChart.IncrementLenghtClass(5, Kon.Pine);
            KonBarChart.IncrementLenghtClass(5, Kon.Spruce);
            KonBarChart.IncrementLenghtClass(5, Kon.Pine);
            KonBarChart.IncrementLenghtClass(5, Kon.Larch);
            KonBarChart.IncrementLenghtClass(3, Kon.Larch);
            KonBarChart.IncrementLenghtClass(3, Kon.Larch);
            KonBarChart.IncrementLenghtClass(3, Kon.Larch);
            KonBarChart.IncrementLenghtClass(3, Kon.Pine);
            KonBarChart.IncrementLenghtClass(3, Kon.Larch);
            KonBarChart.IncrementLenghtClass(3, Kon.Larch);
            KonBarChart.IncrementLenghtClass(3, Kon.Larch);
            KonBarChart.IncrementLenghtClass(4, Kon.Pine);
            KonBarChart.IncrementLenghtClass(4, Kon.Pine);
            KonBarChart.IncrementLenghtClass(4, Kon.Pine);
        }

        public bool CloseRoutine()
        {
            // Returns true in every case and does no other work.
            return true;
        }
    }
}
