/*
 * Keeps one settings object in a JSON file in a given folder. Settings is one instance for the
 * service's whole life: loading copies the file's values into it, so whoever holds it sees them.
 * The constructor loads the file once. A missing file leaves the defaults of a new T; an
 * unreadable one is logged and leaves the current values. Saving creates the folder if needed.
 * File access goes through FileOperationRetryHelper, so a file briefly held by another process
 * is retried.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ALTENOR.Common.Helpers;
using Microsoft.Extensions.Logging;

namespace ALTENOR.Common.Services
{
    public class JsonService<T> : IJsonService<T> where T : class, new()
    {
        // Named floating-point values are allowed, so a window bound that is still NaN saves.
        private static readonly JsonSerializerOptions SerializerOptions = new()
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        private readonly string _filePath;
        private readonly ILogger<JsonService<T>> _logger;
        private readonly FileOperationRetryHelper _retryHelper;
        private readonly SemaphoreSlim _fileLock = new(1, 1);

        public JsonService(string directoryPath, string fileName, ILogger<JsonService<T>> logger, FileOperationRetryHelper fileOperationRetryHelper)
        {
            _filePath = Path.Combine(directoryPath, fileName);
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _retryHelper = fileOperationRetryHelper ?? throw new ArgumentNullException(nameof(fileOperationRetryHelper));
            Load();
        }

        public T Settings { get; } = new();

        public void Load()
        {
            _fileLock.Wait();
            try
            {
                if (!File.Exists(_filePath)) return;
                string json = _retryHelper.Execute(() => File.ReadAllText(_filePath));
                Apply(json);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
            {
                _logger.LogError(ex, "Unable to load settings from {FilePath}.", _filePath);
            }
            finally
            {
                _fileLock.Release();
            }
        }

        public async Task LoadAsync()
        {
            await _fileLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (!File.Exists(_filePath)) return;
                string json = await _retryHelper.ExecuteAsync(() => File.ReadAllTextAsync(_filePath)).ConfigureAwait(false);
                Apply(json);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
            {
                _logger.LogError(ex, "Unable to load settings from {FilePath}.", _filePath);
            }
            finally
            {
                _fileLock.Release();
            }
        }

        public void Save()
        {
            _fileLock.Wait();
            try
            {
                string json = JsonSerializer.Serialize(Settings, SerializerOptions);
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath)!);
                _retryHelper.Execute(() => File.WriteAllText(_filePath, json));
            }
            finally
            {
                _fileLock.Release();
            }
        }

        public async Task SaveAsync()
        {
            await _fileLock.WaitAsync().ConfigureAwait(false);
            try
            {
                string json = JsonSerializer.Serialize(Settings, SerializerOptions);
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath)!);
                await _retryHelper.ExecuteAsync(() => File.WriteAllTextAsync(_filePath, json)).ConfigureAwait(false);
            }
            finally
            {
                _fileLock.Release();
            }
        }

        /// <summary>
        /// Copies every public read-write property of the file's object onto Settings; values the
        /// file does not name keep the defaults of a new T.
        /// </summary>
        private void Apply(string json)
        {
            T? loaded = JsonSerializer.Deserialize<T>(json, SerializerOptions);
            if (loaded is null) return;

            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                property.SetValue(Settings, property.GetValue(loaded));
            }
        }
    }
}
