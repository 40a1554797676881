/*
 * Keeps the tray app's view of the host in step with a separate service process over a local named
 * pipe, one serialized AgentMessage per line each way. Start runs a background loop that connects,
 * says hello and passes each parsed line to Model.Ui, where Handle updates the private fields the
 * HostControl overrides read. Setters and other overrides push changes back through Send, which
 * writes nothing while disconnected. Claim pairs a request with its later reply through _requests,
 * and losing the pipe fails every pending claim.
 */
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Text;

namespace ObraLor;

/// <summary>
/// Client for the ObraLor service. They talk over a local pipe.
/// </summary>
sealed class AgentClient : HostControl
{
    /// <summary>
    /// Start reloads these from settings and each status message may overwrite them, so they follow
    /// the service's last report.
    /// </summary>
    private bool _allowControl = true, _allowFiles = true, _allowDownloads = true, _allowAudio = true;
    private HostStatus _state;
    private string _statusMessage;
    private string _remoteId;
    private string _label;
    private string _code;
    private bool _direct;
    private bool _audioSending;
    private bool _stopped;
    private StreamWriter _writer;
    private NamedPipeClientStream _pipe;
    private Thread _thread;

    public bool Connected { get; private set; }
    public string Desktop { get; private set; }
    public bool OnConsole { get; private set; } = true;

    /// <summary>
    /// While the pipe is down the cached values are hidden: State reports Offline and StatusMessage
    /// a waiting text.
    /// </summary>
    public override HostStatus State => Connected ? _state : HostStatus.Offline;
    public override string StatusMessage => Connected ? _statusMessage : "Esperando al servicio de ObraLor…";
    public override string RemoteId => _remoteId;
    public override string ViewerLabel => _label;
    public override bool Direct => _direct;
    public override string SecurityCode => _code;
    public override bool AudioSending => Connected && _audioSending;
    public override bool IsService => true;

    public override bool AllowControl
    {
        get => _allowControl;
        set
        {
            // Each setter stores the flag, persists it, forwards it to the service and then
            // notifies the UI; while disconnected the forward is silently dropped but the saved
            // setting remains.
            _allowControl = value;
            Model.Settings.AllowControl = value;
            Model.Settings.Save();
            Send(new AgentMessage { Type = "allow-control", AllowControl = value });
            Model.Notify();
        }
    }

    public override bool AllowFiles
    {
        get => _allowFiles;
        set
        {
            _allowFiles = value;
            Model.Settings.AllowFiles = value;
            Model.Settings.Save();
            Send(new AgentMessage { Type = "allow-files", AllowFiles = value });
            Model.Notify();
        }
    }

    public override bool AllowDownloads
    {
        get => _allowDownloads;
        set
        {
            _allowDownloads = value;
            Model.Settings.AllowDownloads = value;
            Model.Settings.Save();
            Send(new AgentMessage { Type = "allow-downloads", AllowDownloads = value });
            Model.Notify();
        }
    }

    public override bool AllowAudio
    {
        get => _allowAudio;
        set
        {
            _allowAudio = value;
            Model.Settings.AllowAudio = value;
            Model.Settings.Save();
            Send(new AgentMessage { Type = "allow-audio", AllowAudio = value });
            Model.Notify();
        }
    }

    public override void Start()
    {
        // Later calls do nothing once the worker thread exists, so only one connection loop runs.
        if (_thread != null) return;
        _allowControl = Model.Settings.AllowControl;
        _allowFiles = Model.Settings.AllowFiles;
        _allowDownloads = Model.Settings.AllowDownloads;
        _allowAudio = Model.Settings.AllowAudio;
        _thread = new Thread(Loop) { IsBackground = true, Name = "rb-agent-client" };
        _thread.Start();
    }

    private void Loop()
    {
        // false omits the byte-order mark, so the first line sent starts directly with message
        // text.
        var utf8 = new UTF8Encoding(false);
        while (!_stopped)
        {
            try
            {
                using var pipe = new NamedPipeClientStream(".", AgentMessage.PipeName, PipeDirection.InOut,
                    PipeOptions.Asynchronous, System.Security.Principal.TokenImpersonationLevel.Identification);
                // With no service listening this throws TimeoutException after 3000 ms; with the
                // 2000 ms pause below, a missing service is retried about every 5 seconds.
                pipe.Connect(3000);   // tolerable on the tray's own worker thread
                var reader = new StreamReader(pipe, utf8);
                var writer = new StreamWriter(pipe, utf8) { AutoFlush = true };
                // Publishing the pipe, setting Connected and sending hello happen together in one
                // Model.Ui callback.
                Model.Ui(() =>
                {
                    _pipe = pipe; _writer = writer;
                    Connected = true;
                    Send(new AgentMessage { Type = "hello", Text = AppInfo.Version });
                    Model.Notify();
                });

                while (true)
                {
                    var line = reader.ReadLine();
                    // null means the service closed its end; breaking out runs the disconnect
                    // cleanup below.
                    if (line == null) break;
                    var message = AgentMessage.Parse(line);
                    // Lines that Parse rejects are skipped.
                    if (message != null) Model.Ui(() => Handle(message));
                }
            }
            catch (TimeoutException) { /* service not there yet */ }
            catch (IOException) { /* broken pipe */ }
            catch (UnauthorizedAccessException) { }
            catch (Exception ex) { Log.Write("agent client: " + ex.Message); }

            // Runs after every attempt; if no connection was made it returns at once, otherwise it
            // clears the pipe, ends sharing and fails each pending Claim with a status 0
            // ApiException so callers stop waiting.
            Model.Ui(() =>
            {
                if (!Connected) return;
                Connected = false;
                _writer = null; _pipe = null;
                OnSharingStopped();
                foreach (var tcs in _requests.Values)
                    tcs.TrySetException(new ApiException(0, "agent", "Se perdió la conexión con el servicio de ObraLor"));
                _requests.Clear();
                Model.Notify();
            });
            if (!_stopped) Thread.Sleep(2000);
        }
    }

