using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace ObraLor;

/// <summary>
/// The small bar at the top of the screen, on top of everything, while someone is connected to
/// this PC: who it is, whether they may use the mouse and keyboard, and Desconectar.
/// It follows Model.Changed while it is shown.
/// </summary>
internal static class SharingBar
{
    private static AppModel Model => AppModel.Shared;

    private static Window? _window;
    private static TextBlock _who = null!;
    private static ToggleSwitch _control = null!;

    public static void Show()
    {
        if (_window is not null) return;

        _who = Ui.Text("", 14, bold: true);
        _who.VerticalAlignment = VerticalAlignment.Center;
        _who.MaxWidth = 240;
        _who.TextTrimming = TextTrimming.CharacterEllipsis;
        var control = _control = new ToggleSwitch
        {
            OnContent = L.T("Puede usar el ratón y el teclado"),
            OffContent = L.T("Solo puede ver la pantalla"),
            VerticalAlignment = VerticalAlignment.Center,
        };
        control.Toggled += (_, _) =>
        {
            if (control.IsOn != Model.Host.AllowControl) Model.Host.AllowControl = control.IsOn;
        };
        var disconnect = Ui.Button("Desconectar", (_, _) => Model.Host.DisconnectViewer());
        disconnect.VerticalAlignment = VerticalAlignment.Center;

        var window = _window = new Window
        {
            Title = "ObraLor",
            Content = new Grid
            {
                Padding = new Thickness(16, 8, 16, 8),
                Children = { Ui.Row(16, Ui.Dot(Brand.Accent), _who, control, disconnect) },
            },
        };
        Ui.SetIcon(window);
        Ui.Resize(window, 640, 56);
        if (window.AppWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.IsAlwaysOnTop = true;
            presenter.IsResizable = false;
            presenter.IsMaximizable = false;
            presenter.IsMinimizable = false;
            presenter.SetBorderAndTitleBar(true, false);
        }
        var area = DisplayArea.GetFromWindowId(window.AppWindow.Id, DisplayAreaFallback.Primary).WorkArea;
        window.AppWindow.Move(new Windows.Graphics.PointInt32(area.X + (area.Width - window.AppWindow.Size.Width) / 2, area.Y + 8));

        Model.Changed += Refresh;
        window.Closed += (_, _) =>
        {
            Model.Changed -= Refresh;
            if (_window == window) _window = null;
        };
        Refresh();
        window.Activate();
    }

    public static void Hide() => _window?.Close();

    private static void Refresh()
    {
        _who.Text = L.F("{0} está conectado a este equipo", Model.Host.ViewerLabel ?? L.T("Alguien"));
        _control.IsOn = Model.Host.AllowControl;
    }
}
