using System.Runtime.InteropServices;
using uniffi.rb_client;

namespace ObraLor;

/// <summary>
/// This PC's host connection through the core's Host: it registers with the relay, asks the
/// frontend about each incoming request, and while a viewer is connected streams the screen,
/// injects its input and carries the clipboard, files and sound. The core calls back on its own
/// threads; each callback's work is handed to <c>post</c>, so the state here is only touched there.
/// A failure leaves it offline, and it starts over after a short delay.
/// </summary>
internal sealed class HostEngine
{
    private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan HeartbeatInterval = TimeSpan.FromMinutes(1);
    private const uint Fps = 30;

    // HID usages of the keys of Ctrl+Alt+Del.
    private const ushort LeftCtrl = 0xE0, LeftAlt = 0xE2, RightCtrl = 0xE4, RightAlt = 0xE6, Delete = 0x4C, KeypadDelete = 0x63;

    private readonly Api _api;
    private readonly (byte[] SecretKey, byte[] PublicKey) _key;
    private readonly IHostFrontend _frontend;
    private readonly Action<Action> _post;
    private bool _allowControl;
    private int _bitrate;

    // Bumped whenever the connection is dropped: callbacks, retries and heartbeats of an older one are ignored.
    private volatile int _generation;
    private Host? _host;
    private ScreenStreamer? _streamer;
    private InputInjector? _injector;
    private SoundCapture? _sound;
    private string? _pending;   // the request waiting for Accept or Reject
    private string? _session;   // the viewer connected now
    private uint _display;
    private readonly HashSet<uint> _resized = new();
    private readonly HashSet<ushort> _held = new();

    public HostEngine(Api api, DeviceIdentity identity, (byte[] SecretKey, byte[] PublicKey) key, IHostFrontend frontend,
        Action<Action> post, bool allowControl, int bitrate)
    {
        _api = api;
        Identity = identity;
        _key = key;
        _frontend = frontend;
        _post = post;
        _allowControl = allowControl;
        _bitrate = bitrate;
    }

    public DeviceIdentity Identity { get; }
    public HostStatus State { get; private set; } = HostStatus.Starting;
    public string? StatusMessage { get; private set; }
    public string? RemoteId { get; private set; }
    public string? ViewerLabel { get; private set; }
    public bool Direct { get; private set; }
    public string? SecurityCode { get; private set; }
    public bool AudioSending { get; private set; }

    public bool AllowControl
    {
        get => _allowControl;
        set
        {
            _allowControl = value;
            if (!value) { foreach (var hid in _held) _injector?.Inject(new InputEvent.Key(hid, false)); _held.Clear(); }
            _host?.SetControlAllowed(value);
            _frontend.Changed();
        }
    }

    /// <summary>Connects with a fresh device token; whatever was connected before is dropped.</summary>
    public void Start()
    {
        Teardown();
        var gen = _generation;
        State = HostStatus.Starting;
        StatusMessage = null;
        _frontend.Changed();
        _ = Task.Run(async () =>
        {
            try
            {
                var token = await _api.AnonymousDeviceToken(Identity, _key.PublicKey);
                var relay = await _api.Relay();
                var keys = await _api.SigningKeys();
                Post(gen, () =>
                {
                    try
                    {
                        _host = new Host(new Link(this, gen));
                        _host.Start(new ServerInfo(relay.Host, relay.Port, relay.CertSha256), token.Token, _key.SecretKey, keys, _api.BaseUrl.ToString());
                    }
                    catch (Exception e) { Failed(Reason(e)); }
                });
            }
            catch (Exception e) { Post(gen, () => Failed(Reason(e))); }
        });
    }

    /// <summary>Starts over with a new token, e.g. after this PC was added to an account.</summary>
    public void Reconnect() => Start();

    public void Shutdown() => Teardown();

    public void Accept(string sessionId)
    {
        Decided(sessionId);
        _host?.Accept(sessionId);
    }

    public void Reject(string sessionId, string reason)
    {
        Decided(sessionId);
        _host?.Reject(sessionId, reason);
    }

    public void DisconnectViewer(string reason) => _host?.DisconnectViewer(reason);

    public void SetBitrate(int bitrate)
    {
        _bitrate = bitrate;
        _streamer?.SetBitrate((uint)bitrate);
    }

    public void SendClipboard(string text)
    {
        if (_session is not null) _host?.SendClipboard(text);
    }

    private void Post(int gen, Action action) => _post(() =>
    {
        if (gen != _generation) return;
        try { action(); }
        catch (Exception e) { Log.Write("host: " + Api.Describe(e)); }
    });

