/*
 * Plays a host that is always online, direct and running as a service. Control, files, downloads
 * and audio start allowed, and audio is never being sent. Every action is empty and `Claim`
 * finishes at once, so nothing connects or captures.
 */
#nullable enable
using System.Threading.Tasks;

namespace ObraLor;

/// <summary>
/// Host de mentira para capturas: una sesión conectada con control, sonido
/// y archivos. No toca red ni captura nada.
/// </summary>
internal sealed class DemoHost : HostControl
{
    /// <summary>
    /// A backing field exists so the setter can also call `Model.Notify`.
    /// </summary>
    bool _allowControl = true;

    public override HostStatus State => HostStatus.Online;
    public override string? StatusMessage => null;
    public override string RemoteId => Demo.RemoteId;
    public override string? ViewerLabel => null;
    public override bool Direct => true;
    public override string? SecurityCode => null;
    public override bool IsService => true;
    public override bool AllowControl
    {
        get => _allowControl;
        // The only permission here that calls `Model.Notify()`. The other `Allow` flags are plain
        // auto-properties.
        set { _allowControl = value; Model.Notify(); }
    }
    public override bool AllowFiles { get; set; } = true;
    public override bool AllowDownloads { get; set; } = true;
    public override bool AllowAudio { get; set; } = true;
    public override bool AudioSending => false;

    public override void Start() { }
    public override void SetBitrate(int bitrate) { }
    protected override void SendAccept(string sessionId, bool accept) { }
    public override void DisconnectViewer() { }
    public override void Reconnect() { }
    /// <summary>
    /// Returns a task that is already complete, so anyone awaiting it goes on immediately.
    /// </summary>
    public override Task Claim(Api api, string name) => Task.CompletedTask;
    protected override void SendClipboard(string text) { }
    public override void Shutdown() { }
}
