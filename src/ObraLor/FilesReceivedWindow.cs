using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace ObraLor;

/// <summary>
/// Says which files someone sent to this PC in a session, with "Abrir carpeta", or which files of
/// this PC someone downloaded. One at a time: a newer one replaces it.
/// </summary>
internal sealed class FilesReceivedWindow : Window
{
    private const int Listed = 8;
    private static FilesReceivedWindow? _open;

    private FilesReceivedWindow(string title, string[] names, Button? action)
    {
        var list = new StackPanel { Spacing = 2 };
        foreach (var name in names.Take(Listed))
            list.Children.Add(new TextBlock { Text = name, TextTrimming = TextTrimming.CharacterEllipsis });
        if (names.Length > Listed)
            list.Children.Add(Ui.Caption(L.F("y {0} más", names.Length - Listed)));

        var buttons = action is null
            ? Ui.Row(8, Ui.Button("Cerrar", (_, _) => Close()))
            : Ui.Row(8, Ui.Button("Cerrar", (_, _) => Close()), action);
        buttons.HorizontalAlignment = HorizontalAlignment.Right;

        var heading = Ui.Text(title, 16, bold: true);
        heading.TextWrapping = TextWrapping.Wrap;

        Title = "ObraLor";
        Ui.SetIcon(this);
        Content = new Grid
        {
            Padding = new Thickness(24),
            Children = { Ui.Stack(16, heading, list, buttons) },
        };
        Ui.Resize(this, 460, 320);
        Ui.Center(this);
        Closed += (_, _) => { if (_open == this) _open = null; };
    }

    public static void Show(string folder, string[] names, string from) => Open(
        names.Length == 1 ? L.F("{0} te ha enviado un archivo", from) : L.F("{0} te ha enviado {1} archivos", from, names.Length),
        names, Ui.AccentButton("Abrir carpeta", (_, _) => IncomingFiles.Show(folder, names)));

    public static void ShowDownloaded(string[] names, string by) => Open(
        names.Length == 1 ? L.F("{0} ha descargado un archivo de este equipo", by) : L.F("{0} ha descargado {1} archivos de este equipo", by, names.Length),
        names, null);

    private static void Open(string title, string[] names, Button? action)
    {
        _open?.Close();
        _open = new FilesReceivedWindow(title, names, action);
        _open.Activate();
    }
}
