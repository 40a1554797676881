/*
 * Shows a modal ContentDialog for browsing the host's shared folder through a ViewerSession and
 * downloading chosen files. Each navigation calls Browse, stores the returned request id in
 * _pending, and then waits for a Listing event with that id; replies carrying any other id are
 * dropped. Rows carry their RemoteEntry in Tag, and the selection handlers read it back to drive
 * the Download button and the summary line. Run subscribes to the session events for as long as
 * the dialog is shown, and the dialog hides itself once the session leaves Connected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using uniffi.rb_client;
using Windows.System;

namespace ObraLor;

/// Browser for the host's shared folder.
///
/// Leaving the Connected state closes the dialog.
internal sealed class RemoteFilesDialog
{
    /// <summary>
    /// Process-wide guard so a second Show call cannot stack another dialog on top of an open one.
    /// </summary>
    static bool _open;

    /// Opens the dialog at path and returns the folder it ends up in.
    public static async Task<string> Show(XamlRoot root, ViewerSession session, string path)
    {
        // While a dialog is open, the caller gets its own path back and nothing is shown.
        if (_open) return path;
        // The finally block clears the flag even when Run throws, so later calls can open the
        // dialog again.
        _open = true;
        try
        {
            var dialog = new RemoteFilesDialog(root, session, path);
            return await dialog.Run();
        }
        finally { _open = false; }
    }

    readonly ViewerSession _session;
    readonly ContentDialog _dialog;
    readonly BreadcrumbBar _crumbs;
    readonly Button _up;
    readonly ListView _list;
    readonly ProgressRing _ring;
    readonly TextBlock _status;
    readonly TextBlock _selection;
    readonly TextBlock _error;
    /// <summary>
    /// Label used as the first breadcrumb item, which stands for the empty path.
    /// </summary>
    readonly string _root;

    /// <summary>
    /// Current folder relative to the share, with "" as the root and segments joined by '/'.
    /// </summary>
    string _path;

    /// Request id of the listing currently being loaded, if any. Replies
    /// for anything else are navigation we already left behind.
    uint? _pending;

    RemoteFilesDialog(XamlRoot root, ViewerSession session, string path)
    {
        _crumbs = new BreadcrumbBar { VerticalAlignment = VerticalAlignment.Center };
        _list = new ListView
        {
            SelectionMode = ListViewSelectionMode.Multiple,
            Height = 380,
        };
        _ring = new ProgressRing { IsActive = true, Width = 28, Height = 28, Visibility = Visibility.Collapsed };
        _status = Ui.Text("", 14, bold: false, Ui.Secondary, center: true);
        _selection = Ui.Caption("");
        _error = Ui.Text("", 12, bold: false, Brand.Brush(Brand.Danger), center: true);

        _session = session;
        _path = path;
        // An empty root name from the session falls back to a localized generic label.
        _root = string.IsNullOrEmpty(session.BrowseRootName) ? L.T("Carpeta compartida") : session.BrowseRootName;

        _up = Ui.IconButton(Glyph.Up, "Arriba", (_, _) => GoUp());
        AutomationProperties.SetName(_up, L.T("Arriba"));
        // Item 0 is the root, so Take(e.Index) keeps the segments before the clicked item.
        // Example: with path "a/b/c" and "b" (index 2) clicked, Take(2) gives "a/b", and clicking
        // the root gives "".
        _crumbs.ItemClicked += (_, e) => Open(string.Join('/', Segments(_path).Take(e.Index)));

        var nav = new Grid { ColumnSpacing = 8 };
        nav.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        nav.ColumnDefinitions.Add(new ColumnDefinition());
        nav.Children.Add(_up);
        Grid.SetColumn(_crumbs, 1);
        nav.Children.Add(_crumbs);

        _list.SelectionChanged += (_, _) => RefreshSelection();
        _list.KeyDown += OnKeyDown;

        _status.TextAlignment = TextAlignment.Left;
        _status.MaxWidth = 420;
        var notice = Ui.Stack(12, _ring, _status);
        notice.HorizontalAlignment = HorizontalAlignment.Center;
        notice.VerticalAlignment = VerticalAlignment.Center;
        _ring.HorizontalAlignment = HorizontalAlignment.Center;

        var holder = new Grid
        {
            CornerRadius = new CornerRadius(6),
            BorderThickness = new Thickness(1),
            BorderBrush = Brand.Resource("CardStrokeColorDefaultBrush"),
            Background = Brand.Resource("CardBackgroundFillColorDefaultBrush"),
        };
        holder.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        holder.RowDefinitions.Add(new RowDefinition());
        // The header goes through the same Columns layout as the rows, so its captions line up
        // with the row cells.
        var head = Columns(Ui.Caption(""), Ui.Caption("Nombre"), Ui.Caption("Tamaño"), Ui.Caption("Modificado"));
        head.Padding = new Thickness(16, 8, 16, 6);
        holder.Children.Add(head);
        Grid.SetRow(_list, 1);
        holder.Children.Add(_list);
        // The notice shares row 1 with the list and draws over it for the spinner, errors and the
        // empty-folder message.
        Grid.SetRow(notice, 1);
        holder.Children.Add(notice);

        var content = new StackPanel { Spacing = 10, Width = 720 };
        content.Children.Add(nav);
        content.Children.Add(holder);
        content.Children.Add(_selection);
        content.Children.Add(_error);

        _dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = L.T("Archivos del otro equipo"),
            Content = content,
            PrimaryButtonText = L.T("Descargar"),
            CloseButtonText = L.T("Cerrar"),
            IsPrimaryButtonEnabled = false,
        };
        _dialog.Resources["ContentDialogMaxWidth"] = 820d;
        // Download returns an error string or null. On null, or with no files selected, the
        // handler returns and the dialog closes. On an error, Cancel keeps the dialog open and
        // shows the message.
        _dialog.PrimaryButtonClick += (_, args) =>
        {
            var paths = SelectedFiles().Select(e => Join(_path, e.name)).ToArray();
            if (paths.Length == 0 || _session.Download(paths) is not { } err) return;
            args.Cancel = true;
            _error.Text = L.T(err);
        };
    }

    /// <summary>
    /// The handlers are attached before the first Open, so a fast reply cannot be missed, and they
    /// are detached in finally. Run returns the last folder opened, even when its listing failed.
    /// </summary>
    async Task<string> Run()
    {
        _session.Listing += OnListing;
        _session.Changed += OnSessionChanged;
        try
        {
            Open(_path);
            await _dialog.ShowAsync();
            return _path;
        }
        finally
        {
            _session.Listing -= OnListing;
            _session.Changed -= OnSessionChanged;
        }
    }

    void OnSessionChanged()
    {
        // Any state other than Connected hides the dialog, which completes ShowAsync in Run.
        if (_session.State != ViewerSession.Status.Connected)
        {
            _dialog.Hide();
        }
    }

    // ---------- navigation ----------

    static string[] Segments(string path) => path.Split('/', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>
    /// Keeps the root "" from adding a leading slash: Join("", "x") is "x" and Join("a", "x") is
    /// "a/x".
    /// </summary>
    static string Join(string folder, string name) => folder.Length > 0 ? $"{folder}/{name}" : name;

    void Open(string path)
    {
        // The breadcrumbs, Up button and list are reset before the request goes out, so the old
        // folder's rows never stay on screen.
        _path = path;
        _crumbs.ItemsSource = new[] { _root }.Concat(Segments(path)).ToList();
        _up.IsEnabled = path.Length > 0;
        _list.Items.Clear();
        _error.Text = "";

        // Overwriting _pending makes any reply still in flight for an earlier folder stale. Null
        // means there was no session to send the request to.
        _pending = _session.Browse(path);
        if (_pending is null)
        {
            ShowStatus(L.T("No hay ninguna sesión abierta"));
            return;
        }
        _ring.Visibility = Visibility.Visible;
        _status.Visibility = Visibility.Collapsed;
        // Called while _pending is set, this keeps Download disabled until the listing arrives.
        RefreshSelection();
    }

    void GoUp()
    {
        if (_path.Length == 0) return;
        // Drops the last segment: "a/b" becomes "a", and "a" becomes the root "".
        var i = _path.LastIndexOf('/');
        Open(i < 0 ? "" : _path[..i]);
    }

    // ---------- listings ----------

    void OnListing(uint req, string path, RemoteEntry[] entries, string error)
    {
        // Once _pending is null, every reply fails this check, including duplicates of one already
        // handled.
        if (req != _pending) return;
        _pending = null;
        _ring.Visibility = Visibility.Collapsed;

        // An error takes priority over the entries, and no rows are added.
        if (error is not null)
        {
            ShowStatus(L.T(error));
            return;
        }
        foreach (var e in entries) _list.Items.Add(Row(e));
        if (entries.Length == 0) ShowStatus(L.T("Esta carpeta está vacía"));
        else _status.Visibility = Visibility.Collapsed;

        // Focus moves to the list so Enter and Backspace work without a click.
        if (_list.Items.Count > 0) _list.Focus(FocusState.Programmatic);
        RefreshSelection();
    }

    void ShowStatus(string text)
    {
        _ring.Visibility = Visibility.Collapsed;
        _status.Text = text;
        _status.Visibility = Visibility.Visible;
    }

    void OnKeyDown(object sender, KeyRoutedEventArgs e)
    {
        // Enter opens a folder only when exactly one item is selected and its entry is a
        // directory. Otherwise the key is left unhandled.
        if (e.Key == VirtualKey.Enter && _list.SelectedItems.Count == 1 &&
            (_list.SelectedItem as FrameworkElement)?.Tag is RemoteEntry { dir: true } dir)
        {
            Open(Join(_path, dir.name));
            e.Handled = true;
        }
        else if (e.Key == VirtualKey.Back)
        {
            // Backspace is always marked handled. At the root, GoUp does nothing.
            GoUp();
            e.Handled = true;
        }
    }

    // ---------- rows ----------

    static Grid Columns(UIElement icon, UIElement name, UIElement size, UIElement modified)
    {
        // Fixed widths of 20, 80 and 140 for icon, size and date, and the name takes the remaining
        // space. Each cell must be a FrameworkElement, or the casts below throw.
        var g = new Grid { ColumnSpacing = 12 };
        g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
        g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
        g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(140) });
        for (int i = 0; i < 4; i++)
        {
            Grid.SetColumn((FrameworkElement)new UIElement[] { icon, name, size, modified }[i], i);
            ((FrameworkElement)new UIElement[] { icon, name, size, modified }[i]).VerticalAlignment = VerticalAlignment.Center;
            g.Children.Add(new UIElement[] { icon, name, size, modified }[i]);
        }
        // Right-aligning the size keeps the numbers lined up by their last digit.
        if (size is TextBlock tb) tb.TextAlignment = TextAlignment.Right;
        return g;
    }

    Grid Row(RemoteEntry e)
    {
        var icon = Ui.Icon(e.dir ? Glyph.Folder : Glyph.Document, 16);
        if (e.dir) icon.Foreground = Brand.Brush(Brand.Accent);
        var name = new TextBlock { Text = e.name, TextTrimming = TextTrimming.CharacterEllipsis };
        // The full name is always one hover away.
        ToolTipService.SetToolTip(name, e.name);
        // Folders show an empty size cell.
        var size = new TextBlock { Text = e.dir ? "" : SessionWindow.Bytes(e.size), Foreground = Ui.Secondary };
        var modified = new TextBlock { Text = Date(e.modified), Foreground = Ui.Secondary };

        var row = Columns(icon, name, size, modified);
        // Selected reads the entry back from Tag, so each row must keep it.
        row.Tag = e;
        row.Padding = new Thickness(0, 6, 0, 6);
        // Without a background the row has no hit area to trigger a double tap on.
        row.Background = new SolidColorBrush(Colors.Transparent);
        AutomationProperties.SetName(row, e.name);
        // Only folder rows respond to a double tap, and they open that folder.
        if (e.dir) row.DoubleTapped += (_, _) => Open(Join(_path, e.name));
        return row;
    }

    /// Locale short date and time, in the machine's own timezone.
    static string Date(ulong unixSeconds)
    {
        // A timestamp of 0 shows as blank, and so does a value outside DateTimeOffset's range.
        if (unixSeconds == 0) return "";
        try
        {
            var at = DateTimeOffset.FromUnixTimeSeconds((long)unixSeconds).LocalDateTime;
            return at.ToString("g", CultureInfo.CurrentCulture);
        }
        catch (ArgumentOutOfRangeException) { return ""; }
    }

    /// <summary>
    /// Items are row Grids. Any item without a RemoteEntry tag is skipped.
    /// </summary>
    IEnumerable<RemoteEntry> Selected() =>
        _list.SelectedItems.OfType<FrameworkElement>().Select(f => f.Tag).OfType<RemoteEntry>();

    /// <summary>
    /// Folders can be selected but never downloaded, so they are filtered out here.
    /// </summary>
    RemoteEntry[] SelectedFiles() => Selected().Where(e => !e.dir).ToArray();

    void RefreshSelection()
    {
        var files = SelectedFiles();
        // Download stays disabled while a listing is pending, because the selection belongs to
        // rows of a folder that is being replaced.
        _dialog.IsPrimaryButtonEnabled = files.Length > 0 && _pending is null;
        // Three messages: file count and total size when files are selected, a hint that folders
        // are not downloaded when only folders are selected, and instructions when nothing is
        // selected. Example: files of 100 and 250 bytes give Bytes(350) in the plural message.
        if (files.Length > 0)
        {
            var total = SessionWindow.Bytes(files.Aggregate(0UL, (sum, e) => sum + e.size));
            _selection.Text = files.Length == 1
                ? L.F("1 archivo seleccionado ({0})", total)
                : L.F("{0} archivos seleccionados ({1})", files.Length, total);
        }
        else if (Selected().Any()) _selection.Text = L.T("Las carpetas no se descargan: ábrelas y elige sus archivos.");
        else _selection.Text = L.T("Elige los archivos que quieras descargar. Se guardan en Descargas › ObraLor.");
    }
}
