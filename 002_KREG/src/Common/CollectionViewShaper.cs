using System.Collections.Generic;
using System.ComponentModel;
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
}
