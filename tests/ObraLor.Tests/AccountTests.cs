using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using ObraLor;
using uniffi.rb_client;
using Xunit;

namespace ObraLor.Tests;

/// <summary>The account's jobs through Api on the server stand-in, Api's error mapping, and the updater.</summary>
public class AccountTests
{
    static string Email() => $"u{Guid.NewGuid():N}@example.com";

    [Fact]
    public async Task TheEmailedCodeSignsInAndAWrongOneDoesNot()
    {
        var email = Email();
        var api = Server.Shared.Api();
        await api.SendCode(email);
        var code = await Server.Shared.Code(email);
        var wrong = await Assert.ThrowsAsync<ApiException>(() => api.SignIn(email, code == "000000" ? "111111" : "000000"));
        Assert.Equal(400, wrong.Status);
        Assert.Null(api.Token);

        Assert.Equal(email, (await api.SignIn(email, code)).Email);
        Assert.Equal(email, (await api.CurrentUser())!.Email);
        await api.SignOut();
        Assert.Null(await new Api(Server.Shared.Url).CurrentUser());
    }

    [Fact]
    public async Task ClaimedPcsAreListedRenamedAndWokenThroughAnotherOnTheirNetwork()
    {
        var api = await Server.Shared.SignedIn(Email());
        using var awake = await Pc.Online();
        var asleep = await Pc.Registered(api);
        await api.Claim(awake.Identity, "Recepción");
        var claimed = await api.Claim(asleep, "Almacén");
        Assert.Equal(asleep.RemoteId, claimed.RemoteId);

        // Both report the same network; only the first stays online.
        await api.AnonymousHeartbeat(awake.Identity);
        await api.AnonymousHeartbeat(asleep);
        var devices = await api.Devices();
        Assert.Equal(["Almacén", "Recepción"], devices.Select(d => d.Name).Order());
        Assert.All(devices, d => Assert.True(d.Unattended));

        await api.RenameDevice(claimed.Id, "Almacén 2");
        Assert.Contains(await api.Devices(), d => d.Name == "Almacén 2");
        var stranger = await Server.Shared.SignedIn(Email());
        await Assert.ThrowsAsync<ApiException>(() => stranger.RenameDevice(claimed.Id, "Mío"));

        var grant = await api.WakeDevice(claimed.Id);
        Assert.Equal(1, grant.Helpers);
        var relay = await api.Relay();
        Assert.Equal(1u, RbClientMethods.Wake(new ServerInfo(relay.Host, relay.Port, relay.CertSha256), grant.Token));
    }

    [Fact]
    public async Task ThePlansLimitsAnswerWithCodesThatHaveTheirEnglishText()
    {
        var api = await Server.Shared.SignedIn(Email());
        var limit = await Assert.ThrowsAsync<ApiException>(async () =>
        {
            for (var i = 0; i < 10; i++) await api.Claim(await Pc.Registered(api), "PC " + i);
        });
        Assert.Equal("DEVICE_LIMIT", limit.Code);
        Assert.StartsWith("Your plan doesn't allow more computers", limit.Message);

        using var a = await Pc.Online();
        using var b = await Pc.Online();
        await api.StartSession(a.Identity.RemoteId, new byte[32]);
        var seats = await Assert.ThrowsAsync<ApiException>(() => api.StartSession(b.Identity.RemoteId, new byte[32]));
        Assert.Equal("SEAT_LIMIT", seats.Code);
        Assert.StartsWith("All your plan's simultaneous connections", seats.Message);
    }

    /// <summary>A one-answer HTTP server on loopback, for the answers the stand-in never gives.</summary>
    static async Task<ApiException> Answer(int status, string body)
    {
        var port = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        var served = listener.GetContextAsync().ContinueWith(t =>
        {
            var res = t.Result.Response;
            res.StatusCode = status;
            using (var w = new StreamWriter(res.OutputStream)) w.Write(body);
        });
        var e = await Assert.ThrowsAsync<ApiException>(() => new Api(new Uri(url), "token").Devices());
        await served;
        return e;
    }

    [Fact]
    public async Task ApiErrorsCarryTheServersCodeOrTheirOwn()
    {
        var e = await Answer(409, """{"error":{"code":"DEVICE_OFFLINE","message":"Conectar"}}""");
        Assert.Equal((409, "DEVICE_OFFLINE", "Connect"), (e.Status, e.Code, e.Message));   // translated when a row exists

        e = await Answer(401, """{"error":{"code":"UNAUTHORIZED","message":"no"}}""");
        Assert.Equal(L.T("Tu sesión ha caducado; vuelve a entrar"), e.Message);

        e = await Answer(429, "slow down");
        Assert.Equal((429, "HTTP_429", L.T("Demasiadas peticiones; espera un momento")), (e.Status, e.Code, e.Message));

        e = await Answer(500, """{"code":"BARE","message":"plano"}""");
        Assert.Equal(("BARE", "plano"), (e.Code, e.Message));

        e = await Assert.ThrowsAsync<ApiException>(() => new Api(new Uri("http://127.0.0.1:1/")).Relay());
        Assert.Equal((0, "OFFLINE"), (e.Status, e.Code));
    }

    [Fact]
    public async Task TheUpdaterFindsANewerReleaseAndChecksIt()
    {
        AppModel.Shared.Settings.Server = Server.Shared.Url.ToString();
        Assert.Null(await Updater.CheckNow());                     // no release: up to date

        var zip = Path.Combine(Server.Shared.Releases, "ObraLor-99.1.0.zip");
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        using (var w = new StreamWriter(archive.CreateEntry("ObraLor.exe").Open())) w.Write("nueva");
        string? available = null;
        Updater.Available += v => available = v;
        Assert.NotNull(await Updater.CheckNow());
        Assert.Equal("99.1.0", available);
        var unpacked = Path.Combine(Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory))!, "99.1.0");
        Assert.Equal("nueva", File.ReadAllText(Path.Combine(unpacked, "ObraLor.exe")));
        Directory.Delete(unpacked, true);
    }
}
