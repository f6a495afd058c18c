/*
 * Extends IJsonService for SolrifenSettings, exposing the settings with both synchronous and
 * asynchronous load and save.
 */
using BraleRa.Wpf.Model;
using ALTENOR.Common.Services;

namespace BraleRa.Wpf.Services
{
    public interface ISolrifenSettingService : IJsonService<SolrifenSettings>
    {
        SolrifenSettings Settings { get; }

        Task LoadAsync();

        Task SaveAsync();

        void Load();

        void Save();
    }
}
