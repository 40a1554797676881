using System.Globalization;
using Microsoft.UI;
using Microsoft.UI.Input;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using uniffi.rb_client;
using Windows.Storage.Pickers;

namespace ObraLor;

/// <summary>
/// The window of one connection to another computer: its picture, with what is done over it sent
/// there, and a bar with the link, the tools and the transfers. Closing it closes the session.
/// </summary>
internal sealed class SessionWindow : Window
{
    private static Settings Settings => AppModel.Shared.Settings;

    private readonly ViewerSession _session;
    private readonly SwapChainPanel _panel = new() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
    private readonly ScrollViewer _scroll;
    private readonly StackPanel _linkInfo;
    private readonly FontIcon _link = Ui.Icon(Glyph.Globe, 14);
    private readonly TextBlock _code = Ui.Caption("");
    private readonly TextBlock _rtt = Ui.Caption("");
    private readonly TextBlock _viewOnly = Ui.Caption("El otro equipo solo deja ver");
    private readonly TextBlock _error = Ui.Text("", 12, foreground: Brand.Brush(Brand.Danger));
    private readonly StackPanel _tools;
    private readonly ToggleButton _control = new() { Content = Ui.Icon(Glyph.Mouse, 16), IsChecked = true };
    private readonly MenuFlyout _screenMenu = new();
    private readonly Button _browse;
    private readonly Button _audio;
    private readonly Button _fullScreen;
    private readonly Border _overlay;
    private readonly ProgressRing _ring = new() { IsActive = true, Width = 32, Height = 32 };
    private readonly TextBlock _overlayTitle = Ui.Text("", 18, bold: true, center: true);
    private readonly TextBlock _overlayText = Ui.Text("", 14, foreground: Ui.Secondary, center: true);
    private readonly Button _stop;
    private readonly Button _reconnect;
    private readonly Button _close;
    private readonly TransferBar _files;
    private readonly TransferBar _download;

    // Asks for the resolution that fits once the window has stopped changing size.
    private readonly DispatcherTimer _fit = new() { Interval = TimeSpan.FromMilliseconds(500) };

    private bool _attached;
    private bool _wasConnected;
    private string _lastPath = "";
    private string? _downloadName;
    private (uint Display, uint W, uint H)? _asked;
    private MouseButton _lastButton;
    private DateTime _lastPress;
    private byte _clicks;
    private readonly double _doubleClickMs = new Windows.UI.ViewManagement.UISettings().DoubleClickTime;

    public SessionWindow(ViewerSession session)
    {
        _session = session;
        _files = new TransferBar(session.CancelFiles);
        _download = new TransferBar(session.CancelDownload);

        _control.Click += (_, _) => _session.Controlling = _control.IsChecked == true;
        ToolTipService.SetToolTip(_control, L.T("Controlar el ratón y el teclado del otro equipo"));
        var screen = new DropDownButton { Content = Ui.Icon(Glyph.Monitor, 16), Flyout = _screenMenu };
        ToolTipService.SetToolTip(screen, L.T("Pantalla y resolución"));
        _screenMenu.Opening += (_, _) => FillScreenMenu();

        _browse = Ui.IconButton(Glyph.Folder, "Archivos del otro equipo",
            async (_, _) => _lastPath = await RemoteFilesDialog.Show(Content.XamlRoot, _session, _lastPath));
        _audio = Ui.IconButton(Glyph.Mute, "Oír el sonido del otro equipo", (_, _) => _session.SetAudio(!_session.AudioOn));
        _fullScreen = Ui.IconButton(Glyph.FullScreen, "Pantalla completa", (_, _) => ToggleFullScreen());
        _tools = Ui.Row(4,
            _control,
            Ui.Button("Ctrl+Alt+Supr", (_, _) => SendCtrlAltDel()),
            screen,
            Ui.IconButton(Glyph.Upload, "Enviar archivos", (_, _) => PickFiles()),
            _browse,
            _audio);
        _linkInfo = Ui.Row(8, _link, _code, _rtt, _viewOnly, _error);
        ToolTipService.SetToolTip(_code, L.T("Comprueba que el otro equipo muestra el mismo código"));

        _stop = Ui.Button("Dejar de intentarlo", (_, _) => _session.CancelReconnecting());
        _reconnect = Ui.AccentButton("Reconectar", (_, _) => _session.Reconnect());
        _close = Ui.Button("Cerrar", (_, _) => Close());
        var actions = Ui.Row(8, _stop, _reconnect, _close);
        actions.HorizontalAlignment = HorizontalAlignment.Center;
        _overlay = Ui.Card(Ui.Stack(12, _ring, _overlayTitle, _overlayText, actions), 24);

        _scroll = new ScrollViewer
        {
            Content = _panel,
            IsTabStop = true,
            ZoomMode = ZoomMode.Disabled,
            HorizontalContentAlignment = HorizontalAlignment.Center,
            VerticalContentAlignment = VerticalAlignment.Center,
        };

        Title = session.Title;
        Ui.SetIcon(this);
        Content = Build();
        Ui.Resize(this, 1280, 800);
        Ui.Center(this);

        session.Changed += Refresh;
        session.FilesChanged += OnFiles;
        session.DownloadChanged += OnDownload;
        session.AudioChanged += OnAudio;
        _fit.Tick += (_, _) => FitResolution();
        Closed += (_, _) =>
        {
            _fit.Stop();
            _files.Stop();
            _download.Stop();
            session.Changed -= Refresh;
            session.FilesChanged -= OnFiles;
            session.DownloadChanged -= OnDownload;
            session.AudioChanged -= OnAudio;
            session.Close();
        };
        Refresh();
    }

