/*
 * Keeps one settings object in a JSON file: load it from the file, save it back.
 */
using System.Threading.Tasks;

namespace ALTENOR.Common.Services
{
    public interface IJsonService<T> where T : class, new()
    {
        T Settings { get; }

        void Load();

        void Save();

        Task LoadAsync();

        Task SaveAsync();
    }
}
