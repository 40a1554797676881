// Stand-in for the ObraLor service, for runs and tests here: the JSON API that the app's Api calls
// (email sign-in, accounts and their devices, anonymous devices, sessions), the relay's address,
// the signing keys, the update check and the health path. A plain in-memory stand-in: nothing is
// kept between runs, sign-in codes are "emailed" by printing them, and every account is on the
// free plan (nothing is paid).
//
//   dotnet ObraLor.Server.dll [--urls http://127.0.0.1:5180] [--releases FOLDER]
//
// Each emailed code is one console line: "code for EMAIL: NNNNNN".

using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5180");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var releases = app.Configuration["releases"];

// The free plan's devices and simultaneous sessions; a device is online this long after it was last heard from.
const int PlanDevices = 3, PlanSeats = 1, HeartbeatSeconds = 30;
var onlineFor = TimeSpan.FromMinutes(2);

var gate = new object();
var users = new Dictionary<string, Account>();                              // by email
var signedIn = new Dictionary<string, Account>();                           // by bearer token
var codes = new Dictionary<string, (string Code, DateTime Expires)>();      // by email
var devices = new Dictionary<string, Dev>();                                // by device id
var sessions = new Dictionary<string, Sess>();
var key = RandomNumberGenerator.GetBytes(32);                               // published as the Ed25519 key; signs the tokens

var unauthorized = Error(401, "UNAUTHORIZED", "Inicia sesión para continuar");
var noDevice = Error(404, "NOT_FOUND", "Ese equipo no existe");

string B64(byte[] bytes) => Base64Url.EncodeToString(bytes);
string Token(object claims)
{
    var signed = B64(JsonSerializer.SerializeToUtf8Bytes(new { alg = "HS256", typ = "JWT" })) + "." + B64(JsonSerializer.SerializeToUtf8Bytes(claims));
    return signed + "." + B64(HMACSHA256.HashData(key, Encoding.ASCII.GetBytes(signed)));
}
IResult Error(int status, string code, string message) => Results.Json(new { error = new { code, message } }, statusCode: status);
Account? Me(HttpRequest r) => signedIn.GetValueOrDefault(r.Headers.Authorization.ToString().Replace("Bearer ", ""));
IResult? Refuse(Dev? d, string password) =>
    d is null ? noDevice : d.Secret != password ? Error(403, "FORBIDDEN", "La contraseña del equipo no es correcta") : null;
bool Online(Dev d) => DateTime.UtcNow - d.Seen < onlineFor;
bool Active(Sess s) => !s.Ended && DateTime.UtcNow - s.Beat < TimeSpan.FromSeconds(3 * HeartbeatSeconds);

// The online devices of the same account on the same network, which can wake it.
int Helpers(Dev d) => d.Network is null ? 0 : devices.Values.Count(o => o != d && o.Owner == d.Owner && o.Network == d.Network && Online(o));
object View(Dev d) => new
{
    id = d.Id, remoteId = d.RemoteId, name = d.Name, platform = d.Platform, unattended = d.Owner is not null,
    online = Online(d), lastSeenAt = d.Seen?.ToString("O"), canWake = !Online(d) && Helpers(d) > 0,
};

IResult? Unreachable(Dev? target) =>
    target is null ? Error(404, "NOT_FOUND", "No hay ningún equipo con ese ID")
    : !Online(target) ? Error(409, "DEVICE_OFFLINE", "El otro equipo no está conectado") : null;
IResult Grant(Dev target, Sess s, string label, string mode)
{
    sessions[s.Id] = s;
    return Results.Json(new
    {
        session = new { id = s.Id }, token = Token(new { sid = s.Id, label, mode }),
        hostKey = target.HostKey, heartbeatInterval = HeartbeatSeconds, mode,
    });
}
IResult Touch(Sess? s, bool end)
{
    if (s is null) return Error(404, "NOT_FOUND", "Esa sesión no existe");
    if (end) s.Ended = true;
    else if (!Active(s)) return Error(404, "SESSION_ENDED", "La sesión ha terminado");
    else s.Beat = DateTime.UtcNow;
    return Results.NoContent();
}

app.MapGet("api/health", () => Results.Json(new { status = "ok" }));

// ---- email sign-in ----

app.MapPost("api/auth/email-otp/send-verification-otp", (SignInBody b) =>
{
    var email = b.Email.Trim().ToLowerInvariant();
    var code = RandomNumberGenerator.GetInt32(1_000_000).ToString("D6");
    lock (gate) codes[email] = (code, DateTime.UtcNow.AddMinutes(10));
    Console.WriteLine($"code for {email}: {code}");
    return Results.Json(new { success = true });
});

