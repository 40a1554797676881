/*
 * Holds the per-user preferences and the list of recently used remote computers, read from and
 * written to settings.json through Storage, together with helpers that normalize a typed remote id
 * and report the app's version.
 */
using System.Text.Json.Serialization;

namespace ObraLor;

/// <summary>Per-user settings, kept as settings.json in the storage folder.</summary>
public sealed class Settings
{
    public string Server { get; set; } = "https://service.example";
    public bool AllowControl { get; set; } = true;
    public int Bitrate { get; set; } = 12_000_000;
    public bool StartWithWindows { get; set; } = true;
    public bool ShareClipboard { get; set; } = true;
    public bool AllowFiles { get; set; } = true;
    public bool AllowDownloads { get; set; } = true;
    public bool AllowAudio { get; set; } = true;
    public string ViewMode { get; set; } = "fit";
    public bool FitRemoteResolution { get; set; } = true;
    public bool PendingClaim { get; set; }
    public List<Recent> Recents { get; set; } = [];

    /// <summary>
    /// A missing or unreadable file gives a Settings with the defaults above.
    /// </summary>
    public static Settings Load() => Storage.ReadJson<Settings>("settings.json") ?? new();
    public void Save() => Storage.WriteJson("settings.json", this);
}

/// <summary>A remote computer connected to, with its name and when it was last used.</summary>
public sealed record Recent(string RemoteId, string Name, DateTime LastUsed);

public static class RemoteIdFormat
{
    /// <summary>"412 667 899": the digits in groups of three, whatever format was typed.</summary>
    public static string Format(string id)
    {
        // Example: "412-667-8991" yields digits "412667899", formatted as "412 667 899"; fewer
        // digits leave a shorter last group.
        var digits = Digits(id);
        var chars = new System.Text.StringBuilder();
        for (int i = 0; i < digits.Length; i++)
        {
            if (i > 0 && i % 3 == 0) chars.Append(' ');
            chars.Append(digits[i]);
        }
        return chars.ToString();
    }

    /// <summary>
    /// Keeps ASCII digits only and drops any after the ninth.
    /// </summary>
    public static string Digits(string text) => new(text.Where(char.IsAsciiDigit).Take(9).ToArray());
}

public static class AppInfo
{
    /// <summary>
    /// Major.Minor.Build of the assembly version, or "dev" when it has none.
    /// </summary>
    public static string Version { get; } = typeof(AppInfo).Assembly.GetName().Version is { } v
        ? $"{v.Major}.{v.Minor}.{v.Build}" : "dev";
}