    private void Send(AgentMessage m)
    {
        // Write failures are swallowed because the reader loop notices the broken pipe and does
        // the cleanup.
        try { _writer?.WriteLine(m.Serialize()); }
        catch { /* pipe gone; the reader end notices */ }
    }

    private void Handle(AgentMessage m)
    {
        switch (m.Type)
        {
            case "status":
                // Absent fields fall back differently: State to its default, Direct and
                // AudioSending to false, Console to true, while the four permission flags keep
                // their current values.
                _state = m.State ?? default;
                _statusMessage = m.StatusMessage;
                _remoteId = m.RemoteId;
                _label = m.Label;
                _direct = m.Direct ?? false;
                _code = m.SecurityCode;
                _allowControl = m.AllowControl ?? _allowControl;
                _allowFiles = m.AllowFiles ?? _allowFiles;
                _allowDownloads = m.AllowDownloads ?? _allowDownloads;
                _allowAudio = m.AllowAudio ?? _allowAudio;
                _audioSending = m.AudioSending ?? false;
                Desktop = m.Desktop;
                OnConsole = m.Console ?? true;
                Model.Notify();
                break;

            case "incoming":
                // A request without a session id is ignored, since accept or reject needs that id.
                if (m.SessionId != null)
                {
                    _label = m.Label;
                    ShowIncoming(m.SessionId, m.Label ?? L.T("Alguien"));
                }
                break;

            case "close-incoming":
                CloseIncoming();
                break;

            case "sharing-started":
                OnSharingStarted();
                break;

            case "sharing-stopped":
                OnSharingStopped();
                break;

            case "clipboard":
                if (m.Text != null) OnRemoteClipboard(m.Text);
                break;

            case "files":
                if (m.Folder != null && m.Names != null)
                    HostControl.OnFilesReceived(m.Folder, m.Names, m.Label);
                break;

            case "files-downloaded":
                if (m.Names != null) HostControl.OnFilesDownloaded(m.Names, m.Label);
                break;

            case "need-identity":
                // a fresh service install: hand it the enrolled identity
                var identity = Model.Identity;
                // Without an enrolled identity nothing is sent; otherwise the reply carries device
                // id, secret, remote id and the per-device encryption key as Base64.
                if (identity != null)
                {
                    Send(new AgentMessage
                    {
                        Type = "identity",
                        DeviceId = identity.DeviceId,
                        Secret = identity.Secret,
                        RemoteId = identity.RemoteId,
                        Key = Convert.ToBase64String(Storage.EncryptionKey(identity.DeviceId).Secret),
                    });
                }
                break;

            case "claimed":
                // Replies without an id or with one no longer pending are dropped.
                if (m.RequestId is int id && _requests.Remove(id, out var tcs)) tcs.TrySetResult(m);
                break;
        }
    }

    public override void SetBitrate(int bitrate)
    {
        Model.Settings.Bitrate = bitrate;
        Model.Settings.Save();
        Send(new AgentMessage { Type = "bitrate", Bitrate = bitrate });
    }

    protected override void SendAccept(string sessionId, bool accept) =>
        Send(new AgentMessage { Type = accept ? "accept" : "reject", SessionId = sessionId });

    public override void DisconnectViewer() => Send(new AgentMessage { Type = "disconnect" });

    public override void Reconnect() => Send(new AgentMessage { Type = "reconnect" });

    protected override void SendClipboard(string text) => Send(new AgentMessage { Type = "clipboard", Text = text });

    /// <summary>
    /// Pending Claim calls keyed by request id; entries leave on a matching claimed reply or when
    /// the connection drops.
    /// </summary>
    private readonly Dictionary<int, TaskCompletionSource<AgentMessage>> _requests = new();
    private int _nextRequest;

    public override async Task Claim(Api api, string name)
    {
        if (!Connected) throw new ApiException(0, "agent", "El servicio de ObraLor no responde");
        // Ids start at 1 and rise by one per call, so the third claim since startup sends
        // requestId 3.
        var id = ++_nextRequest;
        // Keeps the awaiting code from running inline inside Handle when the reply completes the
        // task.
        var tcs = new TaskCompletionSource<AgentMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
        _requests[id] = tcs;
        Send(new AgentMessage { Type = "claim", Token = api.Token, Name = name, RequestId = id });

        // Without a claimed reply within 30 seconds the call fails with code timeout; an error
        // reply's missing status and code default to 0 and claim.
        var timeout = Task.Delay(TimeSpan.FromSeconds(30));
        if (await Task.WhenAny(tcs.Task, timeout) != tcs.Task)
            throw new ApiException(0, "timeout", "El servicio de ObraLor no responde");
        var reply = await tcs.Task;
        if (reply.Error != null) throw new ApiException(reply.ErrorStatus ?? 0, reply.ErrorCode ?? "claim", reply.Error);
    }

    public override void Shutdown()
    {
        // Set first so that when disposing the pipe breaks the reader, the loop ends instead of
        // reconnecting.
        _stopped = true;
        StopWindows();
        try { _pipe?.Dispose(); } catch { }
    }
}
