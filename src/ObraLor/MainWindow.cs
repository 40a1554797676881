/*
 * Builds and refreshes the app's main window: this PC's ID and status, a field for connecting to
 * another ID, and a list of known machines. The constructor builds the control tree once through
 * Build and keeps the parts that change in fields. Refresh rewrites their text, colours, banners
 * and list from the shared AppModel. It runs on every Model.Changed, on every 30-second timer tick
 * and once at the end of the constructor. Each Refresh rebuilds the list from scratch through
 * DeviceRow and WithWake, so row handlers capture the device data of that moment. Closing is
 * cancelled and the window hidden unless AllowClose has been called first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.System;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Shapes;

namespace ObraLor;

/// <summary>
/// La ventana de la aplicación: el ID de este PC y la lista de sus equipos.
///
/// Cerrar la ventana solo la oculta: la escucha de conexiones sigue funcionando.
/// </summary>
internal sealed class MainWindow : Window
{
    /// <summary>
    /// All state is read from AppModel.Shared. The property is static so that the static helpers
    /// CanOfferWake and WithWake can use it too.
    /// </summary>
    private static AppModel Model => AppModel.Shared;

    /// <summary>
    /// These controls are kept as fields because Refresh, FormatTarget and ConnectToTarget rewrite
    /// them after Build has placed them in the tree.
    /// </summary>
    private readonly TextBlock _id;
    private readonly Ellipse _dot;
    private readonly TextBlock _status;
    private readonly StackPanel _audio;
    private readonly TextBox _target;
    private readonly TextBlock _error;
    private readonly StackPanel _list;
    private readonly TextBlock _listTitle;
    private readonly Button _account;
    /// <summary>
    /// Build stacks the three banners in this order between the header and the columns. Each one is
    /// shown or hidden only through IsOpen.
    /// </summary>
    private readonly InfoBar _update;
    private readonly InfoBar _service;
    private readonly InfoBar _claim;

    /// <summary>
    /// Set only by AllowClose and never reset. While it is false, the Closing handler turns every
    /// close into a hide.
    /// </summary>
    private bool _allowClose;
    /// <summary>
    /// Calls Refresh every 30 seconds, so the three-minute outdated-service check can trip even
    /// when the model raises no change.
    /// </summary>
    private readonly DispatcherTimer _serviceCheck;

    // Desde cuándo el servicio instalado es más antiguo que la app. Si sigue así unos
    // minutos (o el agente no está conectado), se avisa.
    private DateTime? _serviceOlderSince;

    public MainWindow()
    {
        // Placeholder shown until the host has an ID. Refresh puts the same text back whenever
        // RemoteId is null.
        _id = Ui.Text("··· ··· ···", 34, bold: true);
        _dot = Ui.Dot(Brand.Warning);
        _status = Ui.Caption(L.T("Conectando…"));

        _audio = Ui.Row(8,
            Ui.Icon(Glyph.Volume, 12),
            Ui.Caption(L.T("Se está enviando el sonido de este equipo")));

        // The 11-character limit matches the length of the three-group placeholder used for this
        // PC's ID. ConnectToTarget still requires exactly nine digits.
        _target = new TextBox { PlaceholderText = L.T("ID del otro equipo"), FontSize = 18, MaxLength = 11, MinWidth = 220 };
        _error = Ui.Text("", 12, false, Brand.Brush(Brand.Danger));

        _list = new StackPanel { Spacing = 4 };
        _listTitle = Ui.Text(L.T("Recientes"), 15, bold: true);

        _account = new Button();

        // Aviso de que hay una versión nueva; se puede cerrar a mano.
        _update = new InfoBar { IsOpen = false, Severity = InfoBarSeverity.Informational, IsClosable = true };

        // Avisa de que el servicio instalado es más antiguo que la app.
        _service = new InfoBar
        {
            IsOpen = false,
            Severity = InfoBarSeverity.Warning,
            IsClosable = false,
            Title = L.T("El servicio de ObraLor está desactualizado"),
        };

        // Este equipo no está en la cuenta con la que se ha iniciado sesión. Se dice y,
        // cuando se puede, se arregla con un clic.
        _claim = new InfoBar
        {
            IsOpen = false,
            Severity = InfoBarSeverity.Warning,
            IsClosable = false,
            Title = L.T("Este equipo no está en tu cuenta"),
        };

        _serviceCheck = new DispatcherTimer { Interval = TimeSpan.FromSeconds(30) };

        Title = "ObraLor";
        SystemBackdrop = new MicaBackdrop();   // Mica: el fondo translúcido de Windows 11
        Ui.SetIcon(this);
        Content = Build();
        Ui.Resize(this, 940, 600);
        Ui.Center(this);

        // Unless AllowClose has run, the close is cancelled and the AppWindow is hidden. The
        // window object and its subscriptions stay alive for ShowAndFocus.
        AppWindow.Closing += (_, e) =>
        {
            if (_allowClose) return;
            e.Cancel = true;
            AppWindow.Hide();
        };

        // Model changes call Refresh directly. The update notice is wrapped in Model.Ui before it
        // touches the banner.
        Model.Changed += Refresh;
        Updater.Available += version => Model.Ui(() => ShowUpdate(version));
        _serviceCheck.Tick += (_, _) => Refresh();
        _serviceCheck.Start();
        // First pass, so the window reflects the current state before any event or tick arrives.
        Refresh();
    }

    /// <summary>
    /// Call this before a real close; from then on the Closing handler lets it through.
    /// </summary>
    public void AllowClose() => _allowClose = true;

    /// <summary>
    /// Show brings back a window hidden by the Closing handler, and Activate brings it to the
    /// front.
    /// </summary>
    public void ShowAndFocus()
    {
        AppWindow.Show();
        Activate();
    }

    private UIElement Build()
    {
        // Content.XamlRoot is read at click time, when Content has already been set by the
        // constructor.
        _account.Click += (_, _) => AccountDialog.Show(Content.XamlRoot);

        var settings = Ui.IconButton(Glyph.Settings, "Ajustes", (_, _) => SettingsDialog.Show(Content.XamlRoot));

        // Four columns: logo and name in the first auto column, a star column that pushes the rest
        // right, then the account and settings buttons in columns 2 and 3.
        var brand = new Grid { ColumnSpacing = 8 };
        brand.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        brand.ColumnDefinitions.Add(new ColumnDefinition());
        brand.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        brand.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var name = Ui.Row(10,
            new Microsoft.UI.Xaml.Controls.Image
            {
                Width = 28,
                Height = 28,
                Source = new BitmapImage(new Uri(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "AppIcon.png"))),
            },
            Ui.Text("ObraLor", 20, bold: true));
        name.VerticalAlignment = VerticalAlignment.Center;
        brand.Children.Add(name);
        Microsoft.UI.Xaml.Controls.Grid.SetColumn(_account, 2);
        Microsoft.UI.Xaml.Controls.Grid.SetColumn(settings, 3);
        brand.Children.Add(_account);
        brand.Children.Add(settings);

        // El ID, grande. Un clic en el botón lo copia.
        var copy = Ui.IconButton(Glyph.Copy, "Copiar ID", (_, _) => CopyId());
        copy.VerticalAlignment = VerticalAlignment.Center;

        var mine = Ui.Card(Ui.Stack(6,
            Ui.Caption("ID de este equipo"),
            Ui.Row(8, _id, copy),
            Ui.Row(8, _dot, _status),
            _audio,
            Ui.Caption("Da este número a quien quieras que se conecte. Tendrás que aceptar cada conexión.")));

        _target.TextChanged += (_, _) => FormatTarget();
        _target.KeyDown += (_, e) => { if (e.Key == VirtualKey.Enter) ConnectToTarget(); };

        var go = Ui.AccentButton("Conectar", (_, _) => ConnectToTarget());
        go.VerticalAlignment = VerticalAlignment.Bottom;

        var connect = Ui.Card(Ui.Stack(10,
            Ui.Text("Conectar a otro equipo", 15, bold: true),
            Ui.Row(8, _target, go),
            _error));

        var left = Ui.Stack(16, mine, connect);

        var right = Ui.Card(Ui.Stack(10, _listTitle,
            new ScrollViewer { Content = _list, MaxHeight = 400 }), 16);
        right.VerticalAlignment = VerticalAlignment.Top;

        // Dos columnas: a la izquierda el ID de este equipo y la conexión a otro;
        // a la derecha los equipos que ya conoce: los de su cuenta y los recientes.
        var columns = new Grid { ColumnSpacing = 16 };
        // Two star columns of weight 1 split the available width equally between the left stack
        // and the list card.
        columns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        columns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        columns.Children.Add(left);
        Grid.SetColumn(right, 1);
        columns.Children.Add(right);

        // The whole page sits in one ScrollViewer, so it can still scroll when the window is
        // smaller than the 940×600 it opens at.
        return new ScrollViewer
        {
            Content = Ui.Stack(18, brand, _update, _service, _claim, columns),
            Padding = new Thickness(28, 20, 28, 28),
        };
    }

    private void Refresh()
    {
        var host = Model.Host;

        // Keeps the UTC time the outdated service was first seen, and resets to null once it is no
        // longer installed or no longer older. If it is first seen at time T, ticks at T+30s and
        // T+2m keep T rather than restarting the count.
        _serviceOlderSince = ServiceSetup.IsInstalled() && ServiceSetup.IsOlderThanApp()
            ? _serviceOlderSince ?? DateTime.UtcNow
            : null;

        // Stuck means an outdated service plus either an agent that is not connected (immediately)
        // or more than three minutes since first seen. With a connected agent it trips on the
        // first Refresh after T+3m, at the latest the next 30-second tick.
        var stuck = _serviceOlderSince is { } since
            && (host is AgentClient { Connected: false } || DateTime.UtcNow - since > TimeSpan.FromMinutes(3));

        if (stuck)
        {
            // The message depends on whether the agent is disconnected (this PC unreachable) or
            // only lagging behind (unattended access lacks improvements).
            _service.Message = host is AgentClient { Connected: false }
                ? L.F("Este equipo tiene la versión {0} del servicio y la app es la {1}. Actualízalo para que este equipo vuelva a estar disponible.",
                      ServiceSetup.InstalledVersion(), AppInfo.Version)
                : L.F("El acceso desatendido sigue con la versión {0} y la app ya es la {1}. Actualízalo para tener también ahí las últimas mejoras.",
                      ServiceSetup.InstalledVersion(), AppInfo.Version);

            // The button is created once and reused on later Refreshes, so its click handler is
            // attached only once. It stays disabled while UpdateService runs, and any returned
            // error replaces the message.
            if (_service.ActionButton is null)
            {
                _service.ActionButton = Ui.AccentButton("Actualizar el servicio", async (btn, _) =>
                {
                    ((Button)btn).IsEnabled = false;
                    var error = await Model.UpdateService();

                    ((Button)btn).IsEnabled = true;
                    if (error is not null) _service.Message = L.T(error);
                });
            }

            _service.IsOpen = true;
        }
        else
        {
            _service.IsOpen = false;
        }

        // Si este equipo falta en la cuenta se dice el motivo, con la acción que lo
        // arregla: mejorar el plan o volver a intentarlo.
        if (Model.SignedIn && Model.ClaimProblem is { } claimProblem)
        {
            _claim.Message = L.T(claimProblem);
            // Both branches build a new button on every Refresh while the problem lasts. Upgrade
            // opens the billing page. Retry claims this PC and then reloads the device list, and
            // any exception is discarded.
            _claim.ActionButton = Model.ClaimNeedsUpgrade
                ? Ui.AccentButton("Mejorar plan", async (_, _) => await Windows.System.Launcher.LaunchUriAsync(Model.BillingPage))
                : Ui.Button("Reintentar", async (_, _) =>
                  {
                      try
                      {
                          await Model.ClaimThisPc();
                          await Model.RefreshDevices();
                      }
                      catch { }
                  });
            _claim.IsOpen = true;
        }
        else
        {
            _claim.IsOpen = false;
        }

        // The ID is shown formatted. The switch below then picks the dot colour and status text
        // from host.State; states other than Online, Sharing and Offline show a startup error if
        // there is one, or "Conectando…". Online distinguishes an agent off the console, a service
        // host, and an ordinary one.
        _id.Text = host.RemoteId is not null ? RemoteIdFormat.Format(host.RemoteId) : "··· ··· ···";

        (_dot.Fill, _status.Text) = host.State switch
        {
            HostStatus.Online => (Brand.Brush(Brand.Online),
                host is AgentClient { OnConsole: false }
                    ? L.T("Listo · se comparte la pantalla física del equipo, no esta sesión de Escritorio remoto")
                    : host.IsService ? L.T("Listo · acceso desatendido activado") : L.T("Listo para recibir conexiones")),
            HostStatus.Sharing => (Brand.Brush(Brand.Accent), L.F("{0} está viendo este equipo", host.ViewerLabel ?? L.T("Alguien"))),
            HostStatus.Offline => (Brand.Brush(Brand.Danger), L.T(host.StatusMessage ?? "Sin conexión")),
            _ => (Brand.Brush(Brand.Warning), L.T(Model.StartupError ?? "Conectando…")),
        };

        // The audio notice shows only while sharing and sending sound, never in any other state.
        _audio.Visibility = host.State == HostStatus.Sharing && host.AudioSending ? Visibility.Visible : Visibility.Collapsed;

        // The account button shows the user's name if it is non-empty, else the email, and
        // "Iniciar sesión" when there is no user.
        _account.Content = Ui.Row(6,
            Ui.Icon(Glyph.Contact, 14),
            Ui.Text(Model.User?.Name is { Length: > 0 } ? Model.User.Name : Model.User?.Email ?? "Iniciar sesión", 14));

        // The list is emptied and rebuilt on every Refresh, so rows never carry stale state
        // between passes.
        _list.Children.Clear();

        if (Model.SignedIn)
        {
            _listTitle.Text = L.T("Mis equipos");
            // This PC is left out of its own account list by comparing RemoteId.
            var others = Model.MyDevices.Where(d => d.RemoteId != host.RemoteId).ToArray();

            if (others.Length == 0)
                _list.Children.Add(Ui.Caption("Inicia sesión con tu cuenta en tus otros equipos y aparecerán aquí para entrar con un clic."));

            foreach (var device in others)
                _list.Children.Add(DeviceRow(device.Name, device.RemoteId, device.Online == true, device.Platform, device: device));
        }
        else
        {
            _listTitle.Text = L.T("Recientes");

            if (Model.Settings.Recents.Count == 0)
                _list.Children.Add(Ui.Caption("Aquí aparecerán los equipos a los que te conectes. Inicia sesión para tener siempre a mano los tuyos y entrar sin que nadie tenga que aceptar."));
        }

        // Recents appear whenever signed out, and when signed in only if there are any, then under
        // their own subheading. Take(6) caps them at six rows.
        if (!Model.SignedIn || Model.Settings.Recents.Count > 0)
        {
            if (Model.SignedIn)
                _list.Children.Add(Ui.Text("Recientes", 13, bold: true));

            foreach (var recent in Model.Settings.Recents.Take(6))
                _list.Children.Add(DeviceRow(recent.Name, recent.RemoteId, null, null, forget: true));
        }
    }

    /// <summary>
    /// Builds one clickable row that connects to remoteId. Pass device for an account machine
    /// (rename, wake and context menu) or forget for a recent, not both.
    /// </summary>
    private UIElement DeviceRow(string? name, string remoteId, bool? online, string? platform, bool forget = false, Device? device = null)
    {
        var row = new Grid { ColumnSpacing = 10, Padding = new Thickness(10, 8, 10, 8) };
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new ColumnDefinition());
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        // Only the exact platform string "macos" gets the laptop glyph; null and any other value
        // get the PC glyph.
        var icon = Ui.Icon(platform == "macos" ? Glyph.Laptop : Glyph.Pc, 20);
        icon.VerticalAlignment = VerticalAlignment.Center;
        row.Children.Add(icon);

        // Pinchando en el nombre se cambia ahí mismo: el clic lo recibe el botón de la
        // fila, así que se apunta dónde se ha pinchado.
        var title = Ui.Text(name ?? L.F("Equipo {0}", RemoteIdFormat.Format(remoteId)), 14, bold: true);
        title.HorizontalAlignment = HorizontalAlignment.Left;

        var text = Ui.Stack(0, title, Ui.Caption(RemoteIdFormat.Format(remoteId)));
        Grid.SetColumn(text, 1);
        row.Children.Add(text);

        // The status column exists only when online is known, which in Refresh means account rows.
        if (online is { } isOnline)
        {
            var status = Ui.Row(6, Ui.Dot(isOnline ? Brand.Online : Windows.UI.Color.FromArgb(255, 150, 150, 150), 8), Ui.Caption(isOnline ? "En línea" : "Desconectado"));
            status.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetColumn(status, 2);
            row.Children.Add(status);
        }

        // The whole row is the content of a transparent, borderless button stretched to full
        // width, so a click anywhere on it connects.
        var button = new Button { Content = row, HorizontalAlignment = HorizontalAlignment.Stretch };
        button.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        button.Background = new SolidColorBrush(Colors.Transparent);
        button.BorderThickness = new Thickness(0);
        ToolTipService.SetToolTip(button, L.T("Conectar"));

        // Set on pointer press and consumed by the next Click, telling that Click whether the
        // press landed on the title.
        var onName = false;

        if (device is not null)
        {
            ToolTipService.SetToolTip(title, L.T("Haz clic para cambiar el nombre"));
            // The final true (handledEventsToo) is needed because Button handles PointerPressed
            // itself. Without it, this handler would never see the press.
            button.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler((_, e) => onName = ReferenceEquals(e.OriginalSource, title)), true);
        }

        button.Click += (_, _) =>
        {
            // The flag is read and cleared at once, so a later click elsewhere on the row connects
            // instead of renaming.
            var rename = onName;
            onName = false;

            if (rename && device is not null)
            {
                _ = RenameDevice(device);
                return;
            }

            Model.Connect(remoteId, name);
        };

        // Right-click menu for account machines: connect, wake when CanOfferWake allows (disabled
        // while already waking), rename and copy the formatted ID.
        if (device is not null)
        {
            var menu = new MenuFlyout();
            var go = new MenuFlyoutItem { Text = L.T("Conectar"), Icon = new FontIcon { Glyph = Glyph.Pc } };
            go.Click += (_, _) => Model.Connect(remoteId, name);
            menu.Items.Add(go);

            if (CanOfferWake(device))
            {
                var wake = new MenuFlyoutItem { Text = L.T("Encender"), Icon = new FontIcon { Glyph = Glyph.Power }, IsEnabled = !Model.IsWaking(device) };
                wake.Click += (_, _) => Model.Wake(device);
                menu.Items.Add(wake);
            }

            var rename = new MenuFlyoutItem { Text = L.T("Cambiar nombre…"), Icon = new FontIcon { Glyph = Glyph.Rename } };
            rename.Click += (_, _) => _ = RenameDevice(device);
            var copy = new MenuFlyoutItem { Text = L.T("Copiar ID"), Icon = new FontIcon { Glyph = Glyph.Copy } };
            copy.Click += (_, _) =>
            {
                var package = new DataPackage();
                package.SetText(RemoteIdFormat.Format(remoteId));
                Clipboard.SetContent(package);
            };
            menu.Items.Add(rename);
            menu.Items.Add(copy);
            button.ContextFlyout = menu;
        }

        // Assigning ContextFlyout here replaces the device menu, which is why a row takes device
        // or forget but not both.
        if (forget)
        {
            var menu = new MenuFlyout();
            var item = new MenuFlyoutItem { Text = L.T("Quitar de recientes"), Icon = new FontIcon { Glyph = Glyph.Delete } };
            item.Click += (_, _) => Model.ForgetRecent(remoteId);
            menu.Items.Add(item);
            button.ContextFlyout = menu;
        }

        // Only account rows go through WithWake.
        return device is null ? button : WithWake(button, device);
    }

    /// Se ofrece encenderlo si no está en línea y se puede despertar, o si ya se está despertando.
    private static bool CanOfferWake(Device device) =>
        device.Online != true && (device.CanWake || Model.IsWaking(device));

    /// <summary>
    /// Returns the row unchanged when there is neither a wake option nor a note. Otherwise it adds
    /// a wake button column beside the row and/or a note under it. For example, an offline machine
    /// that cannot wake but has a note gets a one-column grid with the note below.
    /// </summary>
    private static UIElement WithWake(Button row, Device device)
    {
        var note = Model.WakeNoteFor(device);
        if (!CanOfferWake(device) && note is null) return row;

        var inner = new Grid { ColumnSpacing = 4 };
        inner.ColumnDefinitions.Add(new ColumnDefinition());
        inner.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        inner.Children.Add(row);

        if (CanOfferWake(device))
        {
            // While waking, the button shows a spinner and "Encendiendo…" and is disabled, so a
            // second wake cannot be started from here.
            var waking = Model.IsWaking(device);

            var wake = new Button
            {
                Content = waking
                    ? Ui.Row(8, new ProgressRing { IsActive = true, Width = 16, Height = 16 }, Ui.Text("Encendiendo…", 14))
                    : Ui.Row(8, Ui.Icon(Glyph.Power, 14), Ui.Text("Encender", 14)),
                IsEnabled = !waking,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 6, 0),
            };
            ToolTipService.SetToolTip(wake, L.T("Lo enciende otro de tus equipos de su misma red"));
            wake.Click += (_, _) => Model.Wake(device);
            Grid.SetColumn(wake, 1);
            inner.Children.Add(wake);
        }

        // With no note, the grid holding the row and wake button is the result.
        if (note is null) return inner;

        // En rojo si falló; si no, en gris.
        var text = Ui.Text(note.Text, 12, false, note.Error ? Brand.Brush(Brand.Danger) : Ui.Secondary, true);
        text.Margin = new Thickness(10, 0, 10, 6);
        return Ui.Stack(0, inner, text);
    }

    /// Formatea el ID según se teclea.
    private void FormatTarget()
    {
        // Setting Text raises TextChanged again, but the second pass formats to the same string
        // and stops there. The caret is moved to the end because replacing the text would
        // otherwise reposition it. Any edit also clears the error line.
        var formatted = RemoteIdFormat.Format(_target.Text);
        if (formatted != _target.Text)
        {
            _target.Text = formatted;
            _target.SelectionStart = formatted.Length;
        }
        _error.Text = "";
    }

    private void ConnectToTarget()
    {
        // Only the digits are checked, so typed separators or spaces do not count toward the nine.
        var digits = RemoteIdFormat.Digits(_target.Text);

        if (digits.Length != 9)
        {
            _error.Text = L.T("El ID tiene 9 dígitos");
            return;
        }

        // Connecting to one's own ID is refused before Model.Connect is called.
        if (digits == Model.Host.RemoteId)
        {
            _error.Text = L.T("Ese es el ID de este mismo equipo");
            return;
        }

        Model.Connect(digits);
        // The field is cleared only after a connection has been requested; on an error the typed
        // ID stays for correction.
        _target.Text = "";
    }

    private void CopyId()
    {
        // Does nothing until the host has an ID; otherwise copies it in the same formatted form as
        // shown.
        var id = Model.Host.RemoteId;
        if (id is null) return;

        var package = new DataPackage();
        package.SetText(RemoteIdFormat.Format(id));
        Clipboard.SetContent(package);
    }

    private void ShowUpdate(string version)
    {
        // Each call overwrites the title and action button, so the latest version wins. A banner
        // closed by hand is reopened by the next notice.
        _update.Title = L.F("ObraLor {0} está lista", version);
        _update.Message = L.T("Reinicia la app para usar la nueva versión.");
        _update.ActionButton = Ui.AccentButton("Reiniciar y actualizar", (_, _) => Updater.ApplyAndRestart());
        _update.IsOpen = true;
    }

    /// Cambia el nombre de un equipo de la cuenta.
    private async Task RenameDevice(Device device)
    {
        // The 80-character limit applies only to typing in this box; the current name is shown as
        // the starting text.
        var box = new TextBox
        {
            Header = L.T("Nombre del equipo"),
            Text = device.Name,
            MaxLength = 80,
        };
        // El foco primero y después la selección.
        box.Loaded += (_, _) =>
        {
            box.Focus(FocusState.Programmatic);
            box.SelectAll();
        };

        var error = Ui.Text("", 12, foreground: Brand.Brush(Brand.Danger));

        var d = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = L.T("Cambiar nombre"),
            Content = Ui.Stack(12, Ui.Caption(L.T("Así aparecerá en el panel y en tus otros equipos.")), box, error),
            PrimaryButtonText = L.T("Guardar"),
            CloseButtonText = L.T("Cancelar"),
            DefaultButton = ContentDialogButton.Primary,
        };

        // The deferral keeps the dialog waiting for this async handler. Cancel is set first, so an
        // empty name or a failed save keeps it open, and only success clears Cancel. The finally
        // block re-enables Save and completes the deferral on every path, including the early
        // return for an empty name.
        d.PrimaryButtonClick += async (d, args) =>
        {
            var deferral = args.GetDeferral();
            args.Cancel = true;   // se cierra solo si ha ido bien
            error.Text = "";
            d.IsPrimaryButtonEnabled = false;

            try
            {
                // A name of only spaces is rejected, but the text is sent to Rename untrimmed.
                if (box.Text.Trim().Length == 0) { error.Text = L.T("Escribe un nombre"); return; }
                await Model.Rename(device, box.Text);
                args.Cancel = false;
            }
            catch (ApiException e) { error.Text = e.Message; }
            catch { error.Text = L.T("No se ha podido cambiar el nombre"); }
            finally
            {
                d.IsPrimaryButtonEnabled = true;
                deferral.Complete();
            }
        };

        // Returns when the dialog closes, whether saved or cancelled; the caller discards the
        // task.
        await d.ShowAsync();
    }
}