app.MapPost("api/auth/sign-in/email-otp", (SignInBody b, HttpResponse res) =>
{
    var email = b.Email.Trim().ToLowerInvariant();
    lock (gate)
    {
        if (!codes.TryGetValue(email, out var sent) || sent.Code != b.Otp) return Error(400, "INVALID_OTP", "El código no es correcto");
        codes.Remove(email);
        if (sent.Expires < DateTime.UtcNow) return Error(400, "OTP_EXPIRED", "El código ha caducado; pide otro");
        if (!users.TryGetValue(email, out var user)) users[email] = user = new Account(Guid.NewGuid().ToString("N"), email, "");
        var token = B64(RandomNumberGenerator.GetBytes(32));
        signedIn[token] = user;
        res.Headers["set-auth-token"] = token;
        return Results.Json(new { token, user });
    }
});

app.MapGet("api/auth/get-session", (HttpRequest r) =>
{
    lock (gate) return Me(r) is { } user ? Results.Json(new { user }) : Results.Content("null", "application/json");
});

app.MapPost("api/auth/sign-out", (HttpRequest r) =>
{
    lock (gate) signedIn.Remove(r.Headers.Authorization.ToString().Replace("Bearer ", ""));
    return Results.Json(new { success = true });
});

// ---- the account's devices ----

app.MapGet("api/v1/devices", (HttpRequest r) =>
{
    lock (gate)
        return Me(r) is { } me ? Results.Json(new { devices = devices.Values.Where(d => d.Owner == me).Select(View).ToArray() }) : unauthorized;
});

app.MapPatch("api/v1/devices/{id}", (string id, RenameBody b, HttpRequest r) =>
{
    lock (gate)
    {
        if (Me(r) is not { } me) return unauthorized;
        if (devices.GetValueOrDefault(id) is not { } d || d.Owner != me) return noDevice;
        d.Name = b.Name;
        return Results.Json(new { device = View(d) });
    }
});

app.MapPost("api/v1/devices/{id}/wake", (string id, HttpRequest r) =>
{
    lock (gate)
    {
        if (Me(r) is not { } me) return unauthorized;
        if (devices.GetValueOrDefault(id) is not { } d || d.Owner != me) return noDevice;
        var helpers = Helpers(d);
        if (helpers == 0) return Error(409, "NO_HELPERS", "Ningún equipo encendido de tu cuenta está en la misma red que este");
        return Results.Json(new { token = Token(new { helpers }), helpers });
    }
});

// The body's remoteId is the device id (as Api.Claim sends it); the secret proves the device is the caller's.
app.MapPost("api/v1/devices/claim", (ClaimBody b, HttpRequest r) =>
{
    lock (gate)
    {
        if (Me(r) is not { } me) return unauthorized;
        var d = devices.GetValueOrDefault(b.RemoteId);
        if (Refuse(d, b.Password) is { } refused) return refused;
        if (d!.Owner != me && devices.Values.Count(o => o.Owner == me) >= PlanDevices)
            return Error(403, "DEVICE_LIMIT", "Tu plan no admite más equipos. Mejora tu plan (o quita uno desde el panel) y este equipo se añadirá solo.");
        d.Owner = me;
        d.Name = b.Name;
        return Results.Json(new { device = View(d) });
    }
});

// ---- sessions ----

app.MapPost("api/v1/sessions", (SessionBody b, HttpRequest r) =>
{
    lock (gate)
    {
        if (Me(r) is not { } me) return unauthorized;
        var target = devices.Values.FirstOrDefault(d => d.RemoteId == b.TargetRemoteId);
        if (Unreachable(target) is { } refused) return refused;
        if (sessions.Values.Count(s => s.By == me && Active(s)) >= PlanSeats)
            return Error(403, "SEAT_LIMIT", "Todas las conexiones simultáneas de tu plan están en uso. Cierra otra conexión o mejora tu plan.");
        return Grant(target!, new Sess(me, null), me.Name is { Length: > 0 } name ? name : me.Email,
            target!.Owner == me ? "unattended" : "attended");
    }
});

app.MapPost("api/v1/anon/sessions", (SessionBody b) =>
{
    lock (gate)
    {
        var viewer = devices.GetValueOrDefault(b.DeviceId);
        if (Refuse(viewer, b.Password) is { } refused) return refused;
        var target = devices.Values.FirstOrDefault(d => d.RemoteId == b.TargetRemoteId);
        if (Unreachable(target) is { } gone) return gone;
        return Grant(target!, new Sess(null, viewer), viewer!.RemoteId, "attended");
    }
});

