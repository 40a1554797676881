using Windows.ApplicationModel.DataTransfer;

namespace ObraLor;

/// Keeps the clipboards of the two ends of a session in agreement, by text.
///
/// Text only on purpose; files, images and everything else stay local, which is what
/// "copiar y pegar" means in practice for somebody being helped.
///
/// The loop is broken by remembering what we last applied: copying something on the other
/// end makes our own clipboard report a change, and without this the text would bounce
/// back and forth forever.
internal sealed class ClipboardSync
{
    public event Action<string>? LocalChanged;

    string? _lastApplied;
    bool    _running;

    public void Start()
    {
        // The guard keeps the handler attached once. A second subscription would raise
        // LocalChanged twice per copy.
        if (this._running) return;
        this._running = true;
        Clipboard.ContentChanged += OnChanged;
    }

    public void Stop()
    {
        if (!this._running) return;
        this._running = false;
        Clipboard.ContentChanged -= OnChanged;
    }

    /// <summary>
    /// This is async void and nothing awaits it, so every exception has to be caught inside.
    /// </summary>
    async void OnChanged(object? sender, object e)
    {
        try
        {
            var content = Clipboard.GetContent();
            if (!content.Contains(StandardDataFormats.Text)) return;

            var text = await content.GetTextAsync();
            // A local copy that matches the last applied text is also ignored until Apply runs
            // again.
            if (text == this._lastApplied || string.IsNullOrEmpty(text) || text.Length > 1_000_000)
                return;

            this.LocalChanged?.Invoke(text);
        }
        catch { /* another app holds the clipboard open, or it has been cleared: nothing to do */ }
    }

    public void Apply(string text)
    {
        try
        {
            // This is recorded before writing, so the change event raised by our own SetContent is
            // recognised.
            this._lastApplied = text;
            var package = new DataPackage();
            package.SetText(text);
            Clipboard.SetContent(package);
        }
        catch { }
    }
}
