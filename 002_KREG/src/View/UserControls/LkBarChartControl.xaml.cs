using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Number of fish per length class, fish with disease stacked on top in red.
    /// </summary>
    public partial class LkBarChartControl : UserControl
    {
        private static readonly Brush[] PartBrushes = { Brushes.SteelBlue, Brushes.Firebrick };

        /// <summary>
        /// Per length class: [0] fish without disease, [1] fish with disease.
        /// </summary>
        private readonly SortedDictionary<int, int[]> Counts = new SortedDictionary<int, int[]>();

        public LkBarChartControl()
        {
            InitializeComponent();
            ChartCanvas.SizeChanged += (sender, e) => Redraw();
        }

        public void SetLengthClassUnit(string unit)
        {
            TxtUnit.Text = unit;
        }

        public void IncrementLenghtClass(int lengthClass, bool hasSjukdom)
        {
            BarChartDrawing.Increment(Counts, lengthClass, hasSjukdom ? 1 : 0, 2);
            Redraw();
        }

        /// <summary>
        /// A count already at zero stays there; a class with no fish left is dropped.
        /// </summary>
        public void DecrementLengthClass(int lengthClass, bool hadSjukdom)
        {
            if (BarChartDrawing.Decrement(Counts, lengthClass, hadSjukdom ? 1 : 0))
                Redraw();
        }

        public void Clear()
        {
            Counts.Clear();
            Redraw();
        }

        private void Redraw()
        {
            BarChartDrawing.Draw(ChartCanvas,
                BarChartDrawing.Bars(Counts),
                PartBrushes);
        }
    }
}
