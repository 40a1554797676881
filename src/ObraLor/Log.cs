namespace ObraLor;

/// <summary>The program's log: timestamped lines appended to one file, once a file is set
/// (the service, the agent and the installer each log to their own under MachineStorage.Logs, the app
/// to app.log under Storage.Folder).</summary>
internal static class Log
{
    static readonly object Gate = new();
    static string? _file;

    public static void UseFile(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        lock (Gate) _file = path;
    }

    public static void Write(string line)
    {
        lock (Gate)
        {
            if (_file is null) return;
            try { File.AppendAllText(_file, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {line}{Environment.NewLine}"); }
            catch { /* a log line is never worth failing for */ }
        }
    }
}
