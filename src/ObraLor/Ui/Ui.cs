using System.Runtime.InteropServices;
using Microsoft.UI.Text;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Windows.Graphics;

namespace ObraLor;

/// <summary>The pieces every window is built from. They take the Spanish text as written and
/// pass it through L.T: labels, captions, tooltips and texts.</summary>
internal static class Ui
{
    public static Brush Secondary => Brand.Resource("TextFillColorSecondaryBrush");

    /// <summary>center: centred and wrapping, as the error lines are.</summary>
    public static TextBlock Text(string text, double size, bool bold = false, Brush? foreground = null, bool center = false)
    {
        var block = new TextBlock { Text = L.T(text), FontSize = size, FontWeight = bold ? FontWeights.SemiBold : FontWeights.Normal };
        if (foreground is not null) block.Foreground = foreground;
        if (center)
        {
            block.TextAlignment = TextAlignment.Center;
            block.TextWrapping = TextWrapping.Wrap;
        }
        return block;
    }

    /// <summary>Small grey text that wraps.</summary>
    public static TextBlock Caption(string text)
    {
        var block = Text(text, 12, foreground: Secondary);
        block.TextWrapping = TextWrapping.Wrap;
        return block;
    }

    public static StackPanel Stack(double spacing, params UIElement[] children) => StackOf(Orientation.Vertical, spacing, children);

    public static StackPanel Row(double spacing, params UIElement[] children) => StackOf(Orientation.Horizontal, spacing, children);

    static StackPanel StackOf(Orientation orientation, double spacing, UIElement[] children)
    {
        var panel = new StackPanel { Orientation = orientation, Spacing = spacing };
        foreach (var child in children) panel.Children.Add(child);
        return panel;
    }

    public static Button Button(string label, RoutedEventHandler click)
    {
        var button = new Button { Content = L.T(label) };
        button.Click += click;
        return button;
    }

    public static Button AccentButton(string label, RoutedEventHandler click)
    {
        var button = Button(label, click);
        button.Style = (Style)Application.Current.Resources["AccentButtonStyle"];
        return button;
    }

    public static Button IconButton(string glyph, string tooltip, RoutedEventHandler click)
    {
        var button = new Button { Content = Icon(glyph, 16) };
        ToolTipService.SetToolTip(button, L.T(tooltip));
        button.Click += click;
        return button;
    }

    /// <summary>A Segoe Fluent Icons glyph (see Glyph).</summary>
    public static FontIcon Icon(string glyph, double size) => new() { Glyph = glyph, FontSize = size };

    public static Ellipse Dot(Windows.UI.Color color, double size = 10) => new()
    {
        Width = size,
        Height = size,
        Fill = Brand.Brush(color),
        VerticalAlignment = VerticalAlignment.Center,
    };

    public static Border Card(UIElement content, double padding = 16) => new()
    {
        Child = content,
        Padding = new Thickness(padding),
        CornerRadius = new CornerRadius(8),
        BorderThickness = new Thickness(1),
        BorderBrush = Brand.Resource("CardStrokeColorDefaultBrush"),
        Background = Brand.Resource("CardBackgroundFillColorDefaultBrush"),
    };

    public static void SetIcon(Window w) =>
        w.AppWindow.SetIcon(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "AppIcon.ico"));

    [DllImport("user32.dll")]
    static extern uint GetDpiForWindow(IntPtr hwnd);

    /// <summary>Width and height in effective pixels, scaled to the window's screen.</summary>
    public static void Resize(Window w, int width, int height)
    {
        var scale = GetDpiForWindow(WinRT.Interop.WindowNative.GetWindowHandle(w)) / 96.0;
        w.AppWindow.Resize(new SizeInt32((int)(width * scale), (int)(height * scale)));
    }

    /// <summary>In the middle of the work area of the screen it is on.</summary>
    public static void Center(Window w)
    {
        var area = DisplayArea.GetFromWindowId(w.AppWindow.Id, DisplayAreaFallback.Nearest).WorkArea;
        var size = w.AppWindow.Size;
        w.AppWindow.Move(new PointInt32(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2));
    }
}
