// Stand-in for the LinqTools helper library: the query extension methods the game uses, handed on
// to System.Linq.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LinqTools
{
    public static class LinqExtensions
    {
        public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.FirstOrDefault(source, predicate);
        }

        public static T First<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.First(source, predicate);
        }

        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.Where(source, predicate);
        }

        public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
        {
            return Enumerable.Select(source, selector);
        }

        public static List<T> ToList<T>(this IEnumerable<T> source)
        {
            return Enumerable.ToList(source);
        }
    }
}
