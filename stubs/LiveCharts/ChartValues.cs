// Stand-in for the data types of the LiveCharts library (not served by NuGet here), with only what
// KREG's WeightLengthChartControl uses: ChartValues<T> as an observable list of points, and
// ObservablePoint(x, y) with X and Y. The charts themselves are drawn by KREG's own controls.
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public class ChartValues<T> : ObservableCollection<T>
    {
    }
}

namespace LiveCharts.Defaults
{
    public class ObservablePoint
    {
        public ObservablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
