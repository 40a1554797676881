using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Windows.UI;

namespace ObraLor;

/// <summary>The app's colours, and the theme's brushes by name.</summary>
internal static class Brand
{
    public static readonly Color Warning = Color.FromArgb(255, 0xF7, 0x9C, 0x00);
    public static readonly Color Danger = Color.FromArgb(255, 0xC4, 0x2B, 0x1C);
    public static readonly Color Online = Color.FromArgb(255, 0x0F, 0x7B, 0x0F);
    public static readonly Color Accent = Color.FromArgb(255, 0x00, 0x67, 0xC0);

    public static SolidColorBrush Brush(Color color) => new(color);

    /// <summary>A brush of the theme (XamlControlsResources); throws when there is none by that name.</summary>
    public static Brush Resource(string key) => (Brush)Application.Current.Resources[key];
}
