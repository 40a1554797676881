using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using uniffi.rb_client;

namespace ObraLor;

// Machine-wide storage under %ProgramData%\RemoteBite that does not depend on who is logged in.
//
//   - the device identity, DPAPI protected for this machine
//   - the end-to-end key, DPAPI protected for this machine
//
// Settings are read from disk on every call rather than cached.
static class MachineStorage
{
    public static string Root { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ObraLor");
    static string Data => Path.Combine(Root, "data");
    public static string Logs => Path.Combine(Root, "logs");

    // DPAPI entropy: ties an identity blob to this product, not just this machine.
    static readonly byte[] Entropy = Encoding.UTF8.GetBytes("ObraLor.Machine");

    public static void EnsureFolder()
    {
        // The folder holds the secrets and the logs. Inheritance is cut off and only SYSTEM and
        // administrators get access, passed on to everything created beneath it.
        var acl = new DirectorySecurity();
        acl.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);
        const InheritanceFlags all = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
        foreach (var sid in new[] { WellKnownSidType.LocalSystemSid, WellKnownSidType.BuiltinAdministratorsSid })
            acl.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(sid, null), FileSystemRights.FullControl,
                all, PropagationFlags.None, AccessControlType.Allow));
        var info = new DirectoryInfo(Root);
        if (!info.Exists) info.Create(acl); else info.SetAccessControl(acl);
        Directory.CreateDirectory(Data);
        Directory.CreateDirectory(Logs);
    }

    static string PathFor(string name) => Path.Combine(Data, name);

    static byte[]? ReadSecret(string name)
    {
        try
        {
            var p = PathFor(name);
            return File.Exists(p) ? ProtectedData.Unprotect(File.ReadAllBytes(p), Entropy, DataProtectionScope.LocalMachine) : null;
        }
        catch { return null; }
    }

    static void WriteSecret(string name, byte[] data)
    {
        Directory.CreateDirectory(Data);
        var p = PathFor(name);
        File.WriteAllBytes(p + ".tmp", ProtectedData.Protect(data, Entropy, DataProtectionScope.LocalMachine));
        File.Move(p + ".tmp", p, true);
    }

    public static DeviceIdentity? Identity()
    {
        try
        {
            var b = ReadSecret("identity.bin");
            return b == null ? null : JsonSerializer.Deserialize<DeviceIdentity>(b);
        }
        catch { return null; }
    }

    public static void SaveIdentity(DeviceIdentity id, bool registeredHere = false)
    {
        WriteSecret("identity.bin", JsonSerializer.SerializeToUtf8Bytes(id));
        // Kept as a marker file so it survives restarts.
        var marker = PathFor("identity-self-registered");
        if (registeredHere) File.WriteAllText(marker, "");
        else if (File.Exists(marker)) File.Delete(marker);
    }

    public static bool IdentityIsSelfRegistered => File.Exists(PathFor("identity-self-registered"));

    public static (byte[] SecretKey, byte[] PublicKey) EncryptionKey(byte[]? adopt = null)
    {
        // A 32-byte key handed in is adopted and stored; otherwise the stored key is used, or a new
        // one is generated and stored.
        if (adopt is { Length: 32 }) WriteSecret("e2e.bin", adopt);
        var existing = ReadSecret("e2e.bin");
        if (existing is { Length: 32 }) return (existing, RbClientMethods.IdentityPublicKey(existing));
        var key = RbClientMethods.GenerateIdentityKey();
        WriteSecret("e2e.bin", key.secret);
        return (key.secret, key.@public);
    }

    public static MachineSettings Settings()
    {
        try
        {
            var p = PathFor("settings.json");
            return File.Exists(p)
                ? JsonSerializer.Deserialize<MachineSettings>(File.ReadAllBytes(p)) ?? new MachineSettings()
                : new MachineSettings();
        }
        catch { return new MachineSettings(); }
    }

    public static void Save(MachineSettings s)
    {
        Directory.CreateDirectory(Data);
        File.WriteAllBytes(PathFor("settings.json"), JsonSerializer.SerializeToUtf8Bytes(s));
    }
}

internal sealed class MachineSettings
{
    public string Server { get; set; } = "https://relay.example";
    public bool AllowControl { get; set; } = true;
    public bool AllowFiles { get; set; } = true;
    public bool AllowDownloads { get; set; } = true;
    public bool AllowAudio { get; set; } = true;
    public int Bitrate { get; set; } = 12_000_000;
    public string? OwnerSid { get; set; }
    public bool SasPolicySet { get; set; }
    public bool VirtualDisplayInstalled { get; set; }
}
