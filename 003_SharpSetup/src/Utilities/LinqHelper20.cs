namespace SharpSetup.Utilities {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The few LINQ operators the library needs, written for .NET 2.0.
    /// </summary>
    public static class LinqHelper20 {
        public static IEnumerable<T> Where<T>(IEnumerable<T> source, Predicate<T> predicate) {
            foreach (T item in source) {
                if (predicate(item)) {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Drops repeated items and keeps the first of each in its place.
        /// </summary>
        public static IEnumerable<T> Distinct<T>(IEnumerable<T> source) {
            List<T> seen = new List<T>();
            foreach (T item in source) {
                if (!seen.Contains(item)) {
                    seen.Add(item);
                }
            }
            return seen;
        }
    }
}
