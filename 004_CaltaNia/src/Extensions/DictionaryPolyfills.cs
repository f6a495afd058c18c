// Stands in, on .NET Framework only, for the Dictionary.GetValueOrDefault that .NET Core has.
#if NETFRAMEWORK
namespace CaltaNia
{
    internal static class DictionaryPolyfills
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
#endif
