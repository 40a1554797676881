using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace ObraLor;

/// <summary>Per-user state in %LocalAppData%\RemoteBite\data: the device identity, the E2E key,
/// the account token, and the settings. Secrets are DPAPI-protected for the current user.</summary>
public static class Storage
{
    public static string Folder { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObraLor", "data");

    static string PathFor(string name) => Path.Combine(Folder, name);

    /// <summary>
    /// The first 12 hex digits of SHA-256 of the text, in lowercase. This gives each server or
    /// device its own file names without putting the text itself in them.
    /// </summary>
    internal static string Key(string server)
        => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(server)))[..12].ToLowerInvariant();

    public static byte[]? ReadSecret(string name)
    {
        try
        {
            var p = PathFor(name);
            if (!File.Exists(p)) return null;
            // The "ObraLor" entropy must match the one used in WriteSecret. With any other value,
            // existing files fail to decrypt.
            return ProtectedData.Unprotect(File.ReadAllBytes(p), Encoding.UTF8.GetBytes("ObraLor"), DataProtectionScope.CurrentUser);
        }
        // Only a missing file is no secret: one that can't be read or decrypted now throws, so it isn't replaced.
        catch (FileNotFoundException) { return null; }
    }

    public static void WriteSecret(string name, byte[] data)
    {
        Directory.CreateDirectory(Folder);
        var p = PathFor(name);
        // Written to a temporary file first, so an interrupted write leaves the previous value in place.
        var temp = p + ".tmp";
        File.WriteAllBytes(temp, ProtectedData.Protect(data, Encoding.UTF8.GetBytes("ObraLor"), DataProtectionScope.CurrentUser));
        File.Move(temp, p, overwrite: true);
    }

    public static void Delete(string name)
    { try { File.Delete(PathFor(name)); } catch { } }

    public static T? ReadJson<T>(string name, bool secret = false)
    {
        try
        {
            var bytes = secret ? ReadSecret(name) : File.Exists(PathFor(name)) ? File.ReadAllBytes(PathFor(name)) : null;
            if (bytes is null) return default;
            return JsonSerializer.Deserialize<T>(bytes);
        }
        catch (Exception e) when (!secret || e is JsonException) { return default; }
    }

    public static void WriteJson<T>(string name, T value, bool secret = false)
    {
        var bytes = JsonSerializer.SerializeToUtf8Bytes(value);
        if (secret) { WriteSecret(name, bytes); return; }
        Directory.CreateDirectory(Folder);
        // Plain files are written in place, without the temporary-file step secrets get.
        File.WriteAllBytes(PathFor(name), bytes);
    }

    public static DeviceIdentity? Identity(string server) => ReadJson<DeviceIdentity>("identity-" + Key(server) + ".bin", secret: true);
    public static void SaveIdentity(string server, DeviceIdentity id) => WriteJson("identity-" + Key(server) + ".bin", id, secret: true);

    public static string? AccountToken(string server)
    {
        try
        {
            var b = ReadSecret("account-" + Key(server) + ".bin");
            return b is null ? null : Encoding.UTF8.GetString(b);
        }
        catch { return null; }     // unreadable now: signed out for this run, the stored token stays
    }
    public static void SaveAccountToken(string server, string? token)
    {
        // A null token means signed out: the stored file is deleted.
        if (token is null) { Delete("account-" + Key(server) + ".bin"); return; }
        WriteSecret("account-" + Key(server) + ".bin", Encoding.UTF8.GetBytes(token));
    }

    public static (byte[] Secret, byte[] Public) EncryptionKey(string deviceId)
    {
        // Keyed by the device id, not by the server.
        var name = "e2e-" + Key(deviceId) + ".bin";
        var raw = ReadSecret(name);
        // Only a stored 32-byte secret is reused, and its public key is derived from it. Any other
        // length is replaced by a newly generated key. An unreadable file throws instead.
        if (raw is { Length: 32 })
            return (raw, uniffi.rb_client.RbClientMethods.IdentityPublicKey(raw));
        var id = uniffi.rb_client.RbClientMethods.GenerateIdentityKey();
        WriteSecret(name, id.secret);
        return (id.secret, id.@public);
    }
}