    private static string Reason(Exception e) => e switch
    {
        CoreException.Network n => n.message,
        CoreException.InvalidArgument i => i.message,
        _ => e.Message,
    };

    private void Failed(string reason)
    {
        Log.Write("host offline: " + reason);
        Teardown();
        State = HostStatus.Offline;
        StatusMessage = reason;
        _frontend.Changed();
        var gen = _generation;
        _ = Task.Delay(RetryDelay).ContinueWith(_ => Post(gen, Start));
    }

    private void Teardown()
    {
        _generation++;
        EndSharing();
        Decided(_pending);
        var host = _host;
        _host = null;
        if (host is null) return;
        try { host.Stop(); }
        catch (Exception e) { Log.Write("host stop: " + Api.Describe(e)); }
        host.Dispose();
    }

    private void Decided(string? sessionId)
    {
        if (sessionId is null || sessionId != _pending) return;
        _pending = null;
        _frontend.IncomingClosed();
    }

    private string Label => ViewerLabel ?? L.T("Alguien");

    // ── the core's callbacks, on the post thread ─────────────────────────

    private void Registered(string remoteId)
    {
        RemoteId = remoteId;
        if (State == HostStatus.Starting)
        {
            State = HostStatus.Online;
            Log.Write($"online as {remoteId}");
            var gen = _generation;
            _ = Task.Run(async () =>
            {
                while (gen == _generation)
                {
                    try { await _api.AnonymousHeartbeat(Identity); }
                    catch (Exception e) { Log.Write("heartbeat: " + e.Message); }
                    await Task.Delay(HeartbeatInterval);
                }
            });
        }
        _frontend.Changed();
    }

    private void Incoming(string sessionId, string label, bool unattended)
    {
        ViewerLabel = label.Length > 0 ? label : null;
        Log.Write($"incoming {sessionId} from {label}{(unattended ? " (unattended)" : "")}");
        if (unattended)
        {
            _host?.Accept(sessionId);
            return;
        }
        Decided(_pending);
        _pending = sessionId;
        _frontend.Incoming(sessionId, Label);
    }

    private void ViewerConnected(string sessionId, bool direct, string securityCode)
    {
        Decided(sessionId);
        _session = sessionId;
        Direct = direct;
        SecurityCode = securityCode;
        State = HostStatus.Sharing;
        var displays = RbClientMethods.WindowsDisplays();
        _display = displays.Length > 0 ? displays[0].id : 0;
        _host!.SetDisplays(displays, _display);
        SetSizes(displays);
        _host.SetControlAllowed(_allowControl);
        _injector = new InputInjector(_display);
        StartStreamer();
        _frontend.SharingStarted();
        _frontend.Changed();
    }

    private void ViewerDisconnected(string sessionId, string reason)
    {
        Log.Write($"viewer {sessionId} gone: {reason}");
        Decided(sessionId);
        if (sessionId != _session) return;
        EndSharing();
        State = HostStatus.Online;
        _frontend.Changed();
    }

    private void EndSharing()
    {
        if (_session is null) return;
        _session = null;
        StopStreamer();
        _injector?.Dispose();
        _injector = null;
        foreach (var id in _resized)
        {
            try { RbClientMethods.WindowsRestoreResolution(id); }
            catch (Exception e) { Log.Write("restore resolution: " + Api.Describe(e)); }
        }
        _resized.Clear();
        _held.Clear();
        _sound?.Dispose();
        _sound = null;
        AudioSending = false;
        Direct = false;
        SecurityCode = null;
        _frontend.SharingStopped();
    }

    private void StartStreamer()
    {
        StopStreamer();
        _streamer = new ScreenStreamer();
        try { _streamer.Start(_host!, _display, Fps, (uint)_bitrate); }
        catch (Exception e) { Log.Write("screen: " + Api.Describe(e)); }
    }

    private void StopStreamer()
    {
        _streamer?.Stop();
        _streamer?.Dispose();
        _streamer = null;
    }

    private void SelectDisplay(uint displayId)
    {
        if (_session is null) return;
        _display = displayId;
        StartStreamer();
        _injector?.SetDisplay(displayId);
        SetSizes(RbClientMethods.WindowsDisplays());
    }

    private void SetResolution(uint width, uint height)
    {
        if (_session is null || RbClientMethods.WindowsSetResolution(_display, width, height) is not { } changed) return;
        _resized.Add(_display);
        var displays = RbClientMethods.WindowsDisplays().Select(d => d.id == changed.id ? changed : d).ToArray();
        _host?.SetDisplays(displays, _display);
        SetSizes(displays);
    }

