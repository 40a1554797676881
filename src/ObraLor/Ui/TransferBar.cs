/*
 * Drives one reusable InfoBar that switches between a cancellable progress view and a closable
 * message, collapsing its Box whenever the bar closes or the hide timer fires.
 */
using MC = Microsoft.UI.Xaml.Controls;

namespace ObraLor;

/// <summary>A transfer bar: one InfoBar in a bordered box shows either a progress bar with Cancel
/// on the action slot ("8 MB de 120 MB") or a done/failed line that can leave on its own.</summary>
internal sealed class TransferBar
{
    readonly MC.InfoBar _bar = new() { IsOpen = false, IsClosable = false };
    readonly MC.ProgressBar _progress = new() { Maximum = 1, Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 12) };
    readonly Microsoft.UI.Xaml.DispatcherTimer _hide = new();
    readonly MC.Button _cancel;
    public MC.Border Box { get; } = new()
    {
        Visibility = Microsoft.UI.Xaml.Visibility.Collapsed,
        MinWidth = 380, MaxWidth = 560, CornerRadius = new Microsoft.UI.Xaml.CornerRadius(4),
    };

    public TransferBar(Action cancel)
    {
        // Falls back to an opaque dark gray when the theme brush can't be found.
        try { Box.Background = Brand.Resource("SolidBackgroundFillColorBaseBrush"); }
        catch { Box.Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(255, 32, 32, 32)); }
        Box.Child = _bar;
        _cancel = Ui.Button("Cancelar", (_, _) => cancel());
        // Closing the bar by hand also collapses the whole box.
        _bar.Closed += (_, _) => Hide();
        _hide.Tick += (_, _) => Hide();
    }

    public void Progress(string title, ulong done, ulong total)
    {
        // Stopping the timer first keeps an earlier message's auto-hide from closing live
        // progress.
        _hide.Stop();
        _bar.Severity = MC.InfoBarSeverity.Informational;
        _bar.Title = title;
        // A zero total shows an indeterminate bar and no byte text; otherwise, for example 8 MB
        // done of 120 MB, the bar sits at about 0.067.
        _bar.Message = total == 0 ? "" : L.F("{0} de {1}", SessionWindow.Bytes(done), SessionWindow.Bytes(total));
        _progress.IsIndeterminate = total == 0;
        _progress.Value = total == 0 ? 0 : (double)done / total;
        _bar.Content = _progress;
        _bar.ActionButton = _cancel;
        _bar.IsClosable = false;
        Open();
    }

    public void Message(MC.InfoBarSeverity severity, string title, bool autoHide,
        MC.Button? action = null, string? detail = null)
    {
        _bar.Severity = severity;
        _bar.Title = title;
        _bar.Message = detail ?? "";
        _bar.Content = null;
        _bar.ActionButton = action;
        _bar.IsClosable = true;
        Open();
        _hide.Stop();
        // Messages stay 6 s, or 15 s when they carry an action button; without autoHide they stay
        // until closed.
        _hide.Interval = TimeSpan.FromSeconds(action is null ? 6 : 15);
        if (autoHide) _hide.Start();
    }

    void Open()
    { _bar.IsOpen = true; Box.Visibility = Microsoft.UI.Xaml.Visibility.Visible; }

    public void Hide()
    { _hide.Stop(); _bar.IsOpen = false; Box.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed; }

    /// <summary>
    /// Cancels a pending auto-hide but leaves the bar showing.
    /// </summary>
    public void Stop() => _hide.Stop();
}
