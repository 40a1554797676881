namespace ObraLor;

/// <summary>
/// The serving half of the app, when the service isn't installed: this PC's host runs inside the
/// app, its callbacks come on the UI thread, and what it asks for is shown here. Nothing starts
/// before <see cref="Start"/>.
/// </summary>
internal sealed class LocalHost : HostControl, IHostFrontend
{
    private HostEngine? _engine;

    public override HostStatus State => _engine?.State ?? HostStatus.Starting;
    public override string? StatusMessage => _engine?.StatusMessage;
    public override string RemoteId => _engine?.RemoteId!;
    public override string? ViewerLabel => _engine?.ViewerLabel;
    public override bool Direct => _engine?.Direct ?? false;
    public override string? SecurityCode => _engine?.SecurityCode;
    public override bool AudioSending => _engine?.AudioSending ?? false;
    public override bool IsService => false;

    public override bool AllowControl
    {
        get => Model.Settings.AllowControl;
        set
        {
            Model.Settings.AllowControl = value;
            Model.Settings.Save();
            if (_engine is not null) _engine.AllowControl = value;
            Model.Notify();
        }
    }

    public override bool AllowFiles
    {
        get => Model.Settings.AllowFiles;
        set
        {
            Model.Settings.AllowFiles = value;
            Model.Settings.Save();
            Model.Notify();
        }
    }

    public override bool AllowDownloads
    {
        get => Model.Settings.AllowDownloads;
        set
        {
            Model.Settings.AllowDownloads = value;
            Model.Settings.Save();
            Model.Notify();
        }
    }

    public override bool AllowAudio
    {
        get => Model.Settings.AllowAudio;
        set
        {
            Model.Settings.AllowAudio = value;
            Model.Settings.Save();
            Model.Notify();
        }
    }

    /// <summary>Starts once, as soon as the app has its API and this PC's identity.</summary>
    public override void Start()
    {
        if (_engine is not null || Model.Api is not { } api || Model.Identity is not { } identity) return;
        _engine = new HostEngine(api, identity, Storage.EncryptionKey(identity.DeviceId), this, Model.Ui,
            Model.Settings.AllowControl, Model.Settings.Bitrate);
        _engine.Start();
    }

    public override void SetBitrate(int bitrate)
    {
        Model.Settings.Bitrate = bitrate;
        Model.Settings.Save();
        _engine?.SetBitrate(bitrate);
    }

    protected override void SendAccept(string sessionId, bool accept)
    {
        if (accept) _engine?.Accept(sessionId);
        else _engine?.Reject(sessionId, "La otra persona ha rechazado la conexión");
    }

    public override void DisconnectViewer() => _engine?.DisconnectViewer("La otra persona ha cerrado la sesión");

    public override void Reconnect() => _engine?.Reconnect();

    protected override void SendClipboard(string text) => _engine?.SendClipboard(text);

    /// <summary>Adds this PC to the account, then reconnects to pick up what that changed.</summary>
    public override async Task Claim(Api api, string name)
    {
        await api.Claim(_engine?.Identity ?? Model.Identity!, name);
        Model.Ui(Reconnect);
    }

    public override void Shutdown()
    {
        _engine?.Shutdown();
        StopWindows();
    }

    void IHostFrontend.Changed() => Model.Notify();
    void IHostFrontend.Incoming(string sessionId, string label) => ShowIncoming(sessionId, label);
    void IHostFrontend.IncomingClosed() => CloseIncoming();
    void IHostFrontend.SharingStarted() => OnSharingStarted();
    void IHostFrontend.SharingStopped() => OnSharingStopped();
    void IHostFrontend.RemoteClipboard(string text) => OnRemoteClipboard(text);
    void IHostFrontend.FilesReceived(string folder, string[] names, string from) => OnFilesReceived(folder, names, from);
    void IHostFrontend.FilesDownloaded(string[] names, string by) => OnFilesDownloaded(names, by);
    string? IHostFrontend.IncomingFilesFolder() => AllowFiles ? IncomingFiles.ForCurrentUser() : null;
    string? IHostFrontend.SharedFilesRoot() => AllowDownloads ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : null;
    bool IHostFrontend.AudioAllowed() => AllowAudio;
}
