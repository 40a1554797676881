using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using uniffi.rb_client;

namespace ObraLor;

/// <summary>
/// Client for the ObraLor server's JSON API.
///
/// The same paths serve browsers and native clients: the bearer token browsers normally
/// carry in a cookie is returned by /api/auth/sign-in/email-otp in the `set-auth-token`
/// header, and we send it back as Authorization on every request.
/// </summary>
public sealed class Api
{
    public Uri BaseUrl { get; }
    public string? Token { get; set; }

    private readonly HttpClient _http;

    public Api(Uri baseUrl, string? token = null)
    {
        BaseUrl = baseUrl;
        Token = token;
        _http = new HttpClient { BaseAddress = baseUrl, Timeout = TimeSpan.FromSeconds(20) };

        // Identify as ObraLor.
        _http.DefaultRequestHeaders.UserAgent.ParseAdd("ObraLor-Windows/" + AppInfo.Version);
    }

    // ---- auth ------------------------------------------------------------

    public Task SendCode(string email) =>
        Send<JsonElement>(HttpMethod.Post, "api/auth/email-otp/send-verification-otp",
            new { email, type = "sign-in" }, auth: true);

    public async Task<User> SignIn(string email, string code)
    {
        using var res = await Raw(HttpMethod.Post, "api/auth/sign-in/email-otp",
            new { email, otp = code }, auth: false);
        if (!res.Headers.TryGetValues("set-auth-token", out var tokens))
            throw new ApiException(500, "NO_TOKEN", "El servidor no devolvió un token");
        Token = tokens.First();
        var envelope = await res.Content.ReadFromJsonAsync<UserEnvelope>(Json);
        return envelope!.User;
    }

    /// <summary>The signed-in user, or null when the token is no longer valid.</summary>
    public async Task<User?> CurrentUser()
    {
        using var res = await Raw(HttpMethod.Get, "api/auth/get-session", null, auth: true);
        var text = await res.Content.ReadAsStringAsync();
        if (string.IsNullOrWhiteSpace(text) || text == "null") return null;
        return JsonSerializer.Deserialize<UserEnvelope>(text, Json)?.User;
    }

    public async Task SignOut()
    {
        try { using var _ = await Raw(HttpMethod.Post, "api/auth/sign-out", new { }, auth: true); }
        catch { /* the token is discarded either way */ }
        Token = null;
    }

    // ---- devices ---------------------------------------------------------

    public async Task<Device[]> Devices() =>
        (await Send<DeviceList>(HttpMethod.Get, "api/v1/devices", null, auth: true)).Devices;

    public Task RenameDevice(string deviceId, string name) =>
        Send<JsonElement>(HttpMethod.Patch, $"api/v1/devices/{deviceId}", new { name }, auth: true);

    /// <summary>
    /// Wake a sleeping device so it can be reached again.
    /// </summary>
    public Task<WakeGrant> WakeDevice(string deviceId)
        => Send<WakeGrant>(HttpMethod.Post, $"api/v1/devices/{deviceId}/wake",
            new { }, auth: true);

    /// <summary>
    /// Register this computer under the signed-in account.
    /// </summary>
    public async Task<Device> Claim(DeviceIdentity id, string name) =>
        (await Send<DeviceEnvelope>(HttpMethod.Post, "api/v1/devices/claim", new
        {
            remoteId = id.DeviceId,
            password = id.Secret,
            name,
        }, auth: true)).Device;

    // Sessions

    public Task<SessionGrant> StartSession(string targetRemoteId, byte[] viewerKey) =>
        Send<SessionGrant>(HttpMethod.Post, "api/v1/sessions",
            new { targetRemoteId, viewerKey = Base64Url.Encode(viewerKey) }, auth: true);

    public Task Heartbeat(string sessionId) =>
        Send<JsonElement>(HttpMethod.Post, $"api/v1/sessions/{sessionId}/heartbeat",
            auth: true);

    public Task EndSession(string sessionId) =>
        Send<JsonElement>(HttpMethod.Post, $"api/v1/sessions/{sessionId}/end", auth: true);

    // ---- non-account devices --------------------------------------------

    /// <summary>Mint a fresh device identity on the server. The secret is returned once.</summary>
    public Task<Registration> RegisterAnonymous(string name) =>
        Send<Registration>(HttpMethod.Post, "api/v1/anon/devices",
            new { name, platform = "windows", version = AppInfo.Version }, auth: false);

    /// <summary>
    /// Present the device identity and a public key, get back a token to dial with.
    /// </summary>
    public Task<DeviceToken> AnonymousDeviceToken(DeviceIdentity id, byte[] publicKey) =>
        Send<DeviceToken>(HttpMethod.Post, $"api/v1/anon/devices/{id.DeviceId}/token",
            new
            {
                password = id.Secret,
                publicKey = Base64Url.Encode(publicKey),
                version = AppInfo.Version,
            }, auth: false);

    /// <summary>
    /// Report this device as alive, along with what it can see of its local network.
    /// </summary>
    public async Task AnonymousHeartbeat(DeviceIdentity id)
    {
        // Reading the adapters can block for seconds on a machine mid-network-change.
        var network = await Task.Run(NetworkPayload);
        await Send<JsonElement>(HttpMethod.Post, $"api/v1/anon/devices/{id.DeviceId}/heartbeat",
            new { password = id.Secret, network }, auth: false);
    }

    static bool _networkFailed;

