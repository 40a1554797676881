/*
 * Base for the control behind this machine's tab. Subclasses supply the status and the transport
 * (`SendAccept`, `SendClipboard`). The base owns the clipboard sync, the incoming-request window
 * and the sharing bar. Subclasses call the protected hooks as sessions start, stop, ask to join or
 * deliver clipboard text and files. Local clipboard changes go out through `SendClipboard`, and
 * remote text comes in through `OnRemoteClipboard`. Both directions check `ShareClipboard` each
 * time.
 */
#nullable enable
using System.Threading.Tasks;

namespace ObraLor;

/// <summary>
/// El control de la pestaña de este equipo. Son dos especies: el de verdad, que
/// arranca el host, y el de demostración, que dibuja una sesión cualquiera en
/// marcha para las capturas (<see cref="DemoHost"/>).
/// </summary>
internal abstract class HostControl
{
    protected static AppModel Model => AppModel.Shared;

    /// <summary>Lo que se comparte: el texto copiado de este equipo.</summary>
    readonly ClipboardSync _clipboard = new();
    /// <summary>
    /// At most one request window at a time. It is null when none is shown.
    /// </summary>
    IncomingWindow? _incoming;

    protected HostControl()
    {
        // `ShareClipboard` is read on every change rather than captured here, so turning it off
        // stops sending without rebuilding the host.
        _clipboard.LocalChanged += text =>
        {
            if (Model.Settings.ShareClipboard) SendClipboard(text);
        };
    }

    public abstract HostStatus State { get; }
    public abstract string? StatusMessage { get; }
    public abstract string RemoteId { get; }
    public abstract string? ViewerLabel { get; }
    public abstract bool Direct { get; }
    public abstract string? SecurityCode { get; }
    public abstract bool AllowControl { get; set; }
    public abstract bool AllowFiles { get; set; }
    public abstract bool AllowDownloads { get; set; }
    public abstract bool AllowAudio { get; set; }
    /// <summary>Si este equipo lleva su audio en una sesión.</summary>
    public abstract bool AudioSending { get; }
    public abstract bool IsService { get; }

    public abstract void Start();
    /// <summary>
    /// The request window closes before the answer is sent to the subclass.
    /// </summary>
    public void Accept(string sessionId) { CloseIncoming(); SendAccept(sessionId, true); }
    public void Reject(string sessionId) { CloseIncoming(); SendAccept(sessionId, false); }
    public abstract void SetBitrate(int bitrate);

    protected abstract void SendAccept(string sessionId, bool accept);
    public abstract void DisconnectViewer();
    public abstract void Reconnect();
    public abstract Task Claim(Api api, string name);
    protected abstract void SendClipboard(string text);
    public abstract void Shutdown();

    protected void ShowIncoming(string sessionId, string label)
    {
        // Any earlier request window is closed first, so only the latest request stays on screen.
        CloseIncoming();
        _incoming = new IncomingWindow(sessionId, label);
        _incoming.Activate();
    }

    protected void CloseIncoming()
    {
        _incoming?.Close();
        _incoming = null;
    }

    protected void OnSharingStarted()
    {
        SharingBar.Show();
        // The watcher starts only if sharing is on at this moment. Turning the setting on
        // mid-session does not start it.
        if (Model.Settings.ShareClipboard) _clipboard.Start();
    }

    protected void OnSharingStopped()
    {
        // Same three steps as `StopWindows`, in the same order.
        _clipboard.Stop();
        SharingBar.Hide();
        CloseIncoming();
    }

    protected void OnRemoteClipboard(string text)
    {
        if (Model.Settings.ShareClipboard) _clipboard.Apply(text);
    }

    protected static void OnFilesReceived(string folder, string[] names, string from)
    {
        // An empty list shows no window.
        if (names.Length != 0) FilesReceivedWindow.Show(folder, names, from);
    }

    protected static void OnFilesDownloaded(string[] names, string by)
    {
        if (names.Length != 0) FilesReceivedWindow.ShowDownloaded(names, by);
    }

    protected void StopWindows()
    {
        _clipboard.Stop();
        SharingBar.Hide();
        CloseIncoming();
    }
}
