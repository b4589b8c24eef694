using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using KREG.Common.Enums;

namespace KREG.View.UserControls
{
    /// <summary>
    /// One bar per target (målbild): the fish counted so far in green, what is left of the target
    /// in grey on top.
    /// </summary>
    public partial class MalbildBarChartControl : UserControl
    {
        private static readonly Brush[] PartBrushes = { Brushes.SeaGreen, Brushes.LightGray };
        private IList<KeyValuePair<string, double[]>> Bars = new List<KeyValuePair<string, double[]>>();

        public MalbildBarChartControl()
        {
            InitializeComponent();
            ChartCanvas.SizeChanged += (sender, e) => BarChartDrawing.Draw(ChartCanvas, Bars, PartBrushes);
        }

        /// <summary>
        /// Total mode counts the set-aside fish (Undanlagda), the other modes the sampled ones
        /// (Provtagna). No data clears the chart.
        /// </summary>
        public static void RefreshLkBarChartFromMalbildsData(MalbildBarChartControl chart, ObservableCollection<MalbildData> malbildData, MalbildVisningsLage visningslage)
        {
            chart.Bars = (malbildData ?? new ObservableCollection<MalbildData>())
                .Select(m =>
                {
                    // Totals carry Provtagna = -1 (not counted per sample), which draws as no bar.
                    var counted = Math.Max(0, visningslage == MalbildVisningsLage.Total ? m.Undanlagda : m.Provtagna);
                    return new KeyValuePair<string, double[]>(m.LkString, new double[] { counted, Math.Max(0, m.Mal - counted) });
                })
                .ToList();
            BarChartDrawing.Draw(chart.ChartCanvas, chart.Bars, PartBrushes);
        }
    }
}
