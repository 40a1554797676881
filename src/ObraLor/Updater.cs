using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;

namespace ObraLor;

/// <summary>
/// New versions of the app. The server says which is the newest Windows release
/// (<c>GET api/v1/updates/windows</c>: 200 {"version","url","sha256"}, or 204 when there is none);
/// a newer one than this is downloaded, checked against its SHA-256 and unpacked into a folder of its
/// own beside this version's folder, ready to start in this one's place.
/// </summary>
internal static class Updater
{
    /// <summary>A newer version is unpacked and ready: its version.</summary>
    public static event Action<string>? Available;

    const string Ready = "Hay una versión nueva lista: reinicia la app para usarla";

    /// <summary>The folder of the version that is ready, once there is one.</summary>
    static string? _ready;

    sealed record Release(string Version, string Url, string Sha256);

    /// <summary>Null when this is the newest version; otherwise what to say, in Spanish. Failures are
    /// logged and said, never thrown.</summary>
    public static Task<string?> CheckNow() => Task.Run<string?>(async () =>
    {
        if (_ready is not null) return Ready;
        try
        {
            if (await Fetch(new Uri(AppModel.Shared.Settings.Server)) is not { } folder) return null;
            _ready = folder;
            Available?.Invoke(Path.GetFileName(folder));
            return Ready;
        }
        catch (Exception e)
        {
            Log.Write("update: " + Api.Describe(e));
            return "No se ha podido comprobar si hay actualizaciones";
        }
    });

    /// <summary>The server's newest release when it is newer than this version: downloaded, checked
    /// and unpacked into its folder beside this version's one (named by its version), which is
    /// returned. Null when this version is the newest; failures throw. The service uses it too.</summary>
    internal static async Task<string?> Fetch(Uri server)
    {
        using var http = new HttpClient { BaseAddress = new Uri(server.AbsoluteUri.TrimEnd('/') + "/"), Timeout = TimeSpan.FromMinutes(10) };
        using var res = await http.GetAsync("api/v1/updates/windows");
        res.EnsureSuccessStatusCode();
        if (res.StatusCode == HttpStatusCode.NoContent) return null;

        var release = (await res.Content.ReadFromJsonAsync<Release>())!;
        if (!Version.TryParse(release.Version, out var newest) || !Version.TryParse(AppInfo.Version, out var mine) || newest <= mine)
            return null;

        var folder = Path.Combine(Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory))!, release.Version);
        var zip = Path.Combine(Path.GetTempPath(), $"ObraLor-{release.Version}.zip");
        try
        {
            await using (var file = File.Create(zip))
            await using (var body = await http.GetStreamAsync(release.Url))
                await body.CopyToAsync(file);

            await using (var file = File.OpenRead(zip))
                if (!Convert.ToHexString(await SHA256.HashDataAsync(file)).Equals(release.Sha256, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidDataException($"{release.Url} does not match its SHA-256");

            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            ZipFile.ExtractToDirectory(zip, folder);
        }
        finally { File.Delete(zip); }

        Log.Write($"update {release.Version} ready in {folder}");
        return folder;
    }

    /// <summary>Starts the version that is ready and leaves.</summary>
    public static void ApplyAndRestart()
    {
        if (_ready is not null) App.Leave(Path.Combine(_ready, "ObraLor.exe"));
    }
}
