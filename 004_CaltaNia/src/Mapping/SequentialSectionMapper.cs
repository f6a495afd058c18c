using CaltaNia.Models;
using System.Reflection;

namespace CaltaNia.Mapping;

/// <summary>
/// Turns a flat run of header/value pairs into records, starting a new record each time a
/// completing header is seen.
/// </summary>
public static class SequentialSectionMapper
{
    /// <summary>
    /// Maps sequential headers to a typed collection of T based on section number.
    /// </summary>
    /// <typeparam name="T">Mapped Collection Type</typeparam>
    /// <param name="sum">DesCtrlSummary object containing file data.</param>
    /// <param name="section">Section number constant for mapping.</param>
    public static IList<T> MapSequentialSection<T>(this DesCtrlSummary sum, int section) where T : new()
    {
        var props = typeof(T)
            .GetProperties()
            .Select(p => (Prop: p, Attr: p.GetCustomAttributes(typeof(SequentialHeaderAttribute), false)
                .OfType<SequentialHeaderAttribute>().FirstOrDefault()))
            .Where(t => t.Attr != null)
            .ToArray();

        // Header lookup ignores case; two properties with the same header throw when the
        // dictionary is built.
        var headerMap = props.ToDictionary(
            t => t.Attr!.Header,
            t => t,
            StringComparer.OrdinalIgnoreCase);

        var results = new List<T>();
        var current = new T();

        // Values arrive in file order, which decides record boundaries, so they must not be
        // reordered.
        foreach (var sizVal in sum.Section(section))
        {
            if (!headerMap.TryGetValue(sizVal.Header, out var match))
            {
                continue; // Ignore unknown headers
            }

            var (prop, attr) = match;
            // Convert.ChangeType throws on Nullable<T> property types and on text it cannot parse.
            var value = Convert.ChangeType(sizVal.Value, prop.PropertyType);
            prop.SetValue(current, value);

            // A completing header closes the record; fields seen after the last one are never
            // returned.
            if (attr!.IsComplete)
            {
                results.Add(current);
                var newItem = new T();
                // Context-key values carry into the next record, so a group value given once
                // applies to every later item until it is replaced.
                foreach (var p in props.Where(p => p.Attr!.IsContextKey))
                {
                    p.Prop.SetValue(newItem, p.Prop.GetValue(current));
                }

                current = newItem;
            }
        }

        return results;
    }
}

/// <summary>
/// Attributes to assist in mapping sequential headers into T collection.
/// </summary>
/// <param name="header">String value of the header to map.</param>
[AttributeUsage(AttributeTargets.Property)]
public sealed class SequentialHeaderAttribute(string header) : Attribute
{
    public string Header { get; } = header;

    public bool IsComplete { get; init; } = false;

    public bool IsContextKey { get; init; } = false;
}