    /// <summary>Hands the viewer the sizes the shared display can take: each width × height that
    /// Windows lists among its modes, once. Where Windows can't be asked, none.</summary>
    private void SetSizes(DisplayInfo[] displays)
    {
        var sizes = new List<Resolution>();
        try
        {
            if (displays.FirstOrDefault(d => d.id == _display) is { } display)
                for (var i = 0; ; i++)
                {
                    var mode = new DEVMODEW { dmSize = (ushort)Marshal.SizeOf<DEVMODEW>() };
                    if (!EnumDisplaySettingsW(display.name, i, ref mode)) break;
                    sizes.Add(new Resolution(mode.dmPelsWidth, mode.dmPelsHeight));
                }
        }
        catch (Exception e) { Log.Write("display sizes: " + Api.Describe(e)); }
        _host?.SetResolutions(sizes.Distinct().ToArray());
    }

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern bool EnumDisplaySettingsW(string deviceName, int modeNum, ref DEVMODEW mode);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct DEVMODEW
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmDeviceName;
        public ushort dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
        public uint dmFields;
        public int dmPositionX, dmPositionY;
        public uint dmDisplayOrientation, dmDisplayFixedOutput;
        public short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmFormName;
        public ushort dmLogPixels;
        public uint dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency,
            dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
    }

    private void Input(InputEvent e)
    {
        if (!_allowControl || _injector is null) return;
        if (e is InputEvent.Key key)
        {
            if (key.down) _held.Add(key.hid);
            else _held.Remove(key.hid);
            // Windows ignores Ctrl+Alt+Del from anything but a service: ask ours.
            if (key.down && key.hid is Delete or KeypadDelete
                && (_held.Contains(LeftCtrl) || _held.Contains(RightCtrl))
                && (_held.Contains(LeftAlt) || _held.Contains(RightAlt)))
            {
                SecureAttention.RequestFromService();
                return;
            }
        }
        _injector.Inject(e);
    }

    private void SetAudioSending(bool on)
    {
        AudioSending = on;
        if (!on)
        {
            _sound?.Dispose();
            _sound = null;
        }
        else if (_sound is null && _host is { } host)
        {
            try { _sound = new SoundCapture(host); }
            catch (Exception e) { Log.Write("sound: " + Api.Describe(e)); AudioSending = false; }
        }
        _frontend.Changed();
    }

    /// <summary>One Host's callbacks, dropped once that host has been replaced or stopped.
    /// The ones that answer something are answered at once, on the core's thread.</summary>
    private sealed class Link(HostEngine engine, int gen) : HostDelegate
    {
        private void Post(Action action) => engine.Post(gen, action);

        public void OnRegistered(string remoteId) => Post(() => engine.Registered(remoteId));
        public void OnIncoming(string sessionId, string userId, bool unattended) => Post(() => engine.Incoming(sessionId, userId, unattended));
        public void OnViewerConnected(string sessionId, bool direct, string securityCode, VideoCodec[] codecs) => Post(() => engine.ViewerConnected(sessionId, direct, securityCode));
        public void OnViewerDisconnected(string sessionId, string reason) => Post(() => engine.ViewerDisconnected(sessionId, reason));
        public void OnKeyframeRequested() => Post(() => engine._streamer?.RequestKeyframe());
        public void OnError(string message) => Post(() => engine.Failed(message));
        public void OnDisconnected(string reason) => Post(() => engine.Failed(reason));
        public void OnInput(InputEvent @event) => Post(() => engine.Input(@event));
        public void OnClipboard(string text) => Post(() => engine._frontend.RemoteClipboard(text));
        public void OnSelectDisplay(uint displayId) => Post(() => engine.SelectDisplay(displayId));
        public bool CanChangeResolution() => true;
        public void OnSetResolution(uint width, uint height) => Post(() => engine.SetResolution(width, height));
        public string IncomingFilesFolder() => engine._frontend.IncomingFilesFolder() ?? "";
        public void OnFilesReceived(string folder, string[] names) => Post(() => engine._frontend.FilesReceived(folder, names, engine.Label));
        public string SharedFilesRoot() => engine._frontend.SharedFilesRoot() ?? "";
        public void OnFilesDownloaded(string[] names) => Post(() => engine._frontend.FilesDownloaded(names, engine.Label));
        public bool AudioAllowed() => engine._frontend.AudioAllowed();
        public void OnAudioSending(bool sending) => Post(() => engine.SetAudioSending(sending));
    }
}
