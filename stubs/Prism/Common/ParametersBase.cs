// Stands in for Prism.Common.ParametersBase (Prism library, not served): the ordered key/value list behind
// DialogParameters. A value read as another type is converted as Prism does: enums from their name or number,
// other convertible values through Convert.ChangeType (e.g. an int 300 read as double).
using System.Collections;
using System.Globalization;

namespace Prism.Common;

public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
{
    private readonly List<KeyValuePair<string, object>> _entries = new();

    public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

    public bool ContainsKey(string key) => _entries.Any(x => string.Equals(x.Key, key, StringComparison.Ordinal));

    public T GetValue<T>(string key)
    {
        foreach (var entry in _entries)
        {
            if (string.Equals(entry.Key, key, StringComparison.Ordinal))
                return (T)ConvertValue(entry.Value, typeof(T))!;
        }
        return default!;
    }

    public bool TryGetValue<T>(string key, out T value)
    {
        foreach (var entry in _entries)
        {
            if (string.Equals(entry.Key, key, StringComparison.Ordinal))
            {
                value = (T)ConvertValue(entry.Value, typeof(T))!;
                return true;
            }
        }
        value = default!;
        return false;
    }

    private static object? ConvertValue(object? value, Type type)
    {
        if (value == null)
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
        if (type.IsInstanceOfType(value))
            return value;

        var target = Nullable.GetUnderlyingType(type) ?? type;
        if (target.IsEnum)
        {
            return value is string name ? Enum.Parse(target, name) : Enum.ToObject(target, value);
        }
        if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);

        return value;
    }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