    /// <summary>
    /// Every network adapter this computer can see, or null if that can't be told.
    /// </summary>
    static object? NetworkPayload()
    {
        try
        {
            NetworkInfo info = RbClientMethods.NetworkInfo();
            return new
            {
                adapters = info.cards.Take(16).Select(c => new
                {
                    mac = c.mac,
                    address = c.ipv4,
                    prefix = c.prefix,
                    wired = c.wired,
                }).ToArray(),
                router = info.gatewayMac,
            };
        }
        catch (Exception e)
        {
            // Logged once, so the client's console shows why the report is missing.
            if (!_networkFailed) Log.Write("network info: " + Describe(e));
            _networkFailed = true;
            return null;
        }
    }

    /// <summary>Start an anonymous session.</summary>
    public Task<SessionGrant> AnonymousSession(DeviceIdentity id, string targetRemoteId, byte[] viewerKey) =>
        Send<SessionGrant>(HttpMethod.Post, "api/v1/anon/sessions",
            new { deviceId = id.DeviceId, password = id.Secret, targetRemoteId, viewerKey = Base64Url.Encode(viewerKey) }, auth: false);

    public Task AnonymousSessionHeartbeat(DeviceIdentity id, string sessionId) =>
        Send<JsonElement>(HttpMethod.Post, $"api/v1/anon/sessions/{sessionId}/heartbeat",
            new { deviceId = id.DeviceId, password = id.Secret }, auth: false);

    public Task AnonymousEndSession(DeviceIdentity id, string sessionId) =>
        Send<JsonElement>(HttpMethod.Post, $"api/v1/anon/sessions/{sessionId}/end",
            new { deviceId = id.DeviceId, password = id.Secret }, auth: false);

    /// <summary>
    /// The hosted relay server, when this deployment runs one.
    /// </summary>
    public Task<Relay> Relay() =>
        Send<Relay>(HttpMethod.Get, "api/v1/relay", null, auth: false);

    /// <summary>
    /// The public halves of the server's signing keys, for verifying a grant.
    /// </summary>
    public async Task<byte[][]> SigningKeys()
    {
        var jwks = await Send<Jwks>(HttpMethod.Get, ".well-known/jwks.json", null, auth: false);
        var keys = jwks.Keys.Where(k => k.Kty == "OKP" && k.Crv == "Ed25519" && k.X is not null)
                            .Select(k => Base64Url.Decode(k.X!))
                            .ToArray();
        if (keys.Length == 0) throw new ApiException(0, "NO_KEYS", "El servidor no publica sus claves");
        return keys;
    }

    // ---- transport -------------------------------------------------------

    private async Task<T> Send<T>(HttpMethod method, string path, object? body = null, bool auth = true)
    {
        using var res = await Raw(method, path, body, auth);
        if (res.StatusCode == System.Net.HttpStatusCode.NoContent ||
            res.Content.Headers.ContentLength == 0)
            return default!;
        return (await res.Content.ReadFromJsonAsync<T>(Json))!;
    }

    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    // The wire shapes. All lower-camel.
    private sealed record UserEnvelope(User User);
    private sealed record DeviceList(Device[] Devices);
    private sealed record DeviceEnvelope(Device Device);
    private sealed record Jwks(JwkKey[] Keys);
    private sealed record JwkKey(
        [property: JsonPropertyName("kty")] string Kty,
        [property: JsonPropertyName("crv")] string Crv,
        [property: JsonPropertyName("x")]   string? X);

    // Shape of every non-2xx body. Both the platform's own errors and the app's nest
    // their code under `error`; the bare fields are kept so an error raised between
    // the two still reads.
    private sealed record ErrorBody(string Code, string Message);
    private sealed record ErrorEnvelope(ErrorBody? Error, string? Code, string? Message);

    /// <summary>
    /// Send a request and return the raw response on success. Throws <see cref="ApiException"/>
    /// with the server's code, which is what the UI shows.
    /// </summary>
    private async Task<HttpResponseMessage> Raw(HttpMethod method, string path, object? body, bool auth = true)
    {
        var req = new HttpRequestMessage(method, path);
        if (auth && Token is not null)
            req.Headers.Authorization =
                new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Token);
        if (body is not null)
            req.Content = JsonContent.Create(body, options: Json);

        HttpResponseMessage res;
        try { res = await _http.SendAsync(req); }
        catch (Exception e)
        {
            Log.Write($"{method} {path}: {Describe(e)}");
            throw new ApiException(0, "OFFLINE", "No hay conexión con ObraLor. Revisa tu conexión a internet.");
        }
        if (res.IsSuccessStatusCode) return res;

        var status = (int)res.StatusCode;
        var code = $"HTTP_{status}";
        var message = $"Error {status}";
        try
        {
            var env = await res.Content.ReadFromJsonAsync<ErrorEnvelope>(Json);
            code = env?.Error?.Code ?? env?.Code ?? code;
            message = env?.Error?.Message ?? env?.Message ?? message;
        }
        catch { /* non-JSON body; keep the HTTP code */ }
        res.Dispose();

        if (status == 429) message = "Demasiadas peticiones; espera un momento";
        if (status == 401 && code == "UNAUTHORIZED")
            message = "Tu sesión ha caducado; vuelve a entrar";
        throw new ApiException(status, code, L.Api(code, message));
    }

    /// <summary>
    /// An exception with every exception nested under it and its HRESULT, so a log line can say what
    /// actually failed.
    /// </summary>
    public static string Describe(Exception e)
    {
        var parts = new List<string>();
        for (Exception? ex = e; ex is not null; ex = ex.InnerException)
        {
            var code = ex is System.ComponentModel.Win32Exception w ? $" [0x{w.NativeErrorCode:X8}]"
                     : ex.HResult != 0 ? $" [0x{ex.HResult:X8}]" : "";
            var file = ex is FileNotFoundException fnf && fnf.FileName is { Length: > 0 } f
                ? $" (archivo: {f})" : "";
            parts.Add($"{ex.GetType().Name}{code}: {ex.Message}{file}");
        }
        return string.Join(" <- ", parts);
    }
}
