namespace ObraLor;

/// Keeps relayd out of the picture while taking the screenshots, and takes nothing else:
/// a made-up account, its devices and recent connections. Off by default.
internal static class Demo
{
    /// <summary>
    /// The same id is used for device d4 in Devices.
    /// </summary>
    public const string RemoteId = "731406952";

    public static bool Enabled { get; set; }

    /// <summary>
    /// Returns a round-trip ISO 8601 string for t before now, so TimeSpan.Zero means the current
    /// instant.
    /// </summary>
    static string Ago(TimeSpan t) => (DateTime.UtcNow - t).ToString("o");

    /// <summary>
    /// Built on every call, so the timestamps are fresh each time.
    /// </summary>
    public static Device[] Devices() =>
    [
        new("d1", "482913076", "RECEPCION-01",     "windows", true,  true,  Ago(TimeSpan.Zero),    false),
        new("d2", "615204388", "Contabilidad",     "windows", true,  true,  Ago(TimeSpan.Zero),    false),
        new("d3", "908341527", "iMac de Diseño",   "macos",   true,  true,  Ago(TimeSpan.Zero),    false),
        new("d4", RemoteId,    "PORTATIL-MARTA",   "windows", true,  true,  Ago(TimeSpan.Zero),    false),
        new("d5", "350776219", "SERVIDOR-ALMACEN", "windows", true,  false, Ago(TimeSpan.FromHours(3)), false),
    ];

    public static List<Recent> Recents() => new()
    {
        new("482913076", "RECEPCION-01",   DateTime.UtcNow.AddMinutes(-4)),
        new("908341527", "iMac de Diseño", DateTime.UtcNow.AddHours(-2)),
        new("615204388", "Contabilidad",   DateTime.UtcNow.AddDays(-1)),
    };

    public static readonly User User = new("Marta Gil", "marta@empresa.example");
}