    /// <summary>A short size in the current culture: "850 KB", "1,2 MB", "3 GB".</summary>
    public static string Bytes(ulong bytes)
    {
        string[] units = ["B", "KB", "MB", "GB", "TB"];
        double value = bytes;
        int unit = 0;
        while (value >= 1024 && unit < units.Length - 1)
        {
            value /= 1024;
            unit++;
        }
        return value.ToString(unit > 0 && value < 10 ? "0.#" : "0", CultureInfo.CurrentCulture) + " " + units[unit];
    }

    private UIElement Build()
    {
        _panel.SizeChanged += (_, _) => AttachOrResize();
        _panel.PointerMoved += OnPointer;
        _panel.PointerPressed += OnPointer;
        _panel.PointerReleased += OnPointer;
        _panel.PointerWheelChanged += (_, e) =>
        {
            var p = e.GetCurrentPoint(_panel).Properties;
            var notches = p.MouseWheelDelta / 120f;
            _session.SendInput(p.IsHorizontalMouseWheel ? new InputEvent.Scroll(notches, 0) : new InputEvent.Scroll(0, notches));
            e.Handled = true;
        };
        _scroll.PreviewKeyDown += (_, e) => OnKey(e, true);
        _scroll.PreviewKeyUp += (_, e) => OnKey(e, false);
        _scroll.SizeChanged += (_, _) =>
        {
            Layout();
            _fit.Stop();
            if (Settings.FitRemoteResolution) _fit.Start();
        };

        var bar = new Grid { Padding = new Thickness(12, 6, 12, 6), ColumnSpacing = 8 };
        bar.ColumnDefinitions.Add(new ColumnDefinition());
        bar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        _linkInfo.VerticalAlignment = VerticalAlignment.Center;
        bar.Children.Add(_linkInfo);
        var right = Ui.Row(4, _tools, _fullScreen);
        Grid.SetColumn(right, 1);
        bar.Children.Add(right);

        _overlay.HorizontalAlignment = HorizontalAlignment.Center;
        _overlay.VerticalAlignment = VerticalAlignment.Center;
        _overlay.MaxWidth = 480;
        var transfers = Ui.Stack(8, _files.Box, _download.Box);
        transfers.HorizontalAlignment = HorizontalAlignment.Center;
        transfers.VerticalAlignment = VerticalAlignment.Bottom;
        transfers.Margin = new Thickness(16);

        var body = new Grid { Background = new SolidColorBrush(Colors.Black) };
        body.Children.Add(_scroll);
        body.Children.Add(_overlay);
        body.Children.Add(transfers);

        var root = new Grid();
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition());
        root.Children.Add(bar);
        Grid.SetRow(body, 1);
        root.Children.Add(body);
        return root;
    }

    private void Refresh()
    {
        var s = _session;
        var connected = s.State == ViewerSession.Status.Connected;
        if (connected && !_wasConnected)
        {
            _asked = null;
            s.ResumeAudio();
            _scroll.Focus(FocusState.Programmatic);
        }
        _wasConnected = connected;

        _overlay.Visibility = connected ? Visibility.Collapsed : Visibility.Visible;
        _ring.Visibility = s.State is ViewerSession.Status.Connecting or ViewerSession.Status.Reconnecting
            ? Visibility.Visible : Visibility.Collapsed;
        (_overlayTitle.Text, _overlayText.Text) = s.State switch
        {
            ViewerSession.Status.Connecting => (L.F("Conectando con {0}", s.Title), L.T(s.StatusText)),
            ViewerSession.Status.Reconnecting => (L.T("Se ha perdido la conexión"), s.ReconnectAttempt > 0
                ? L.F("Reconectando… (intento {0})", s.ReconnectAttempt) : L.T("Reconectando…")),
            _ => (L.T(s.GaveUp ? "No se ha podido reconectar" : "La sesión ha terminado"), L.T(s.StatusText)),
        };
        _stop.Visibility = s.State == ViewerSession.Status.Reconnecting ? Visibility.Visible : Visibility.Collapsed;
        _reconnect.Visibility = s.State == ViewerSession.Status.Closed && s.Renderer != null ? Visibility.Visible : Visibility.Collapsed;
        _close.Visibility = s.State == ViewerSession.Status.Closed ? Visibility.Visible : Visibility.Collapsed;

        _linkInfo.Visibility = _tools.Visibility = connected ? Visibility.Visible : Visibility.Collapsed;
        _link.Glyph = s.Direct ? Glyph.Flash : Glyph.Globe;
        ToolTipService.SetToolTip(_link, L.T(s.Direct ? "Conexión directa" : "A través del servidor de retransmisión"));
        _code.Text = s.SecurityCode is { } code ? L.F("Código {0}", code) : "";
        _rtt.Text = L.F("{0} ms", Math.Round(s.RttMs));
        _control.IsChecked = s.Controlling;
        _control.IsEnabled = s.ControlAllowed;
        _viewOnly.Visibility = s.ControlAllowed ? Visibility.Collapsed : Visibility.Visible;
        _browse.Visibility = s.CanBrowse ? Visibility.Visible : Visibility.Collapsed;
        _audio.Visibility = s.CanPlayAudio ? Visibility.Visible : Visibility.Collapsed;
        _audio.Content = Ui.Icon(s.AudioOn ? Glyph.Volume : Glyph.Mute, 16);
        ToolTipService.SetToolTip(_audio, L.T(s.AudioOn ? "Silenciar" : "Oír el sonido del otro equipo"));

        Layout();
        if (connected && Settings.FitRemoteResolution && !_fit.IsEnabled) _fit.Start();
    }

    // ------------------------------------------------------------- picture

    /// <summary>"fit" scales the picture into the window; otherwise one remote pixel is one screen
    /// pixel, with scrolling. Until the first frame the panel fills the window.</summary>
    private void Layout()
    {
        var known = _session.VideoSize is { W: > 0, H: > 0 };
        var fit = Settings.ViewMode == "fit" || !known;
        _scroll.HorizontalScrollBarVisibility = _scroll.VerticalScrollBarVisibility =
            fit ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
        var (w, h) = known ? _session.VideoSize : (_scroll.ActualWidth, _scroll.ActualHeight);
        var k = fit ? Math.Min(_scroll.ActualWidth / w, _scroll.ActualHeight / h) : 1 / (Content.XamlRoot?.RasterizationScale ?? 1);
        if (double.IsNaN(k)) return;
        _panel.Width = w * k;
        _panel.Height = h * k;
    }

    private void AttachOrResize()
    {
        if (_session.Renderer is not { } renderer || _panel.ActualWidth < 1 || _panel.ActualHeight < 1) return;
        var scale = _panel.XamlRoot.RasterizationScale;
        uint w = (uint)(_panel.ActualWidth * scale), h = (uint)(_panel.ActualHeight * scale);
        if (_attached) renderer.Resize(w, h);
        else
        {
            renderer.Attach((ulong)((WinRT.IWinRTObject)_panel).NativeObject.ThisPtr, w, h);
            _attached = true;
        }
        // A still screen sends nothing new: ask for a picture to fill the new surface.
        _session.AskKeyframe();
    }

    /// <summary>Asks the other end for the largest of its resolutions that fits in the window.</summary>
    private void FitResolution()
    {
        _fit.Stop();
        if (!Settings.FitRemoteResolution || !_session.CanSetResolution) return;
        var scale = Content.XamlRoot?.RasterizationScale ?? 1;
        var best = _session.RemoteResolutions
            .Where(r => r.width <= _scroll.ActualWidth * scale && r.height <= _scroll.ActualHeight * scale)
            .MaxBy(r => (ulong)r.width * r.height);
        if (best == null || _asked == (_session.DisplayId, best.width, best.height)) return;
        _asked = (_session.DisplayId, best.width, best.height);
        _session.SetResolution(best.width, best.height);
    }

    private void FillScreenMenu()
    {
        var s = _session;
        _screenMenu.Items.Clear();
        if (s.Displays.Length > 1)
        {
            foreach (var d in s.Displays)
            {
                var item = new RadioMenuFlyoutItem
                {
                    Text = $"{d.name} ({d.width} × {d.height})",
                    GroupName = "display",
                    IsChecked = d.id == s.DisplayId,
                    Icon = new FontIcon { Glyph = Glyph.Monitor },
                };
                item.Click += (_, _) => s.SelectDisplay(d.id);
                _screenMenu.Items.Add(item);
            }
            _screenMenu.Items.Add(new MenuFlyoutSeparator());
        }
        if (s.CanSetResolution)
        {
            var resolutions = new MenuFlyoutSubItem { Text = L.T("Resolución") };
            foreach (var r in s.RemoteResolutions)
            {
                var item = new RadioMenuFlyoutItem
                {
                    Text = $"{r.width} × {r.height}",
                    GroupName = "resolution",
                    IsChecked = (r.width, r.height) == s.VideoSize,
                };
                // A resolution chosen by hand stays: the window no longer picks one.
                item.Click += (_, _) =>
                {
                    Settings.FitRemoteResolution = false;
                    Settings.Save();
                    s.SetResolution(r.width, r.height);
                };
                resolutions.Items.Add(item);
            }
            var fit = new ToggleMenuFlyoutItem { Text = L.T("Ajustar la resolución a la ventana"), IsChecked = Settings.FitRemoteResolution };
            fit.Click += (_, _) =>
            {
                Settings.FitRemoteResolution = fit.IsChecked;
                Settings.Save();
                _asked = null;
                FitResolution();
            };
            _screenMenu.Items.Add(resolutions);
            _screenMenu.Items.Add(fit);
            _screenMenu.Items.Add(new MenuFlyoutSeparator());
        }
        foreach (var (mode, text) in new[] { ("fit", "Ajustar la imagen a la ventana"), ("actual", "Tamaño real") })
        {
            var item = new RadioMenuFlyoutItem { Text = L.T(text), GroupName = "view", IsChecked = (Settings.ViewMode == "fit") == (mode == "fit") };
            item.Click += (_, _) =>
            {
                Settings.ViewMode = mode;
                Settings.Save();
                Layout();
            };
            _screenMenu.Items.Add(item);
        }
    }

    private void ToggleFullScreen()
    {
        var full = AppWindow.Presenter.Kind != AppWindowPresenterKind.FullScreen;
        AppWindow.SetPresenter(full ? AppWindowPresenterKind.FullScreen : AppWindowPresenterKind.Default);
        _fullScreen.Content = Ui.Icon(full ? Glyph.BackToWindow : Glyph.FullScreen, 16);
        ToolTipService.SetToolTip(_fullScreen, L.T(full ? "Salir de pantalla completa" : "Pantalla completa"));
    }

    // --------------------------------------------------------------- input

    /// <summary>Moves, and the buttons with their click count, as fractions of the remote picture.</summary>
    private void OnPointer(object sender, PointerRoutedEventArgs e)
    {
        var point = e.GetCurrentPoint(_panel);
        var x = (float)Math.Clamp(point.Position.X / _panel.ActualWidth, 0, 1);
        var y = (float)Math.Clamp(point.Position.Y / _panel.ActualHeight, 0, 1);
        var kind = point.Properties.PointerUpdateKind;
        MouseButton? button = kind switch
        {
            PointerUpdateKind.LeftButtonPressed or PointerUpdateKind.LeftButtonReleased => MouseButton.Left,
            PointerUpdateKind.RightButtonPressed or PointerUpdateKind.RightButtonReleased => MouseButton.Right,
            PointerUpdateKind.MiddleButtonPressed or PointerUpdateKind.MiddleButtonReleased => MouseButton.Middle,
            _ => null,
        };
        if (button is not { } b)
        {
            _session.SendInput(new InputEvent.MouseMove(x, y));
            return;
        }
        var down = kind is PointerUpdateKind.LeftButtonPressed or PointerUpdateKind.RightButtonPressed or PointerUpdateKind.MiddleButtonPressed;
        if (down)
        {
            _scroll.Focus(FocusState.Pointer);
            _panel.CapturePointer(e.Pointer);
            var now = DateTime.UtcNow;
            _clicks = b == _lastButton && (now - _lastPress).TotalMilliseconds <= _doubleClickMs ? (byte)(_clicks + 1) : (byte)1;
            _lastButton = b;
            _lastPress = now;
        }
        else _panel.ReleasePointerCapture(e.Pointer);
        _session.SendInput(new InputEvent.MouseButton(b, down, x, y, _clicks));
        e.Handled = true;
    }

    private void OnKey(KeyRoutedEventArgs e, bool down)
    {
        var hid = RbClientMethods.HidFromWindowsScancode((ushort)e.KeyStatus.ScanCode, e.KeyStatus.IsExtendedKey);
        _session.SendInput(new InputEvent.Key(hid, down));
        e.Handled = _session.Controlling && _session.ControlAllowed;
    }

    /// <summary>The other end hands this sequence to its service, which alone may send it.</summary>
    private void SendCtrlAltDel()
    {
        ushort[] keys =
        [
            RbClientMethods.HidFromWindowsScancode(0x1D, false), // Ctrl
            RbClientMethods.HidFromWindowsScancode(0x38, false), // Alt
            RbClientMethods.HidFromWindowsScancode(0x53, true),  // Supr
        ];
        foreach (var key in keys) _session.SendInput(new InputEvent.Key(key, true));
        for (int i = keys.Length - 1; i >= 0; i--) _session.SendInput(new InputEvent.Key(keys[i], false));
    }

    // --------------------------------------------------------------- files

    private async void PickFiles()
    {
        var picker = new FileOpenPicker();
        picker.FileTypeFilter.Add("*");
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        var files = await picker.PickMultipleFilesAsync();
        if (files.Count > 0) SendFiles(files.Select(f => f.Path).ToArray());
    }

    private void SendFiles(string[] paths)
    {
        if (_session.SendFiles(paths) is { } error)
            _files.Message(InfoBarSeverity.Error, L.T("No se pueden enviar los archivos"), true, detail: L.T(error));
    }

    private static string Counted(string title, uint index, uint count) =>
        count > 1 ? L.F("{0} ({1} de {2})", title, index + 1, count) : title;

    private void OnFiles(ViewerSession.FilesResult? result)
    {
        if (_session.SendingFiles is { } p)
            _files.Progress(Counted(L.F("Enviando {0}", p.Name), p.Index, p.Count), p.Sent, p.Total);
        else if (result is { Error: { } error } failed)
            _files.Message(InfoBarSeverity.Error, L.F("Enviados {0} de {1} archivos", failed.Sent, failed.Count), false, detail: L.T(error));
        else if (result is { } done)
            _files.Message(InfoBarSeverity.Success,
                done.Sent == 1 ? L.T("Archivo enviado") : L.F("{0} archivos enviados", done.Sent), true);
        else _files.Hide();
    }

    private void OnDownload(ViewerSession.DownloadResult? result)
    {
        if (_session.Downloading is { } p)
        {
            _downloadName = p.Name;
            _download.Progress(Counted(L.F("Descargando {0}", p.Name), p.Index, p.Count), p.Received, p.Total);
        }
        else if (result is { Error: { } error } failed)
            _download.Message(InfoBarSeverity.Error, L.F("Descargados {0} de {1} archivos", failed.Received, failed.Count), false, detail: L.T(error));
        else if (result is { } done)
        {
            var folder = done.Folder ?? IncomingFiles.ForCurrentUser();
            string[] names = done.Received == 1 && _downloadName is { } name ? [name] : [];
            _download.Message(InfoBarSeverity.Success,
                done.Received == 1 ? L.T("Archivo descargado") : L.F("{0} archivos descargados", done.Received), true,
                Ui.Button("Abrir carpeta", (_, _) => IncomingFiles.Show(folder, names)));
        }
        else _download.Hide();
    }

    // --------------------------------------------------------------- sound

    private void OnAudio(string? error)
    {
        _error.Text = error is null ? "" : L.F("Sin sonido: {0}", L.T(error));
        Refresh();
    }
}
