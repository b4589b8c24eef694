using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Data;

namespace KREG.Common
{
    /// <summary>
    /// Class <see cref="CollectionViewShaper"/> allow to adapt collection view without changing the underlying collection 
    /// </summary>
    public static class CollectionViewShaper
    {
        /// <summary>
        /// This method allow to shape the collection view using filtering, sorting.
        /// It can be used with method chaining.
        /// The shaped view is the default view of the source, obtained with <see cref="CollectionViewSource.GetDefaultView(object)"/>.
        /// </summary>
        /// <typeparam name="TSource">Collection item type</typeparam>
        /// <param name="source">source collection</param>
        /// <returns>Instance on an wrapper class that simulate the native shaping methods found in <see cref="ICollectionView"/></returns>
        public static CollectionViewShaper<TSource> ShapeView<TSource>(this IEnumerable<TSource> source)
        {
            // GetDefaultView returns the same view for the same source object. Shaping here
            // therefore affects every binding that uses the source's default view.
            return new CollectionViewShaper<TSource>(CollectionViewSource.GetDefaultView(source));
        }

        /// <summary>
        /// Bootstrap <see cref="CollectionViewShaper"/> from existing <see cref="ICollectionView"/> of the right type.
        /// </summary>
        /// <typeparam name="TSource">type of the collection item</typeparam>
        /// <param name="view">collection view</param>
        /// <returns>shaped collection view</returns>
        public static CollectionViewShaper<TSource> Shape<TSource>(this ICollectionView view)
        {
            // No type check is made here, so the caller must ensure the view's items are TSource.
            return new CollectionViewShaper<TSource>(view);
        }
    }

    /// <summary>
    /// Wrapper returned by <see cref="CollectionViewShaper.ShapeView{TSource}"/>. The sort keys are
    /// collected in call order and reach the view only in <see cref="Apply"/>.
    /// </summary>
    /// <typeparam name="TSource">Collection item type</typeparam>
    public class CollectionViewShaper<TSource>
    {
        private readonly ICollectionView View;
        private readonly List<SortDescription> SortDescriptions = new List<SortDescription>();

        public CollectionViewShaper(ICollectionView view)
        {
            View = view;
        }

        /// <summary>
        /// Starts the sort over, so it drops any key given before it.
        /// </summary>
        public CollectionViewShaper<TSource> OrderBy<TKey>(Expression<Func<TSource, TKey>> keySelector)
        {
            SortDescriptions.Clear();
            return AddSort(keySelector, ListSortDirection.Ascending);
        }

        public CollectionViewShaper<TSource> OrderByDescending<TKey>(Expression<Func<TSource, TKey>> keySelector)
        {
            SortDescriptions.Clear();
            return AddSort(keySelector, ListSortDirection.Descending);
        }

        public CollectionViewShaper<TSource> ThenBy<TKey>(Expression<Func<TSource, TKey>> keySelector)
        {
            return AddSort(keySelector, ListSortDirection.Ascending);
        }

        /// <summary>
        /// Replaces the view's sort descriptions with the collected ones and refreshes it once.
        /// </summary>
        public void Apply()
        {
            using (View.DeferRefresh())
            {
                View.SortDescriptions.Clear();
                foreach (var sortDescription in SortDescriptions)
                    View.SortDescriptions.Add(sortDescription);
            }
        }

        private CollectionViewShaper<TSource> AddSort<TKey>(Expression<Func<TSource, TKey>> keySelector, ListSortDirection direction)
        {
            SortDescriptions.Add(new SortDescription(GetPropertyPath(keySelector.Body), direction));
            return this;
        }

        /// <summary>
        /// The selector must be a chain of properties: l => l.SammansattUndersokning.Prioritet gives
        /// "SammansattUndersokning.Prioritet".
        /// </summary>
        private static string GetPropertyPath(Expression expression)
        {
            var member = (MemberExpression)expression;
            return member.Expression is MemberExpression parent
                ? GetPropertyPath(parent) + "." + member.Member.Name
                : member.Member.Name;
        }
    }
}
