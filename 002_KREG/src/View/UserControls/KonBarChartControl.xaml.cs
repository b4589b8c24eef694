using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using KREG.Common.Enums;
using KREG.Common.Extensions;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Number of individuals per length class, stacked by sex, one colour per Kon value.
    /// </summary>
    public partial class KonBarChartControl : UserControl
    {
        private static readonly Kon[] KonValues = Enum.GetValues(typeof(Kon)).Cast<Kon>().Distinct().ToArray();
        private static readonly Brush[] Palette =
            { Brushes.Firebrick, Brushes.SteelBlue, Brushes.Gray, Brushes.Goldenrod, Brushes.SeaGreen, Brushes.Orchid, Brushes.Sienna, Brushes.SlateBlue };
        private static readonly Brush[] KonBrushes = KonValues.Select((kon, i) => Palette[i % Palette.Length]).ToArray();

        /// <summary>
        /// Per length class, one count per Kon value in KonValues order.
        /// </summary>
        private readonly SortedDictionary<int, int[]> Counts = new SortedDictionary<int, int[]>();

        public KonBarChartControl()
        {
            InitializeComponent();
            ChartCanvas.SizeChanged += (sender, e) => Redraw();
        }

        public void SetLengthClassUnit(string unit)
        {
            TxtUnit.Text = unit;
        }

        public void IncrementLenghtClass(int lengthClass, Kon kon)
        {
            BarChartDrawing.Increment(Counts, lengthClass, Array.IndexOf(KonValues, kon), KonValues.Length);
            Redraw();
        }

        /// <summary>
        /// A count already at zero stays there; a class with no individuals left is dropped.
        /// </summary>
        public void DecrementLengthClass(int lengthClass, Kon kon)
        {
            if (BarChartDrawing.Decrement(Counts, lengthClass, Array.IndexOf(KonValues, kon)))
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
                KonBrushes);

            // The legend names the sexes that have a bar.
            Legend.Children.Clear();
            for (var i = 0; i < KonValues.Length; i++)
            {
                if (Counts.Values.Any(c => c[i] > 0))
                    Legend.Children.Add(new TextBlock { Text = KonValues[i].GetDisplayName(), Foreground = KonBrushes[i], Margin = new Thickness(0, 0, 10, 0) });
            }
        }
    }
}
