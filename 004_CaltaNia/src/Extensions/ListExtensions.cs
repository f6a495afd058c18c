/*
 * Filters a sequence lazily with a predicate that also receives each element's zero-based
 * position.
 */
namespace CaltaNia.Extensions;

public static class ListExtensions
{
    public static IEnumerable<T> WhereIndexed<T>(this IEnumerable<T> src, Func<T, int, bool> predicate)
    {
        var index = 0;
        foreach (var v in src)
        {
            if (predicate(v, index))
                yield return v;
            index++;
        }
    }
}
