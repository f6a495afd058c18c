using System.Collections.ObjectModel;

namespace BraleRa.Wpf.Extensions
{
    /// <summary>
    /// Adds several items to an observable collection, one change notification per item.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Appends the items at the end, in order.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Inserts the items at the start, keeping their order.
        /// </summary>
        public static void InsertRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            int index = 0;
            foreach (var item in items.ToList())
            {
                collection.Insert(index++, item);
            }
        }
    }
}
