using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace ObraLor;

internal static class IncomingFiles
{
    private const string Subfolder = "ObraLor";

    // Known folder ids: the user's Downloads and the public Downloads.
    private static readonly Guid FOLDERID_Downloads = new("374DE290-123F-4565-9164-39C4925E467B");
    private static readonly Guid FOLDERID_PublicDownloads = new("3D644C9B-1FB8-4F30-9B45-F670235F79C0");

    [DllImport("shell32.dll")]
    private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid id, uint flags, nint token, out nint path);
    [DllImport("kernel32.dll")] private static extern uint WTSGetActiveConsoleSessionId();
    [DllImport("wtsapi32.dll", SetLastError = true)]
    private static extern bool WTSQueryUserToken(uint sessionId, out nint token);
    [DllImport("kernel32.dll")] private static extern bool CloseHandle(nint handle);

    // The profile directory of the account behind a token.
    [DllImport("userenv.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool GetUserProfileDirectoryW(nint token, [Out] char[]? profileDir, ref uint size);

    // "C:\Users\<person>\Downloads\ObraLor"
    public static string ForCurrentUser()
    {
        var folder = KnownFolder(FOLDERID_Downloads, 0) ?? Fallback();
        return Path.Combine(folder, Subfolder);
    }

    // The person actually at the machine, whatever account the agent is running as:
    // "C:\Users\<person>\Downloads\ObraLor". Falls back to the common Downloads (and from there
    // to %PUBLIC%) when nobody is at the console or the token cannot be taken.
    public static string ForConsoleUser()
    {
        try
        {
            uint session = WTSGetActiveConsoleSessionId();
            if (session != uint.MaxValue && WTSQueryUserToken(session, out var token))
            {
                try
                {
                    var folder = KnownFolder(FOLDERID_Downloads, token);
                    if (folder != null)
                        return Path.Combine(folder, Subfolder);
                }
                finally { CloseHandle(token); }
            }
        }
        catch (Exception ex) { Log.Write($"downloads folder: {ex.Message}"); }
        return Path.Combine(KnownFolder(FOLDERID_PublicDownloads, 0) ?? Fallback(), Subfolder);
    }

    // The profile directory of the account in the console session, cached for a minute. Null when
    // nobody is at the console, the directory is missing, or it is the agent's own or a system profile.
    public static string? ConsoleUserProfile()
    {
        try
        {
            uint session = WTSGetActiveConsoleSessionId();
            if (session == uint.MaxValue) return null;

            lock (ProfileLock)
                if (_profile is { } p && p.Session == session && DateTime.UtcNow - p.At < TimeSpan.FromMinutes(1))
                    return p.Directory;

            if (!WTSQueryUserToken(session, out var token)) return null;
            string? folder;
            try { folder = ProfileDirectory(token); }
            finally { CloseHandle(token); }

            if (folder == null || !Directory.Exists(folder) || IsSystemProfile(folder)) return null;
            lock (ProfileLock) _profile = (session, folder, DateTime.UtcNow);
            return folder;
        }
        catch (Exception ex) { Log.Write($"console user profile: {ex.Message}"); return null; }
    }

    private static readonly object ProfileLock = new();
    private static (uint Session, string Directory, DateTime At)? _profile;

    private static string? ProfileDirectory(nint token)
    {
        uint size = MAX_PATH;
        for (int attempt = 0; attempt < 2; attempt++)
        {
            var buffer = new char[size];
            if (GetUserProfileDirectoryW(token, buffer, ref size))
            {
                var path = new string(buffer);
                int nul = path.IndexOf('\0');
                return (nul >= 0 ? path[..nul] : path) is { Length: > 0 } result ? result : null;
            }
            if (Marshal.GetLastWin32Error() != 122) return null; // ERROR_INSUFFICIENT_BUFFER
        }
        return null;
    }

    // The agent's own profile, or anything under the Windows folder (where the SYSTEM profile lives),
    // belongs to no person.
    private static bool IsSystemProfile(string path)
    {
        static string Norm(string p) => Path.GetFullPath(p).TrimEnd('\\') + @"\";
        var full = Norm(path);
        var windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        if (windows.Length > 0 && full.StartsWith(Norm(windows), StringComparison.OrdinalIgnoreCase)) return true;
        var user = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        return user.Length > 0 && string.Equals(full, Norm(user), StringComparison.OrdinalIgnoreCase);
    }

    private const int MAX_PATH = 260;

    private static string Fallback() =>
        Path.Combine(Environment.GetEnvironmentVariable("PUBLIC") ?? @"C:\Users\Public", "Downloads");

    private static string? KnownFolder(Guid id, nint token)
    {
        try
        {
            if (SHGetKnownFolderPath(id, 0, token, out var p) != 0) return null;
            try { var s = Marshal.PtrToStringUni(p); return string.IsNullOrEmpty(s) ? null : s; }
            finally { Marshal.FreeCoTaskMem(p); }
        }
        catch { return null; }
    }

    public static void Show(string folder, string[] names)
    {
        try
        {
            string? single = names.Length == 1 ? Path.Combine(folder, names[0]) : null;
            string args = single != null && File.Exists(single)
                ? $"/select,\"{single}\""     // a single existing file: open its folder with it selected
                : $"\"{folder}\"";           // otherwise just the folder
            Process.Start(new ProcessStartInfo("explorer.exe", args) { UseShellExecute = false });
        }
        catch (Exception ex) { Log.Write($"show files: {ex.Message}"); }
    }
}
