using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace KREG.View
{
    
    public static class Common
    {
        /// <summary>
        /// Returns an enumerator of visual child elements of a particular type in the visual tree.
        /// </summary>
        /// <typeparam name="T">Read http://msdn.microsoft.com/en-us/library/bb384443.aspx for generic type constraint documentation</typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typedChild)
                    yield return typedChild;
                foreach (var innerChild in FindVisualChildren<T>(child))
                    yield return innerChild;
            }
        }
    }
}
