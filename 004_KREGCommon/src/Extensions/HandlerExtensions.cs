/*
 * Walks a WPF visual tree depth first and lazily yields every descendant of type T.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace KREG.Common.Extensions
{
    public static class HandlerExtensions
    {
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent != null)
            {
                // Each child is yielded before its own descendants. The walk also recurses below
                // children that are not T, so matches nested inside other elements are found; a
                // null parent yields nothing.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