foreach (var act in new[] { "heartbeat", "end" })
{
    app.MapPost($"api/v1/sessions/{{id}}/{act}", (string id, HttpRequest r) =>
    {
        lock (gate)
        {
            if (Me(r) is not { } me) return unauthorized;
            return Touch(sessions.GetValueOrDefault(id) is { } s && s.By == me ? s : null, act == "end");
        }
    });
    app.MapPost($"api/v1/anon/sessions/{{id}}/{act}", (string id, SessionBody b) =>
    {
        lock (gate)
        {
            var viewer = devices.GetValueOrDefault(b.DeviceId);
            if (Refuse(viewer, b.Password) is { } refused) return refused;
            return Touch(sessions.GetValueOrDefault(id) is { } s && s.Viewer == viewer ? s : null, act == "end");
        }
    });
}

// ---- anonymous devices ----

app.MapPost("api/v1/anon/devices", (NewDeviceBody b) =>
{
    lock (gate)
    {
        string remoteId;
        do remoteId = RandomNumberGenerator.GetInt32(100_000_000, 1_000_000_000).ToString();
        while (devices.Values.Any(d => d.RemoteId == remoteId));
        var d = new Dev(Guid.NewGuid().ToString("N"), remoteId, B64(RandomNumberGenerator.GetBytes(24))) { Name = b.Name, Platform = b.Platform };
        devices[d.Id] = d;
        return Results.Json(new { device = new { id = d.Id, remoteId, name = d.Name }, secret = d.Secret });
    }
});

app.MapPost("api/v1/anon/devices/{id}/token", (string id, DeviceBody b) =>
{
    lock (gate)
    {
        var d = devices.GetValueOrDefault(id);
        if (Refuse(d, b.Password) is { } refused) return refused;
        d!.HostKey = b.PublicKey;
        d.Seen = DateTime.UtcNow;
        return Results.Json(new { token = Token(new { rid = d.RemoteId }), remoteId = d.RemoteId, organizationId = d.Owner?.Id });
    }
});

// The device's network is its router when the heartbeat names one, else the address it came from.
app.MapPost("api/v1/anon/devices/{id}/heartbeat", (string id, DeviceBody b, HttpContext c) =>
{
    lock (gate)
    {
        var d = devices.GetValueOrDefault(id);
        if (Refuse(d, b.Password) is { } refused) return refused;
        d!.Seen = DateTime.UtcNow;
        d.Network = b.Network?.Router is { Length: > 0 } router ? router : c.Connection.RemoteIpAddress?.ToString();
        return Results.NoContent();
    }
});

// ---- relay, keys, updates ----

// Its own address: the stand-in core doesn't dial a relay.
app.MapGet("api/v1/relay", (HttpRequest r) => Results.Json(new { host = r.Host.Host, port = r.Host.Port ?? 80, certSha256 = "" }));

app.MapGet(".well-known/jwks.json", () => Results.Json(new { keys = new[] { new { kty = "OKP", crv = "Ed25519", x = B64(key) } } }));

// The newest ObraLor-X.Y.Z.zip of the releases folder, served from releases/.
app.MapGet("api/v1/updates/windows", (HttpRequest r) =>
{
    var newest = (releases is null || !Directory.Exists(releases) ? [] : Directory.GetFiles(releases, "ObraLor-*.zip"))
        .Select(f => (File: f, Version: Version.TryParse(Path.GetFileNameWithoutExtension(f)["ObraLor-".Length..], out var v) ? v : null))
        .Where(x => x.Version is not null)
        .OrderByDescending(x => x.Version)
        .FirstOrDefault();
    if (newest.File is null) return Results.NoContent();
    using var zip = File.OpenRead(newest.File);
    return Results.Json(new
    {
        version = newest.Version!.ToString(),
        url = $"{r.Scheme}://{r.Host}/releases/{Path.GetFileName(newest.File)}",
        sha256 = Convert.ToHexStringLower(SHA256.HashData(zip)),
    });
});

app.MapGet("releases/{name}", (string name) =>
{
    var path = Path.GetFullPath(Path.Combine(releases ?? ".", Path.GetFileName(name)));
    return releases is not null && File.Exists(path) ? Results.File(path, "application/zip") : Results.NotFound();
});

app.Run();

record Account(string Id, string Email, string Name);
record SignInBody(string Email, string? Otp);
record RenameBody(string Name);
record ClaimBody(string RemoteId, string Password, string Name);
record SessionBody(string TargetRemoteId, string DeviceId, string Password);
record NewDeviceBody(string Name, string Platform);
record DeviceBody(string Password, string? PublicKey, Network? Network);
record Network(string? Router);

sealed class Dev(string id, string remoteId, string secret)
{
    public string Id = id, RemoteId = remoteId, Secret = secret, Name = "", Platform = "";
    public string? HostKey, Network;
    public Account? Owner;
    public DateTime? Seen;
}

sealed class Sess(Account? by, Dev? viewer)
{
    public string Id = Guid.NewGuid().ToString("N");
    public Account? By = by;
    public Dev? Viewer = viewer;
    public DateTime Beat = DateTime.UtcNow;
    public bool Ended;
}
