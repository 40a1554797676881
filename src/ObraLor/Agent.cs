/*
 * Runs the machine-side agent as a single event loop: one background thread accepts named-pipe
 * connections, each connected app gets its own reader thread, and every connect, parsed message
 * and disconnect is posted as an action onto one blocking queue that the main thread runs in
 * order. The client list, engine, pending request and settings are changed only by queued actions,
 * so those steps never overlap one another. At startup the agent gets a device identity, either
 * from a trusted app or by registering anonymously after a wait, and only then creates the
 * HostEngine. The engine reports back through the IHostFrontend callbacks, which become status and
 * event messages for the apps. Trust comes from the pipe: a client in the agent's own session
 * counts as console, and one whose account SID equals OwnerSid counts as the owner.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Win32.SafeHandles;
using uniffi.rb_client;

namespace ObraLor;

// JSON pipe between the machine agent (Session 0) and the copy of the app that runs in the
// signed-in user's session: what to show, what to accept, and what the app decides.
internal sealed class AgentMessage
{
    /// <summary>
    /// Name of the pipe that PipeLoop creates; every connection to it is served as one app.
    /// </summary>
    public const string PipeName = "ObraLor.Agent";
    /// <summary>
    /// Null fields are left out when writing, so each message carries Type plus only its own
    /// fields. On reading, any field that is missing stays null, which the `when` guards in Handle
    /// check for.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new() { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

    /// <summary>
    /// Selects the case in Handle; a type with no matching case falls through the switch and is
    /// ignored.
    /// </summary>
    public string Type { get; set; } = "";
    public HostStatus? State { get; set; }
    public string? StatusMessage { get; set; }
    public string? RemoteId { get; set; }
    public string? Label { get; set; }
    public bool? Direct { get; set; }
    public string? SecurityCode { get; set; }
    public bool? AllowControl { get; set; }
    public bool? AllowFiles { get; set; }
    public bool? AllowDownloads { get; set; }
    public bool? AllowAudio { get; set; }
    public bool? AudioSending { get; set; }
    public int? Bitrate { get; set; }
    public string? Desktop { get; set; }
    public bool? Console { get; set; }
    public string? SessionId { get; set; }
    public string? Text { get; set; }
    /// <summary>Account token used to add this device to an account.</summary>
    public string? Token { get; set; }
    public string? Name { get; set; }
    public int? RequestId { get; set; }
    public int? ErrorStatus { get; set; }
    public string? Error { get; set; }
    public string? ErrorCode { get; set; }
    public string? DeviceId { get; set; }
    public string? Secret { get; set; }
    public string? Key { get; set; }
    public string? Folder { get; set; }
    public string[]? Names { get; set; }

    public string Serialize() => JsonSerializer.Serialize(this, Options);
    /// <summary>
    /// Malformed JSON yields null, so Serve skips that line and keeps the connection open instead
    /// of failing.
    /// </summary>
    public static AgentMessage? Parse(string line) { try { return JsonSerializer.Deserialize<AgentMessage>(line, Options); } catch { return null; } }
}

// The machine copy: registers the machine, trusts what comes from the app in the console session
// or the owner's account, starts the connection to the directory, and
// pushes status and incoming requests to whoever can see the screen - the app.
internal sealed class AgentHost : IHostFrontend
{
    /// <summary>
    /// The single work queue: pipe threads, timers and background tasks add actions through Post,
    /// and only Loop runs them.
    /// </summary>
    private readonly BlockingCollection<Action> _queue = new();
    /// <summary>
    /// A pipe client whose session matches this one is treated as the console user.
    /// </summary>
    private readonly uint _session = (uint)Process.GetCurrentProcess().SessionId;
    /// <summary>
    /// Fixed two minutes after construction; until then StartEngine waits for an app to hand over
    /// its identity rather than registering one.
    /// </summary>
    private readonly DateTime _identityDeadline = DateTime.UtcNow.AddMinutes(2);
    private readonly List<Client> _clients = new();
    private Api? _api;
    private HostEngine? _engine;
    private MachineSettings _settings = new();
    /// <summary>
    /// Session id of the one incoming request awaiting an answer; accept and reject are honoured
    /// only for this id, and a newer request replaces it.
    /// </summary>
    private string? _pending;
    private string? _pendingLabel;
    /// <summary>
    /// Stops a second anonymous registration from starting while one is still in flight.
    /// </summary>
    private bool _registering;
    /// <summary>
    /// True while a delayed StartEngine retry is scheduled, so extra retries are merged into it.
    /// </summary>
    private bool _retryQueued;
    private bool _diagnosed;
    /// <summary>
    /// MinValue lets the first update request through the ten-minute throttle.
    /// </summary>
    private DateTime _updateAsked = DateTime.MinValue;

    [DllImport("kernel32.dll", EntryPoint = "GetNamedPipeClientSessionId", SetLastError = true)]
    private static extern bool GetNamedPipeClientSessionId(SafePipeHandle pipe, out uint sessionId);

    public static int Run()
    {
        Log.UseFile(Path.Combine(MachineStorage.Logs, "agent.log"));
        // A Global mutex spans all sessions, so only one agent per machine runs; a second copy
        // returns 0 at once. The using keeps it held until Run returns.
        using var single = new Mutex(initiallyOwned: true, @"Global\ObraLor.Agent", out var mine);
        if (!mine) return 0;
        var sid = System.Security.Principal.WindowsIdentity.GetCurrent().User?.Value;
        if (MachineStorage.Settings().VirtualDisplayInstalled) MainOnVirtualDisplay();
        Log.Write($"agent {AppInfo.Version} in session {Process.GetCurrentProcess().SessionId}, desktop {RbClientMethods.WindowsInputDesktop()}, account {sid}");
        new AgentHost().Loop();
        return 0;
    }

    // At startup, make the virtual display the main screen before sharing. If the adapter isn't there yet
    // (e.g. still coming up after a reboot), keep checking for a minute and restart the agent once it appears.
    static void MainOnVirtualDisplay()
    {
        VirtualDisplay.MakeMain();
        // If the virtual display is already present, nothing more is needed.
        if (RbClientMethods.WindowsVirtualDisplay() is not null) return;
        _ = Task.Run(async () => {
            // Twelve checks five seconds apart, about one minute; once the display shows up it is
            // made main and the process exits.
            for (var i = 0; i < 12; i++) { await Task.Delay(5000);
                if (RbClientMethods.WindowsVirtualDisplay() is not null)
                { VirtualDisplay.MakeMain(); Log.Write("virtual display ready: restarting the agent to use it"); Environment.Exit(0); } }
        });
    }

    private void Post(Action action) => _queue.Add(action);

    private void Loop()
    {
        _settings = MachineStorage.Settings();
        // Trimming and adding one slash gives a base URI that ends in exactly one '/', so relative
        // request paths are appended to it instead of replacing its last segment.
        _api = new Api(new Uri(_settings.Server.TrimEnd('/') + "/"));
        // The pipe thread starts before the engine so apps can connect and supply an identity
        // while StartEngine is waiting.
        new Thread(PipeLoop) { IsBackground = true, Name = "rb-agent-pipe" }.Start();
        Post(StartEngine);
        // Nothing here completes the queue, so this loop runs for the life of the process.
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            // An action that throws is logged and the loop carries on with the next one.
            try { action(); }
            catch (Exception e) { Log.Write("agent: " + e); }
        }
    }

    // Try again shortly after a recoverable failure, so a PC that booted while the network was still
    // coming up gets on by itself instead of sitting offline until someone restarts the agent (or reboots).
    private void RetryLater(TimeSpan delay)
    {
        // Only one retry is pending at a time; e.g. a 2 s and a 30 s request made together result
        // in a single retry.
        if (_retryQueued) return;
        _retryQueued = true;
        // The delay finishes on a thread-pool thread, so both the flag reset and StartEngine are
        // posted back to the queue.
        _ = Task.Delay(delay).ContinueWith(_ => Post(() => { _retryQueued = false; StartEngine(); }));
    }

    private void StartEngine()
    {
        // Safe to call repeatedly; once an engine exists, later calls do nothing.
        if (_engine is not null) return;
        var identity = MachineStorage.Identity();
        if (identity is null)
        {
            // No identity yet: ask the app for its own first. Wait a moment
            // before registering a throwaway one for the machine.
            if (DateTime.UtcNow < _identityDeadline) { AskForIdentity(); RetryLater(TimeSpan.FromSeconds(2)); return; }
            if (_registering) return;
            _registering = true;
            _ = Task.Run(async () =>
            {
                // The save runs on the queue and checks identity again, because an app may have
                // supplied one while the request was in flight; in that case the anonymous result
                // is discarded.
                try { var created = await _api!.RegisterAnonymous(Environment.MachineName); Post(() => { _registering = false; if (MachineStorage.Identity() is null) { MachineStorage.SaveIdentity(new DeviceIdentity(created.Device.Id, created.Secret, created.Device.RemoteId), registeredHere: true); Log.Write($"registered this PC as {created.Device.RemoteId}"); } StartEngine(); }); }
                catch (Exception e) { Log.Write("register: " + e.Message); Post(() => { _registering = false; RetryLater(TimeSpan.FromSeconds(30)); }); }
            });
            return;
        }
        // The engine is given Post along with the stored identity, encryption key and saved
        // control and bitrate settings.
        _engine = new HostEngine(_api!, identity, MachineStorage.EncryptionKey(), this, Post, _settings.AllowControl, _settings.Bitrate);
        _engine.Start();
        // Tells every app that the state has left Starting.
        Broadcast();
    }

    // The app is signed in and has an identity: it becomes this PC's identity, unless the PC already has an account's one.
    private void Adopt(DeviceIdentity identity, string? key)
    {
        var current = MachineStorage.Identity();
        // Only an identity this PC registered for itself may be replaced.
        if (current is not null && !MachineStorage.IdentityIsSelfRegistered) return;     // never override the account
        // Same device as now: no restart needed.
        if (current?.DeviceId == identity.DeviceId) return;
        MachineStorage.SaveIdentity(identity, registeredHere: false);
        if (key is not null) MachineStorage.EncryptionKey(Convert.FromBase64String(key));
        Log.Write($"adopted the app's identity ({identity.RemoteId})");
        // The old engine is shut down and cleared so StartEngine's null check lets a new one start
        // with the adopted identity.
        _engine?.Shutdown();
        _engine = null;
        StartEngine();
    }

    private void AskForIdentity()
    {
        // Once an account identity is stored, apps are no longer asked.
        if (MachineStorage.Identity() is not null && !MachineStorage.IdentityIsSelfRegistered) return;
        foreach (var client in _clients.Where(c => c.Trusted)) Send(client, new AgentMessage { Type = "need-identity" });
    }

    private void PipeLoop()
    {
        while (true)
        {
            try
            {
                // The pipe ACL gives LocalSystem full control and interactive users read and write
                // access.
                var security = new PipeSecurity();
                security.AddAccessRule(new PipeAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.LocalSystemSid, null), PipeAccessRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                security.AddAccessRule(new PipeAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.InteractiveSid, null), PipeAccessRights.ReadWrite, System.Security.AccessControl.AccessControlType.Allow));
                // Each loop iteration makes a new pipe instance, so earlier clients keep being
                // served on their own threads while the next connection is awaited.
                var pipe = NamedPipeServerStreamAcl.Create(AgentMessage.PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, security);
                // Blocks this thread until an app connects.
                pipe.WaitForConnection();
                new Thread(() => Serve(pipe)) { IsBackground = true, Name = "rb-agent-client" }.Start();
            }
            catch (Exception e) { Log.Write("pipe: " + e.Message); Thread.Sleep(1000); }
        }
    }

    private void Serve(NamedPipeServerStream pipe)
    {
        using (pipe)
        {
            try
            {
                // If the client's session can't be determined, the pipe is closed without serving
                // it.
                if (!GetNamedPipeClientSessionId(pipe.SafePipeHandle, out var sessionId)) return;
                string? sidString = null;
                // The SID is read by impersonating the client; if that fails sidString stays null
                // and the client can't be the owner.
                try { pipe.RunAsClient(() => sidString = System.Security.Principal.WindowsIdentity.GetCurrent(System.Security.Principal.TokenAccessLevels.Query).User?.Value); }
                catch (Exception e) { Log.Write("pipe client identity: " + Api.Describe(e)); }
                // No byte-order mark, so the first line sent isn't prefixed with bytes that would
                // spoil JSON parsing on the other end.
                var utf8 = new System.Text.UTF8Encoding(false);
                var reader = new StreamReader(pipe, utf8);
                // AutoFlush makes each WriteLine reach the app at once.
                var writer = new StreamWriter(pipe, utf8) { AutoFlush = true };
                // Example: an app in the agent's own session is Console and Trusted; an app in
                // another session whose SID equals OwnerSid is Trusted but not Console.
                var client = new Client(writer, sessionId, isConsole: sessionId == _session, isOwner: sidString is not null && sidString == _settings.OwnerSid);
                // Posted before any message from this client, so Handle always finds it in
                // _clients.
                Post(() => Connected(client));
                try
                {
                    // ReadLine returns null when the app closes the pipe, which ends the loop.
                    while (reader.ReadLine() is { } line)
                    {
                        if (AgentMessage.Parse(line) is { } message) Post(() => Handle(message, client));
                    }
                }
                finally { Post(() => _clients.Remove(client)); }
            }
            catch (Exception e) { Log.Write("pipe client: " + e.Message); }
        }
    }

    private void Connected(Client client)
    {
        _clients.Add(client);
        SendStatus(client);
        // A trusted app is asked for its identity while the machine has none or only a
        // self-registered one.
        if (client.Trusted && (MachineStorage.Identity() is null || MachineStorage.IdentityIsSelfRegistered))
            Send(client, new AgentMessage { Type = "need-identity" });
        if (!client.Console) return;
        // A copy that opens while we're sharing already has the picture: tell it, or its info screen says
        // "starting up" until the next status change (which, while already sharing, there isn't).
        if (_engine?.State == HostStatus.Sharing) Send(client, new AgentMessage { Type = "sharing-started" });
        // A request that arrived before this app connected is shown to it again.
        if (_pending is not null) Send(client, new AgentMessage { Type = "incoming", SessionId = _pending, Label = _pendingLabel });
    }

    private void Send(Client client, AgentMessage message)
    {
        // Writes to one client are serialised by locking it; a failed write is ignored, and the
        // client is removed when its reader ends.
        lock (client) { try { client.Writer.WriteLine(message.Serialize()); } catch { } }
    }

    /// <summary>
    /// Events about the screen and requests go only to apps in the agent's own session.
    /// </summary>
    private void SendConsole(AgentMessage message)
        { foreach (var client in _clients.Where(c => c.Console)) Send(client, message); }

    private void Broadcast() { foreach (var client in _clients) SendStatus(client); }

    private void SendStatus(Client client)
    {
        // Local copy so every field below is read from the same engine.
        var engine = _engine;
        // Without an engine the state reads Starting and every engine field is null, so it is left
        // out of the JSON.
        Send(client, new AgentMessage
        {
            Type = "status",
            State = engine?.State ?? HostStatus.Starting,
            StatusMessage = engine?.StatusMessage,
            RemoteId = engine?.RemoteId,
            Label = engine?.ViewerLabel,
            Direct = engine?.Direct,
            SecurityCode = engine?.SecurityCode,
            AllowControl = _settings.AllowControl,
            AllowFiles = _settings.AllowFiles,
            AllowDownloads = _settings.AllowDownloads,
            AllowAudio = _settings.AllowAudio,
            AudioSending = engine?.AudioSending,
            Desktop = RbClientMethods.WindowsInputDesktop(),
            Console = client.Console
        });
    }

    /// <summary>When the app is newer than this service, ask the service to update itself (at most every ten minutes).</summary>
    private void AskServiceToUpdateIfOlder(string? appVersion)
    {
        // Example: app "1.4.2" against service "1.4.0" asks for an update; an equal, older or
        // unparsable version does nothing.
        if (!System.Version.TryParse(appVersion, out var app) || !System.Version.TryParse(AppInfo.Version, out var here) || app <= here) return;
        // At most one request per ten minutes, however often apps say hello.
        if (DateTime.UtcNow - _updateAsked < TimeSpan.FromMinutes(10)) return;
        _updateAsked = DateTime.UtcNow;
        Log.Write($"app {app} is newer than the service {here}: asking the service to update");
        ServiceUpdate.RequestNow();
    }

    private void Handle(AgentMessage m, Client from)
    {
        // Drops messages that were queued before their client disconnected.
        if (!_clients.Contains(from)) return;
        switch (m.Type)
        {
            // The hello message carries the app's version in Text.
            case "hello":
                SendStatus(from);
                AskServiceToUpdateIfOlder(m.Text);
                break;
            // Needs all three identity fields from a trusted app; if an account identity is
            // already stored it is kept and only the engine start is retried.
            case "identity" when from.Trusted && m.DeviceId is not null && m.Secret is not null && m.RemoteId is not null:
                if (MachineStorage.Identity() is null || MachineStorage.IdentityIsSelfRegistered)
                    Adopt(new DeviceIdentity(m.DeviceId, m.Secret, m.RemoteId), m.Key);
                else StartEngine();
                break;
            // Only the console app may answer, and only for the request now pending; an answer for
            // an older session id is ignored.
            case "accept" when from.Console && m.SessionId is not null && m.SessionId == _pending:
                _engine?.Accept(m.SessionId);
                break;
            case "reject" when from.Console && m.SessionId is not null && m.SessionId == _pending:
                _engine?.Reject(m.SessionId, "La otra persona ha rechazado la conexión");
                break;
            case "disconnect" when from.Trusted:
                _engine?.DisconnectViewer("La otra persona ha cerrado la sesión");
                break;
            case "allow-control" when from.Trusted && m.AllowControl is { } allow:
                _settings.AllowControl = allow;
                MachineStorage.Save(_settings);
                // With no engine running, the change is broadcast here so apps still see it.
                if (_engine is not null) _engine.AllowControl = allow;
                else Broadcast();
                break;
            case "allow-files" when from.Trusted && m.AllowFiles is { } allowFiles:
                _settings.AllowFiles = allowFiles;
                MachineStorage.Save(_settings);
                Broadcast();
                break;
            case "allow-downloads" when from.Trusted && m.AllowDownloads is { } allowDownloads:
                _settings.AllowDownloads = allowDownloads;
                MachineStorage.Save(_settings);
                Broadcast();
                break;
            case "allow-audio" when from.Trusted && m.AllowAudio is { } allowAudio:
                _settings.AllowAudio = allowAudio;
                MachineStorage.Save(_settings);
                Broadcast();
                break;
            // Bitrate isn't part of the status message, so nothing is broadcast.
            case "bitrate" when from.Trusted && m.Bitrate is { } bitrate:
                _settings.Bitrate = bitrate;
                MachineStorage.Save(_settings);
                _engine?.SetBitrate(bitrate);
                break;
            case "clipboard" when from.Console && m.Text is not null:
                _engine?.SendClipboard(m.Text);
                break;
            case "reconnect" when from.Trusted:
                _engine?.Reconnect();
                break;
            // A claim from an untrusted app gets a 403 reply with the same RequestId, so the app
            // can match it.
            case "claim" when m.Token is not null:
                if (from.Trusted) Claim(from, m.Token, m.Name, m.RequestId);
                else Send(from, new AgentMessage { Type = "claimed", RequestId = m.RequestId, ErrorStatus = 403, Error = "Solo quien activó el acceso desatendido (o quien está delante del equipo) puede añadirlo a una cuenta" });
                break;
        }
    }

    private void Claim(Client from, string token, string? name, int? requestId)
    {
        // The running engine's identity is used first, otherwise the stored one; with neither, the
        // reply is 409.
        var identity = _engine?.Identity ?? MachineStorage.Identity();
        if (identity is null) { Send(from, new AgentMessage { Type = "claimed", RequestId = requestId, Error = "Este equipo aún no está registrado", ErrorStatus = 409 }); return; }
        // A separate Api carrying the account token, used only for this claim.
        var api = new Api(new Uri(_settings.Server.TrimEnd('/') + "/"), token);
        _ = Task.Run(async () =>
        {
            try
            {
                await api.Claim(identity, name);
                Post(() =>
                {
                    _engine?.Reconnect();       // pick up the new credentials + key without restarting the agent
                    Send(from, new AgentMessage { Type = "claimed", RequestId = requestId });
                });
            }
            catch (Exception e)
            {
                var error = e as ApiException;
                // Failures that aren't ApiException report status 0 and code "network".
                var status = error?.Status ?? 0;
                var code = error is null ? "network" : error.Code;
                // The reply is posted so it is sent from the queue like every other message.
                Post(() => Send(from, new AgentMessage { Type = "claimed", RequestId = requestId, Error = e.Message, ErrorStatus = status, ErrorCode = code }));
            }
        });
    }

    /// <summary>
    /// Every engine change is pushed to all connected apps.
    /// </summary>
    void IHostFrontend.Changed()
    {
        Broadcast();
        // The first time the machine goes offline, run the diagnosis in the background.
        if (!_diagnosed && _engine?.State == HostStatus.Offline)
        {
            // Set before the task starts, so the diagnosis runs once per agent process.
            _diagnosed = true;
            _ = Task.Run(() => { try { ServiceSetup.Diagnose(null, null); } catch (Exception e) { Log.Write("diagnose: " + Api.Describe(e)); } });
        }
    }
    void IHostFrontend.Incoming(string sessionId, string label)
    {
        // With no console app to ask, the request is rejected at once instead of waiting.
        if (!_clients.Any(c => c.Console)) { _engine?.Reject(sessionId, "No hay nadie delante del otro equipo para aceptar la conexión"); return; }
        _pending = sessionId;
        _pendingLabel = label;
        SendConsole(new AgentMessage { Type = "incoming", SessionId = sessionId, Label = label });
        // After 65 s the request is rejected only if it is still the pending one; an answered or
        // replaced request is left alone.
        _ = Task.Delay(TimeSpan.FromSeconds(65)).ContinueWith(_ => Post(() =>
        {
            if (_pending == sessionId) _engine?.Reject(sessionId, "La otra persona ha rechazado la conexión");
        }));
    }
    void IHostFrontend.IncomingClosed()
    {
        // Nothing to close if no request is pending, so no message is sent.
        if (_pending is null) return;
        _pending = null;
        _pendingLabel = null;
        SendConsole(new AgentMessage { Type = "close-incoming" });
    }
    void IHostFrontend.SharingStarted() => SendConsole(new AgentMessage { Type = "sharing-started" });
    void IHostFrontend.SharingStopped() => SendConsole(new AgentMessage { Type = "sharing-stopped" });
    void IHostFrontend.RemoteClipboard(string text) => SendConsole(new AgentMessage { Type = "clipboard", Text = text });
    void IHostFrontend.FilesReceived(string folder, string[] names, string from) => SendConsole(new AgentMessage { Type = "files", Folder = folder, Names = names, Label = from });
    void IHostFrontend.FilesDownloaded(string[] names, string by) => SendConsole(new AgentMessage { Type = "files-downloaded", Names = names, Label = by });
    /// <summary>Where received files go for the console user, but only while receiving files is allowed,
    /// so turning it off takes effect without restarting.</summary>
    string? IHostFrontend.IncomingFilesFolder() => _settings.AllowFiles ? IncomingFiles.ForConsoleUser() : null;
    /// <summary>
    /// Like the incoming folder: null while downloads are turned off, so the setting applies
    /// without a restart.
    /// </summary>
    string? IHostFrontend.SharedFilesRoot() => _settings.AllowDownloads ? IncomingFiles.ConsoleUserProfile() : null;
    bool IHostFrontend.AudioAllowed() => _settings.AllowAudio;

    private sealed class Client
    {
        /// <summary>
        /// Trusted is true for the console app or the owner's app.
        /// </summary>
        public Client(StreamWriter writer, uint session, bool isConsole, bool isOwner) { Writer = writer; Session = session; Console = isConsole; Trusted = isConsole || isOwner; }
        public StreamWriter Writer { get; }
        public uint Session { get; }
        public bool Console { get; }
        /// <summary>The owner's own app, or a copy running in the console session.</summary>
        public bool Trusted { get; }
    }
}
