using System.Reflection;

namespace BraleRa.Wpf.Factories
{
    /// <summary>
    /// Matches an item when the text of any of its public text, number, date or enum properties
    /// contains the filter text, ignoring case. An empty filter matches every item.
    /// </summary>
    public class GenericFilterService : IGenericFilterService
    {
        public bool FilterItem<T>(T model, string filterText)
        {
            if (string.IsNullOrEmpty(filterText))
            {
                return true;
            }

            if (model is null)
            {
                return false;
            }

            return model.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => p.GetValue(model))
                .Any(v => v is string or IFormattable
                          && v.ToString()!.Contains(filterText, StringComparison.OrdinalIgnoreCase));
        }
    }
}
