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
            if (!Counts.TryGetValue(lengthClass, out var count))
                Counts.Add(lengthClass, count = new int[2]);
            count[hasSjukdom ? 1 : 0]++;
            Redraw();
        }

        /// <summary>
        /// A count already at zero stays there; a class with no fish left is dropped.
        /// </summary>
        public void DecrementLengthClass(int lengthClass, bool hadSjukdom)
        {
            if (!Counts.TryGetValue(lengthClass, out var count) || count[hadSjukdom ? 1 : 0] == 0)
                return;
            count[hadSjukdom ? 1 : 0]--;
            if (count.Sum() == 0)
                Counts.Remove(lengthClass);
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
                Counts.Select(c => new KeyValuePair<string, double[]>(c.Key.ToString(), c.Value.Select(v => (double)v).ToArray())).ToList(),
                PartBrushes);
        }
    }
}
