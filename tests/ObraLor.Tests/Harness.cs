using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using ObraLor;
using uniffi.rb_client;

namespace ObraLor.Tests;

static class Setup
{
    /// <summary>Before anything touches L or AppModel: English, no clipboard (it is WinRT), and
    /// downloads under a folder of the tests' own (IncomingFiles falls back to %PUBLIC%).</summary>
    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("RB_LANG", "en");
        Environment.SetEnvironmentVariable("PUBLIC", Temp.Folder("public"));
        AppModel.Shared.Settings.ShareClipboard = false;
    }
}

static class Temp
{
    public static string Folder(string name)
    {
        var path = Path.Combine(Path.GetTempPath(), "obralor-tests", name + "-" + Guid.NewGuid().ToString("N")[..8]);
        Directory.CreateDirectory(path);
        return path;
    }

    public static async Task Until(Func<bool> done, string what, int seconds = 15)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("waiting for " + what);
            await Task.Delay(20);
        }
    }
}

/// <summary>The server stand-in (stubs/server), one process for the whole run, on a free loopback port.</summary>
sealed class Server
{
    public static readonly Server Shared = new();

    public Uri Url { get; }
    public string Releases { get; } = Temp.Folder("releases");
    readonly ConcurrentDictionary<string, string> _codes = new();

    Server()
    {
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "server"))) root = Path.GetDirectoryName(root)!;
        var dll = Directory.GetFiles(Path.Combine(root, "stubs", "server", "bin"), "ObraLor.Server.dll", SearchOption.AllDirectories)[0];
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        foreach (var a in new[] { dll, "--urls", "http://127.0.0.1:0", "--releases", Releases }) start.ArgumentList.Add(a);
        var process = Process.Start(start)!;
        AppDomain.CurrentDomain.ProcessExit += (_, _) => process.Kill();
        var listening = new TaskCompletionSource<Uri>();
        process.OutputDataReceived += (_, e) =>
        {
            if (e.Data is null) return;
            if (Regex.Match(e.Data, @"Now listening on: (\S+)") is { Success: true } l) listening.TrySetResult(new Uri(l.Groups[1].Value + "/"));
            if (Regex.Match(e.Data, @"code for (\S+): (\d{6})") is { Success: true } c) _codes[c.Groups[1].Value] = c.Groups[2].Value;
        };
        process.BeginOutputReadLine();
        Url = listening.Task.Wait(TimeSpan.FromSeconds(60)) ? listening.Task.Result : throw new TimeoutException("server stand-in");
    }

    public Api Api() => new(Url);

    /// <summary>The code that the server "emailed".</summary>
    public async Task<string> Code(string email)
    {
        await Temp.Until(() => _codes.ContainsKey(email), "the code for " + email);
        _codes.TryRemove(email, out var code);
        return code!;
    }

    public async Task<Api> SignedIn(string email)
    {
        var api = Api();
        await api.SendCode(email);
        await api.SignIn(email, await Code(email));
        return api;
    }
}

/// <summary>Stands in for LocalHost's windows: records what the engine asks and tells.</summary>
sealed class Frontend : IHostFrontend
{
    public readonly ConcurrentQueue<(string Session, string Label)> Requests = new();
    public int Closed, Started, Stopped;
    public string? Inbox, Shared;
    public bool Audio;
    public (string Folder, string[] Names, string From)? Received;
    public (string[] Names, string By)? Downloaded;

    public void Changed() { }
    public void Incoming(string sessionId, string label) => Requests.Enqueue((sessionId, label));
    public void IncomingClosed() => Closed++;
    public void SharingStarted() => Started++;
    public void SharingStopped() => Stopped++;
    public void RemoteClipboard(string text) { }
    public string? IncomingFilesFolder() => Inbox;
    public void FilesReceived(string folder, string[] names, string from) => Received = (folder, names, from);
    public string? SharedFilesRoot() => Shared;
    public void FilesDownloaded(string[] names, string by) => Downloaded = (names, by);
    public bool AudioAllowed() => Audio;
}

/// <summary>A PC that has an ID and is online: its identity, its engine and what its frontend saw.
/// The engine's work runs on one queue thread, as AgentHost's does.</summary>
sealed class Pc : IDisposable
{
    public required DeviceIdentity Identity;
    public required HostEngine Engine;
    public required Frontend Frontend;
    readonly BlockingCollection<Action> _queue = new();

    Pc() => new Thread(() => { foreach (var a in _queue.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();

    public static async Task<Pc> Online(Api? api = null, bool allowControl = true)
    {
        api ??= Server.Shared.Api();
        var identity = await Registered(api);
        var key = RbClientMethods.GenerateIdentityKey();
        var frontend = new Frontend();
        Pc? pc = null;
        pc = new Pc
        {
            Identity = identity,
            Frontend = frontend,
            Engine = new HostEngine(api, identity, (key.secret, RbClientMethods.IdentityPublicKey(key.secret)), frontend,
                a => pc!._queue.Add(a), allowControl, 4_000_000),
        };
        pc.Engine.Start();
        await Temp.Until(() => pc.Engine.State == HostStatus.Online, "the PC to go online");
        return pc;
    }

    public static async Task<DeviceIdentity> Registered(Api api)
    {
        var created = await api.RegisterAnonymous("PC-" + Guid.NewGuid().ToString("N")[..6]);
        return new DeviceIdentity(created.Device.Id, created.Secret, created.Device.RemoteId);
    }

    /// <summary>The next request the frontend was asked about.</summary>
    public async Task<string> Request()
    {
        (string Session, string Label) r = default;
        await Temp.Until(() => Frontend.Requests.TryDequeue(out r), "an incoming request");
        return r.Session;
    }

    /// <summary>Once the engine's queue has run what was posted before.</summary>
    public Task Settled()
    {
        var done = new TaskCompletionSource();
        _queue.Add(done.SetResult);
        return done.Task;
    }

    public void Dispose() => Engine.Shutdown();
}

/// <summary>A viewer's session to a PC, accepted there and connected.</summary>
static class Sessions
{
    public static async Task<ViewerSession> Connected(Pc to, DeviceIdentity? from = null, Api? api = null)
    {
        var session = new ViewerSession(to.Identity.RemoteId, null);
        api ??= Server.Shared.Api();
        await session.Start(api, from ?? await Pc.Registered(api), useAccount: false);
        to.Engine.Accept(await to.Request());
        await Temp.Until(() => session.State == ViewerSession.Status.Connected, "the session to connect");
        return session;
    }
}
