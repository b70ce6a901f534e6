using System.Collections.Generic;
using System.Linq;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.LinkAnaylzer
{
    /// <summary>
    /// LINQ Extension methods
    /// </summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// Usage: var all = myTrees.Flatten(tree => tree.Children);
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, System.Func<T, IEnumerable<T>> childPropertySelector)
        {
            // We need to apply Concat with the initial sequence  
            return source.Concat(
                source.Where(item => childPropertySelector(item) != null)  // match test
                      .SelectMany(itemBeingFlattened => childPropertySelector(itemBeingFlattened)
                                        .Flatten(childPropertySelector)));  // recurive call
        }

        /// <summary>
        /// Flattens a tree whose children are selected with the help of the sequence being flattened.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, System.Func<T, IEnumerable<T>, IEnumerable<T>> childPropertySelector)
        {
            // The selector receives the whole source sequence, so children can be looked up among
            // siblings. The selector runs twice per item, once for the null test and once for the
            // recursion. A cycle in the children recurses without end.
            return source.Concat(source.Where(item => childPropertySelector(item, source) != null)
                                .SelectMany(itemBeingFlattened => childPropertySelector(itemBeingFlattened, source).Flatten(childPropertySelector))
                                );
        }
    }
}
