/*
 * Holds where the SOLRIFEN settings JSON lives: by default SolrifenSettings.json in an DORVERIO folder under
 * Documents.
 */
using System.IO;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services;

public class SolrifenSettingOptions
{
    public string DirectoryPath { get; set; } =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "DORVERIO");

    public string FileName { get; set; } = "SolrifenSettings.json";
}
