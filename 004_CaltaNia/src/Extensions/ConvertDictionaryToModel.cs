/*
 * Fills a new T from string pairs: each key naming a writable public instance property is
 * converted to that property's type and set. Only string, int, double, bool and their nullable
 * forms are handled; any parse error or unsupported type is swallowed, leaving that property at
 * its default.
 */
using System.Reflection;

namespace CaltaNia.Extensions;

public static class ConvertDictionaryToModel
{
    public static T ConvertToModel<T>(this Dictionary<string, string> data) where T : new()
    {
        var settings = new T();

        foreach (var kvp in data)
        {
            // Name lookup is case-sensitive; keys with no matching property are ignored.
            var propInfo = typeof(T).GetProperty(kvp.Key, BindingFlags.Public | BindingFlags.Instance);
            if (propInfo != null && propInfo.CanWrite)
            {
                try
                {
                    var convertedValue = ConvertToPropertyType(propInfo.PropertyType, kvp.Value);
                    propInfo.SetValue(settings, convertedValue);
                }
                catch (Exception)
                {
                }
            }
        }

        return settings;
    }

    private static object ConvertToPropertyType(Type propertyType, string value)
    {
        if (propertyType == typeof(string))
        {
            return value.Trim();
        }
        else if (propertyType == typeof(int))
        {
            return int.Parse(value);
        }
        else if (propertyType == typeof(int?))
        {
            // An empty string maps to null for nullable types but makes int.Parse throw for plain
            // int, which ConvertToModel catches.
            return !string.IsNullOrEmpty(value) ? int.Parse(value) : null;
        }
        else if (propertyType == typeof(double))
        {
            return double.Parse(value);
        }
        else if (propertyType == typeof(double?))
        {
            return !string.IsNullOrEmpty(value) ? double.Parse(value) : null;
        }
        else if (propertyType == typeof(bool))
        {
            return bool.Parse(value);
        }
        else if (propertyType == typeof(bool?))
        {
            return !string.IsNullOrEmpty(value) ? bool.Parse(value) : null;
        }
        
        throw new NotSupportedException($"Type {propertyType} not supported");
    }
}
