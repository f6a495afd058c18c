namespace CaltaNia.Tests;

/// <summary>A temporary job folder that the tests fill with small input files.</summary>
internal static class JobFolder
{
    public static string Create(params (string Name, string Text)[] files)
    {
        var dir = Directory.CreateTempSubdirectory("caltania").FullName;
        foreach (var (name, text) in files) File.WriteAllText(Path.Combine(dir, name), text);
        return dir;
    }

    public static string Lines(params string[] lines) => string.Join("\n", lines) + "\n";
}
