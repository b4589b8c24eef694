/*
 * Provides LINQ helpers that filter one sequence by keys found in another, drop elements with
 * repeated keys, and copy a sequence into an ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace KREG.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs lazily, and for each element of a it projects all of b again. The key test uses
        /// comparer, or default equality when comparer is null, so b is enumerated once per element
        /// of a.
        /// </summary>
        public static IEnumerable<TA> Subset<TA, TB, TK>(this IEnumerable<TA> a, IEnumerable<TB> b, Func<TA, TK> selectKeyA, Func<TB, TK> selectKeyB, IEqualityComparer<TK> comparer = null)
        {
            // This query checks if each item in A also exists in B.
            return a.Where(aItem => b.Select(selectKeyB).Contains(selectKeyA(aItem), comparer));
        }

        /// <summary>
        /// Keeps the first element for each key, using default key equality; for keys 1, 2, 1 it
        /// yields the first and second elements.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> lista, Func<TSource, TKey> selector)
        {
            return DistinctBy(lista, selector, null);
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> coll)
        {
            // Copies eagerly, so later changes to the source do not appear in the collection.
            var obs = new ObservableCollection<T>();
            foreach (var item in coll)
                obs.Add(item);

            return obs;
        }

        /// <summary>
        /// The argument checks sit here, outside the iterator, so null arguments throw at the call
        /// rather than on the first enumeration.
        /// </summary>
        private static IEnumerable<TSource> DistinctBy<TSource, TKey>
            (this IEnumerable<TSource> lista,
            Func<TSource, TKey> selector,
            IEqualityComparer<TKey> comparator)
        {
            if (lista == null) throw new ArgumentNullException("lista");
            if (selector == null) throw new ArgumentNullException("selector");

            return DistinctByImpl(lista, selector, comparator);
        }

        private static IEnumerable<TSource> DistinctByImpl<TSource, TKey>
            (IEnumerable<TSource> lista,
            Func<TSource, TKey> selector,
            IEqualityComparer<TKey> comparator)
        {
            // HashSet.Add returns false for a key already seen, and that is how duplicates are
            // skipped.
            HashSet<TKey> knownKeys = new HashSet<TKey>(comparator);
            foreach (TSource element in lista)
            {
                if (knownKeys.Add(selector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
