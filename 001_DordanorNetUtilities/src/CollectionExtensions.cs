/*
 * Extension helpers for sequences and lists. The Zip overloads copy each input into an indexable
 * list and combine elements at the same position, stopping at the shortest input. When any input
 * is null they return an empty list instead of throwing. SetFrom replaces a list's contents with a
 * sequence, optionally passing each element through a converter. EqualsWithInvariantOrder compares
 * two sequences while ignoring element order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.Net.Utilities
{
    public static class CollectionExtensions
    {
        public static IEnumerable<TResult> Zip<T1, T2, T3, TResult>(
            this IEnumerable<T1> x1,
            IEnumerable<T2> x2,
            IEnumerable<T3> x3,
            Func<T1, T2, T3, TResult> func)
        {
            var result = new List<TResult>();
            if (x1 == null || x2 == null || x3 == null)
            {
                return result;
            }
            // An input that already implements IList is indexed directly; any other sequence is
            // enumerated once into a List, so the indexed loop does not re-run it.
            var l1 = x1 as IList<T1> ?? x1.ToList();
            var l2 = x2 as IList<T2> ?? x2.ToList();
            var l3 = x3 as IList<T3> ?? x3.ToList();

            // The result is as long as the shortest input; counts of 3, 5 and 4 give three
            // results, and the extra elements are dropped.
            var length = Math.Min(Math.Min(l1.Count, l2.Count), l3.Count);
            for (var i = 0; i < length; i++)
            {
                result.Add(func(l1[i], l2[i], l3[i]));
            }
            return result;
        }

        public static IEnumerable<TResult> Zip<T1, T2, T3, T4, TResult>(
            this IEnumerable<T1> x1,
            IEnumerable<T2> x2,
            IEnumerable<T3> x3,
            IEnumerable<T4> x4,
            Func<T1, T2, T3, T4, TResult> func)
        {
            var result = new List<TResult>();
            if (x1 == null || x2 == null || x3 == null || x4 == null)
            {
                return result;
            }
            var l1 = x1 as IList<T1> ?? x1.ToList();
            var l2 = x2 as IList<T2> ?? x2.ToList();
            var l3 = x3 as IList<T3> ?? x3.ToList();
            var l4 = x4 as IList<T4> ?? x4.ToList();

            var length = Math.Min(Math.Min(Math.Min(l1.Count, l2.Count), l3.Count), l4.Count);
            for (var i = 0; i < length; i++)
            {
                result.Add(func(l1[i], l2[i], l3[i], l4[i]));
            }
            return result;
        }

        /// <summary>
        /// The list is emptied before the source is read, and elements are appended in enumeration
        /// order.
        /// </summary>
        public static void SetFrom<T>(this IList<T> list, IEnumerable<T> source)
        {
            list.Clear();
            foreach (var element in source)
            {
                list.Add(element);
            }
        }

        public static void SetFrom<TSourceType, TArgType>(
            this IList<TArgType> list,
            IEnumerable<TSourceType> source,
            Converter<TSourceType, TArgType> converter)
        {
            list.Clear();
            foreach (var element in source)
            {
                list.Add(converter(element));
            }
        }

        public static bool EqualsWithInvariantOrder<T>(
            this IEnumerable<T> list,
            IEnumerable<T> other)
        {
            if (other == null)
            {
                return false;
            }
            // Both sequences are materialized once, and unequal counts return false before any set
            // work.
            var thisList = list as IList<T> ?? list.ToList();
            var thisCount = thisList.Count();
            var otherList = other as IList<T> ?? other.ToList();
            var otherCount = otherList.Count();
            if (thisCount != otherCount)
            {
                return false;
            }
            // Intersect yields distinct elements, so its count is compared with the distinct count.
            var intersections = thisList.Intersect(otherList);
            var resultCount = intersections.Count();
            // The sequences count as equal when the distinct elements of this list all appear in
            // other. Multiplicity is not compared: {1,1,2} and {1,2,2} both count 3, their
            // intersection {1,2} has count 2, and the distinct count is 2, so the result is true.
            return resultCount == thisList.Distinct().Count();
        }
    }
}
