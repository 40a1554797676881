using System.Text.Json;

namespace ObraLor;

/// <summary>The app's languages. Strings are the Spanish text themselves, translated through an
/// English table embedded in the build. A Spanish UI culture (or Catalan, Galician, Basque) keeps
/// Spanish; every other culture gets English. Override: RB_LANG=es | RB_LANG=en.</summary>
internal static class L
{
    static L()
    {
        // RB_LANG set to exactly "en" or "es" wins over the system culture. Any other value, or
        // none, falls back to the UI culture: only Spanish, Catalan, Galician and Basque keep
        // Spanish.
        English = Environment.GetEnvironmentVariable("RB_LANG") switch
        {
            "en" => true,
            "es" => false,
            _ => !((ReadOnlySpan<string>)["es", "ca", "gl", "eu"]).Contains(
                System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName),
        };
        // The table is read only for English. In Spanish it stays empty, and T returns every text
        // unchanged.
        En = English ? Load() : [];
    }

    public static readonly bool English;
    static readonly Dictionary<string, string> En;

    static Dictionary<string, string> Load()
    {
        var table = new Dictionary<string, string>();
        // A missing resource, bad JSON or a non-string value leaves only the rows read so far, so
        // the untranslated strings show in Spanish.
        try
        {
            using var s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("l10n.en.json");
            if (s is null) return table;
            using var doc = JsonDocument.Parse(s);
            foreach (var p in doc.RootElement.EnumerateObject())
                table[p.Name] = p.Value.GetString() ?? p.Name;
        }
        catch { }
        return table;
    }

    /// <summary>The exact text, or the same text when it has no English row yet — an untranslated
    /// string keeps working, just in the language it was written in.</summary>
    public static string T(string text) => English && En.TryGetValue(text, out var t) ? t : text;
    /// <summary>
    /// The format string is translated first, so an English row must keep the same {0}, {1}
    /// placeholders or string.Format throws.
    /// </summary>
    public static string F(string format, params object[] args) => string.Format(System.Globalization.CultureInfo.CurrentCulture, T(format), args);

    /// <summary>Known server error codes get their own English message when the app is in English;
    /// anything else is translated if a row exists, shown as-is otherwise.</summary>
    public static string Api(string code, string message) => English switch
    {
        true when code == "DEVICE_LIMIT" => "Your plan doesn't allow more computers. Upgrade your plan (or remove one from the dashboard) and this computer will be added automatically.",
        true when code == "SEAT_LIMIT" => "All your plan's simultaneous connections are in use. Close another connection or upgrade your plan.",
        _ => T(message),
    };
}
