using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Plain WPF drawing shared by the bar chart controls (no chart library is available).
    /// </summary>
    internal static class BarChartDrawing
    {
        private const double LabelHeight = 18;

        /// <summary>
        /// Draws one bar per entry from left to right, its parts stacked bottom up in brushes[i].
        /// The highest bar fills the canvas; the label is written under each bar, its total over it.
        /// </summary>
        public static void Draw(Canvas canvas, IList<KeyValuePair<string, double[]>> bars, IList<Brush> brushes)
        {
            canvas.Children.Clear();
            if (bars.Count == 0 || canvas.ActualWidth <= 0 || canvas.ActualHeight <= 2 * LabelHeight)
                return;

            var barWidth = canvas.ActualWidth / bars.Count;
            var scale = (canvas.ActualHeight - 2 * LabelHeight) / Math.Max(1, bars.Max(b => b.Value.Sum()));
            for (var i = 0; i < bars.Count; i++)
            {
                var left = i * barWidth;
                var top = canvas.ActualHeight - LabelHeight;
                for (var part = 0; part < bars[i].Value.Length; part++)
                {
                    var height = bars[i].Value[part] * scale;
                    top -= height;
                    Add(canvas, new Rectangle { Width = barWidth * 0.8, Height = height, Fill = brushes[part] }, left + barWidth * 0.1, top);
                }
                Add(canvas, Label(bars[i].Value.Sum().ToString(), barWidth), left, top - LabelHeight);
                Add(canvas, Label(bars[i].Key, barWidth), left, canvas.ActualHeight - LabelHeight);
            }
        }

        /// <summary>
        /// Counts one more in the given part of the length class's bar; a new bar starts with parts zeros.
        /// </summary>
        public static void Increment(IDictionary<int, int[]> counts, int lengthClass, int part, int parts)
        {
            if (!counts.TryGetValue(lengthClass, out var count))
                counts.Add(lengthClass, count = new int[parts]);
            count[part]++;
        }

        /// <summary>
        /// A count already at zero stays there (false); a length class with nothing left is dropped.
        /// </summary>
        public static bool Decrement(IDictionary<int, int[]> counts, int lengthClass, int part)
        {
            if (!counts.TryGetValue(lengthClass, out var count) || count[part] == 0)
                return false;
            count[part]--;
            if (count.Sum() == 0)
                counts.Remove(lengthClass);
            return true;
        }

        /// <summary>
        /// The counts per length class as bars labelled with the length class.
        /// </summary>
        public static IList<KeyValuePair<string, double[]>> Bars(IDictionary<int, int[]> counts)
        {
            return counts.Select(c => new KeyValuePair<string, double[]>(c.Key.ToString(), c.Value.Select(v => (double)v).ToArray())).ToList();
        }

        private static TextBlock Label(string text, double width)
        {
            return new TextBlock { Text = text, Width = width, TextAlignment = TextAlignment.Center };
        }

        private static void Add(Canvas canvas, UIElement element, double left, double top)
        {
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
            canvas.Children.Add(element);
        }
    }
}
