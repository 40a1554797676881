namespace ObraLor;

/// <summary>Segoe Fluent Icons glyphs.</summary>
internal static class Glyph
{
    public const string Copy = "\uE8C8";
    public const string Settings = "\uE713";
    public const string Contact = "\uE77B";
    public const string Lock = "\uE72E";
    public const string Flash = "\uE945";
    public const string Globe = "\uE774";
    public const string Mouse = "\uE962";
    public const string FullScreen = "\uE740";
    public const string BackToWindow = "\uE73F";
    public const string Close = "\uE711";
    public const string Pc = "\uE7F8";
    public const string Laptop = "\uE7F8";
    public const string Refresh = "\uE72C";
    public const string Remote = "\uE8AF";

    // File manager.
    public const string Delete = "\uE74D";
    public const string Clipboard = "\uE77F";
    public const string Download = "\uE896";
    public const string Upload = "\uE898";
    public const string Folder = "\uE8B7";
    public const string Document = "\uE8A5";
    public const string Up = "\uE74A";
    public const string Rename = "\uE8AC";

    // Display tiles.
    public const string Monitor = "\uE7F4";

    // Power / volume.
    public const string Power = "\uE7E8";
    public const string Volume = "\uE767";
    public const string Mute = "\uE74F";
}
