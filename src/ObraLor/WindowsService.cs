using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace ObraLor;

/// <summary>
/// The ObraLor service (ObraLor.exe --service, as LocalSystem): keeps the agent running in the
/// console session, sends Ctrl+Alt+Supr when the agent asks and installs new versions.
/// </summary>
sealed class WindowsService : ServiceBase
{
    const uint NoSession = 0xFFFFFFFF;
    static readonly TimeSpan UpdateEvery = TimeSpan.FromHours(4);

    readonly ManualResetEvent _stopped = new(false);
    readonly AutoResetEvent _consoleChanged = new(false);
    EventWaitHandle? _sas, _update;
    Thread? _agents;

    [DllImport("kernel32.dll")]
    static extern uint WTSGetActiveConsoleSessionId();

    [DllImport("kernel32.dll")]
    static extern IntPtr GetCurrentProcess();

    [DllImport("kernel32.dll")]
    static extern bool CloseHandle(IntPtr handle);

    [DllImport("kernel32.dll", SetLastError = true)]
    static extern bool TerminateProcess(SafeWaitHandle process, uint exitCode);

    [DllImport("advapi32.dll", SetLastError = true)]
    static extern bool OpenProcessToken(IntPtr process, uint access, out IntPtr token);

    [DllImport("advapi32.dll", SetLastError = true)]
    static extern bool DuplicateTokenEx(IntPtr token, uint access, IntPtr attributes,
        int impersonationLevel, int tokenType, out IntPtr newToken);

    [DllImport("advapi32.dll", SetLastError = true)]
    static extern bool SetTokenInformation(IntPtr token, int infoClass, ref uint info, int length);

    [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    static extern bool CreateProcessAsUser(IntPtr token, string application, StringBuilder commandLine,
        IntPtr processAttributes, IntPtr threadAttributes, bool inheritHandles, uint flags,
        IntPtr environment, string directory, ref StartupInfo startup, out ProcessInformation info);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct StartupInfo
    {
        public int cb;
        public string? lpReserved, lpDesktop, lpTitle;
        public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
        public short wShowWindow, cbReserved2;
        public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
    }

    struct ProcessInformation
    {
        public IntPtr hProcess, hThread;
        public int dwProcessId, dwThreadId;
    }

    sealed class ProcessHandle : WaitHandle
    {
        public ProcessHandle(IntPtr process) => SafeWaitHandle = new SafeWaitHandle(process, true);
    }

    WindowsService()
    {
        ServiceName = "ObraLor";
        CanHandleSessionChangeEvent = true;
    }

    public static int Run()
    {
        ServiceBase.Run(new WindowsService());
        return 0;
    }

    protected override void OnStart(string[] args)
    {
        Log.UseFile(Path.Combine(MachineStorage.Logs, "service.log"));
        Log.Write($"service {AppInfo.Version} from {AppContext.BaseDirectory}");
        // Created here so the agent can open them: only a service can send Ctrl+Alt+Supr.
        _sas = new EventWaitHandle(false, EventResetMode.AutoReset, SecureAttention.EventName);
        _update = new EventWaitHandle(false, EventResetMode.AutoReset, ServiceUpdate.EventName);
        _agents = new Thread(KeepAgent) { IsBackground = true, Name = "rb-service-agent" };
        _agents.Start();
        new Thread(SendSasWhenAsked) { IsBackground = true, Name = "rb-service-sas" }.Start();
        new Thread(UpdateWhenDue) { IsBackground = true, Name = "rb-service-update" }.Start();
    }

    protected override void OnStop()
    {
        _stopped.Set();
        _agents?.Join();
        Log.Write("service stopped");
    }

    protected override void OnSessionChange(SessionChangeDescription change)
    {
        if (change.Reason == SessionChangeReason.ConsoleConnect) _consoleChanged.Set();
    }

    // One agent, in the console session: started again when it exits (it restarts itself on purpose)
    // or when the console moves to another session.
    void KeepAgent()
    {
        while (!_stopped.WaitOne(TimeSpan.FromSeconds(1)))
        {
            uint session = WTSGetActiveConsoleSessionId();
            using var agent = session == NoSession ? null : StartAgent(session);
            if (agent is null) { WaitHandle.WaitAny([_stopped, _consoleChanged], TimeSpan.FromSeconds(5)); continue; }
            int woke;
            while ((woke = WaitHandle.WaitAny([agent, _stopped, _consoleChanged])) == 2 &&
                   WTSGetActiveConsoleSessionId() == session) { }
            if (woke == 0) Log.Write("agent exited");
            else TerminateProcess(agent.SafeWaitHandle, 0);
        }
    }

    // The agent runs as SYSTEM, like the service, but in the console session and on its desktop.
    static ProcessHandle? StartAgent(uint session)
    {
        const uint TokenDuplicate = 0x0002, MaximumAllowed = 0x02000000;
        const int SecurityImpersonation = 2, TokenPrimary = 1, TokenSessionId = 12;
        IntPtr token = 0, agentToken = 0;
        try
        {
            var exe = Path.Combine(AppContext.BaseDirectory, "ObraLor.exe");
            var startup = new StartupInfo { cb = Marshal.SizeOf<StartupInfo>(), lpDesktop = @"winsta0\default" };
            if (!OpenProcessToken(GetCurrentProcess(), TokenDuplicate, out token) ||
                !DuplicateTokenEx(token, MaximumAllowed, 0, SecurityImpersonation, TokenPrimary, out agentToken) ||
                !SetTokenInformation(agentToken, TokenSessionId, ref session, sizeof(uint)) ||
                !CreateProcessAsUser(agentToken, exe, new StringBuilder($"\"{exe}\" --agent"), 0, 0, false, 0, 0,
                    AppContext.BaseDirectory, ref startup, out var info))
                throw new Win32Exception();
            CloseHandle(info.hThread);
            Log.Write($"agent {info.dwProcessId} started in session {session}");
            return new ProcessHandle(info.hProcess);
        }
        catch (Win32Exception e)
        {
            Log.Write($"agent in session {session}: {e.Message}");
            return null;
        }
        finally
        {
            if (token != 0) CloseHandle(token);
            if (agentToken != 0) CloseHandle(agentToken);
        }
    }

    void SendSasWhenAsked()
    {
        while (WaitHandle.WaitAny([_stopped, _sas!]) == 1)
        {
            Log.Write("sending Ctrl+Alt+Del");
            SecureAttention.SendSAS(false);
        }
    }

    // A newer version is installed by that version itself: ServiceSetup.Install stops this service,
    // copies the new one under Program Files and starts it.
    void UpdateWhenDue()
    {
        while (WaitHandle.WaitAny([_stopped, _update!], UpdateEvery) != 0)
        {
            try
            {
                var server = MachineStorage.Settings().Server;
                var folder = Updater.Fetch(new Uri(server)).GetAwaiter().GetResult();
                if (folder is null) continue;
                Log.Write("installing the version in " + folder);
                var start = new ProcessStartInfo(Path.Combine(folder, "ObraLor.exe")) { UseShellExecute = false };
                start.ArgumentList.Add("--install-service");
                start.ArgumentList.Add(server);
                Process.Start(start)?.Dispose();
            }
            catch (Exception e) { Log.Write("update: " + e.Message); }
        }
    }
}
