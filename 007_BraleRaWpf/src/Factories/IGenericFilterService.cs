namespace BraleRa.Wpf.Factories
{
    /// <summary>
    /// Interface for a generic filter service.
    /// </summary>
    public interface IGenericFilterService
    {
        /// <summary>
        /// Filters the provided item based on the provided filter text.
        /// </summary>
        /// <typeparam name="T">The type of item to filter.</typeparam>
        /// <param name="model">The item to filter.</param>
        /// <param name="filterText">The text to filter by.</param>
        /// <returns>True if the item matches the filter text; otherwise, false.</returns>
        bool FilterItem<T>(T model, string filterText);
    }
}
