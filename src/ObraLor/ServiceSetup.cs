using System.ComponentModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Security.Principal;
using Microsoft.Win32;
using ServiceController = System.ServiceProcess.ServiceController;

namespace ObraLor;

/// <summary>
/// Installs and removes the service from inside the program itself: copies the program
/// to a versioned folder under Program Files, registers ObraLor with the system and
/// adds the virtual screen when the machine needs one.
/// </summary>
static class ServiceSetup
{
    public static string ProgramRoot { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "ObraLor");

    const string PolicyKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";

    [DllImport("kernel32.dll", SetLastError = true)]
    static extern IntPtr OpenProcess(uint access, bool inherit, int pid);

    [DllImport("kernel32.dll")]
    static extern bool CloseHandle(IntPtr handle);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    static extern bool QueryFullProcessImageNameW(IntPtr process, int flags,
        System.Text.StringBuilder name, ref int size);

    public static bool IsInstalled()
    {
        // Reading Status throws when no service of that name exists.
        try { using var c = new ServiceController("ObraLor"); _ = c.Status; return true; }
        catch { return false; }
    }

    /// <summary>The version whose folder the service currently runs from.</summary>
    public static Version? InstalledVersion()
    {
        try
        {
            using var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\ObraLor");
            if (key?.GetValue("ImagePath") is not string image) return null;
            // ImagePath holds the quoted exe path followed by " --service", and the folder that
            // holds the exe is named after the version. For example, "\"C:\Program
            // Files\ObraLor\1.4.2\ObraLor.exe\" --service" splits to "C:\Program
            // Files\ObraLor\1.4.2\ObraLor.exe", which gives 1.4.2. A folder name that does not
            // parse as a version gives null.
            if (Version.TryParse(Path.GetFileName(Path.GetDirectoryName(image.Split('"', StringSplitOptions.RemoveEmptyEntries)[0]))!, out var v))
                return v;
            return null;
        }
        catch { return null; }
    }

    /// <summary>True when what is installed is older than this program.</summary>
    public static bool IsOlderThanApp()
    {
        var installed = InstalledVersion();
        // False when nothing is installed or the installed folder name is not a version.
        return installed is not null && Version.TryParse(AppInfo.Version, out var app) && installed < app;
    }

    /// <summary>
    /// Runs a copy of this program as administrator with the given arguments and turns
    /// its exit code into a message for the user, or null when it succeeded.
    /// </summary>
    public static async Task<string?> RunElevated(string arguments)
    {
        try
        {
            var start = new ProcessStartInfo(Environment.ProcessPath!, arguments)
            {
                UseShellExecute = true, Verb = "runas", WindowStyle = ProcessWindowStyle.Hidden
            };
            using var p = Process.Start(start)!;
            await p.WaitForExitAsync();
            // Codes come from Install and Uninstall: 5 means not administrator, 6 not enough disk,
            // 7 the old service is still pending deletion. Any other nonzero code points to the
            // install log.
            return p.ExitCode switch
            {
                0 => null,
                5 => L.T("Hace falta una cuenta de administrador para hacerlo."),
                6 => L.T("No hay espacio suficiente en el disco del sistema: hacen falta unos 250 MB libres."),
                7 => L.T("Windows aún está quitando el servicio anterior. Espera unos segundos y vuelve a activarlo."),
                var code => L.F("No se pudo completar (código {0}). Detalles en {1}",
                    code, Path.Combine(MachineStorage.Logs, "install.log"))
            };
        }
        catch (Win32Exception e) when (e.NativeErrorCode == 1223)
        {
            return L.T("Hace falta el permiso de administrador para hacerlo.");
        }
        catch (Exception e) { return e.Message; }
    }

    static bool IsAdmin() => new WindowsPrincipal(WindowsIdentity.GetCurrent())
        .IsInRole(WindowsBuiltInRole.Administrator);

    public static int Install(string? server)
    {
        // Return codes: 0 installed, 1 exception, 2 create failed, 3 start failed, 5 not
        // administrator, 6 not enough disk, 7 old service not yet gone.
        if (!IsAdmin()) return 5;
        try
        {
            MachineStorage.EnsureFolder();
            Log.UseFile(Path.Combine(MachineStorage.Logs, "install.log"));
            Log.Write("install " + AppInfo.Version + " from " + AppContext.BaseDirectory);

            // BaseDirectory ends with a separator while target does not. Trimming it lets the two
            // compare equal.
            var source = Path.GetFullPath(AppContext.BaseDirectory).TrimEnd('\\');
            var target = Path.Combine(ProgramRoot, AppInfo.Version);
            // copy is false when this run starts from the versioned folder itself. In that case
            // the space check, the deletion of target and the copy are all skipped, because
            // deleting target would remove the running program.
            bool copy = !source.Equals(target, StringComparison.OrdinalIgnoreCase);

            if (copy)
            {
                // The new copy arrives as a sibling of the old one, so both stand at once.
                long needed = ServiceFiles(source).Sum(f => new FileInfo(f).Length) + 20_000_000;
                long free = new DriveInfo(Path.GetPathRoot(ProgramRoot)!).AvailableFreeSpace;
                if (free < needed)
                {
                    Log.Write($"not enough disk space: {free / 1_000_000} MB free, {needed / 1_000_000} MB needed");
                    return 6;
                }
            }

            // Stops the service before copying. When target is the folder the service already runs
            // from, its files would otherwise be locked.
            if (IsInstalled()) StopService();

            if (copy)
            {
                try
                {
                    // Clears leftovers from an earlier attempt at the same version so no stale
                    // files mix in.
                    if (Directory.Exists(target)) Directory.Delete(target, true);
                    Directory.CreateDirectory(target);
                    foreach (var f in ServiceFiles(source))
                    {
                        var to = Path.Combine(target, Path.GetRelativePath(source, f));
                        Directory.CreateDirectory(Path.GetDirectoryName(to)!);
                        File.Copy(f, to, true);
                    }
                }
                catch { try { Directory.Delete(target, true); } catch { } if (IsInstalled()) Sc("start", "ObraLor"); throw; }
            }

            var settings = MachineStorage.Settings();
            if (server is not null) settings.Server = server;
            // Under SYSTEM the stored owner is left unchanged. Any other account becomes the
            // owner.
            if (!WindowsIdentity.GetCurrent().IsSystem) settings.OwnerSid = WindowsIdentity.GetCurrent().User?.Value;
            // Uses |= so a flag set by an earlier install stays true. AllowSoftwareSas returns
            // true only when it wrote the value, and Uninstall removes the value only when this
            // flag is set.
            settings.SasPolicySet |= AllowSoftwareSas();
            MachineStorage.Save(settings);
            AdoptAppIdentity(settings.Server);

            string binPath = "\"" + Path.Combine(target, "ObraLor.exe") + "\" --service";

            // If a service with the same name still exists, Windows only deletes it once
            // the last of its programs closes; create then fails and the old one stays.
            if (!(IsInstalled() && Sc("config", "ObraLor", "binPath=", binPath, "start=", "auto") == 0))
            {
                // 7 maps to the "still removing the old service" message in RunElevated.
                if (IsInstalled() && !WaitUntilGone(TimeSpan.FromSeconds(30))) return 7;
                if (Sc("create", "ObraLor", "binPath=", binPath, "start=", "auto",
                       "obj=", "LocalSystem", "DisplayName=", "ObraLor") != 0) return 2;
            }
            Sc("description", "ObraLor", L.T("Acceso desatendido de ObraLor: deja entrar a tus equipos de la cuenta también antes de iniciar sesión, con la pantalla bloqueada y en los avisos de administrador."));
            // Restarts after 5 s, 5 s and then 30 s. The failure count resets after 86400 s, one
            // day.
            Sc("failure", "ObraLor", "reset=", "86400", "actions=", "restart/5000/restart/5000/restart/30000");

            AddVirtualDisplayIfNeeded(settings);

            if (Sc("start", "ObraLor") != 0) return 3;
            // Older version folders are removed only after the new service has started. If the
            // start fails they stay.
            RemoveOtherVersions(target);
            Log.Write("installed");
            return 0;
        }
        catch (Exception e)
        {
            Log.Write("install failed: " + e);
            return 1;
        }
    }

    /// <summary>
    /// Adds the program's own virtual screen when this machine would otherwise stop at the
    /// login screen: one you can reach only in person because it has none. The virtual
    /// screens that Windows or the graphics driver bring along do not count.
    /// </summary>
    internal static bool AddVirtualDisplayIfNeeded(MachineSettings settings)
    {
        if (settings.VirtualDisplayInstalled) return false;
        if (!VirtualDisplay.Packaged) return false;
        bool forced = Environment.GetCommandLineArgs().Contains("--force-virtual-display");
        if (!forced && !VirtualDisplay.Needed()) return false;
        // An existing virtual screen is not recorded as ours, so Uninstall will not remove it.
        if (VirtualDisplay.Installed()) { Log.Write("virtual display already there (not ours)"); return false; }
        if (VirtualDisplay.Install() is { } error) { Log.Write(error); return false; }
        settings.VirtualDisplayInstalled = true;
        MachineStorage.Save(settings);
        return true;
    }

    public static int Uninstall()
    {
        if (!IsAdmin()) return 5;
        try
        {
            if (MachineStorage.Settings().SasPolicySet) RestoreSoftwareSas();
            if (MachineStorage.Settings().VirtualDisplayInstalled) VirtualDisplay.Uninstall();
            if (IsInstalled())
            {
                StopService();
                Sc("delete", "ObraLor");
                if (!WaitUntilGone(TimeSpan.FromSeconds(30))) Log.Write("the service is still marked for deletion");
            }
            KillAgents(Environment.ProcessId);
            // Errors are ignored, so folders still in use may remain.
            try { Directory.Delete(ProgramRoot, true); } catch { }
            try { Directory.Delete(MachineStorage.Root, true); } catch { }
            return 0;
        }
        catch { return 1; }
    }

    /// <summary>
    /// Checks, one by one, that this machine reaches the server with everything the
    /// program needs: the network path, the name, the certificate and the encrypted
    /// channel.
    /// </summary>
    public static int Diagnose(string? reportPath, string? serverOverride = null)
    {
        var lines = new List<string>
        {
            "ObraLor " + AppInfo.Version + " en " + AppContext.BaseDirectory,
            "Usuario: " + WindowsIdentity.GetCurrent().Name
        };
        bool ok = true;
        // Each check records ok or FAIL and the next one still runs. Any failure makes the whole
        // result fail.
        void Step(string name, Func<string> f)
        {
            try { lines.Add("ok   " + name + ": " + f()); }
            catch (Exception e) { ok = false; lines.Add("FAIL " + name + ": " + Api.Describe(e)); }
        }
        // The trailing slash is removed so that appended paths such as "/api/health" get a single
        // slash.
        string server = (serverOverride ?? MachineStorage.Settings().Server).TrimEnd('/');

        Step("proxy", () =>
        {
            var proxy = HttpClient.DefaultProxy.GetProxy(new Uri(server));
            return proxy is null ? "directo" : proxy.ToString();
        });
        Step("dns", () => string.Join(", ",
            System.Net.Dns.GetHostAddresses(new Uri(server).Host).Select(a => a.ToString())));
        Step("tls", () =>
        {
            // Records what the certificate presented, so a failure says why.
            var verdict = "";
            var uri = new Uri(server);
            using var tcp = new System.Net.Sockets.TcpClient();
            tcp.Connect(uri.Host, uri.Port);
            using var ssl = new System.Net.Security.SslStream(tcp.GetStream(), false,
                (_, cert, chain, errors) =>
                {
                    verdict = errors + "; emisor: " + (cert?.Issuer ?? "?") + "; cadena: " +
                              (chain is null ? "" : string.Join(" > ", chain.ChainElements.Select(el =>
                                  el.Certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false)))) +
                              "; " + string.Join(", ", (chain?.ChainStatus ?? []).Select(s => $"{s.Status} ({s.StatusInformation.Trim()})"));
                    // Validation stays the system default. The callback only records what it saw.
                    return errors == System.Net.Security.SslPolicyErrors.None;
                });
            try { ssl.AuthenticateAsClient(uri.Host); }
            catch (Exception e) when (verdict != "") { throw new Exception("certificado: " + verdict, e); }
            return ssl.SslProtocol + " " + verdict;
        });
        Step("https", () =>
        {
            using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
            return ((int)http.GetAsync(server + "/api/health").GetAwaiter().GetResult().StatusCode).ToString();
        });
        Step("api", () => new Api(new Uri(server + "/"), null).Relay().GetAwaiter().GetResult().Host);
        Step("núcleo", () => uniffi.rb_client.RbClientMethods.GenerateIdentityKey().@public.Length + " bytes");

        lines.Add(ok ? "DIAGNOSE OK" : "DIAGNOSE FAIL");
        string file = reportPath ?? Path.Combine(MachineStorage.Logs, "diagnose.txt");
        // A report that cannot be written is ignored, and the exit code still reflects the checks.
        try { Directory.CreateDirectory(Path.GetDirectoryName(file)!); File.WriteAllLines(file, lines); } catch { }
        return ok ? 0 : 1;
    }

    /// <summary>Removes the service from this program, with one confirmation.</summary>
    public static void UninstallFromApp()
    {
        if (!IsInstalled()) return;
        try
        {
            var start = new ProcessStartInfo(Environment.ProcessPath!, "--uninstall-service")
            {
                UseShellExecute = true, Verb = "runas"
            };
            using var p = Process.Start(start);
            // Returns after 25 s even if the elevated uninstall is still running.
            p?.WaitForExit(25000);
        }
        catch { /* cancelled or Windows refused to show the confirmation */ }
    }

    #region Letting services send Ctrl+Alt+Supr

    static bool AllowSoftwareSas()
    {
        try
        {
            using var key = Registry.LocalMachine.CreateSubKey(PolicyKey, true)!;
            // When bit 1 is already set, the value was there before this program, so false is
            // returned and uninstall leaves it in place.
            if (key.GetValue("SoftwareSASGeneration") is int v && (v & 1) != 0) return false;
            key.SetValue("SoftwareSASGeneration", 3, RegistryValueKind.DWord);
            Log.Write("SoftwareSASGeneration = 3");
            return true;
        }
        catch (Exception e) { Log.Write("SAS policy: " + e.Message); return false; }
    }

    static void RestoreSoftwareSas()
    {
        try
        {
            using var key = Registry.LocalMachine.OpenSubKey(PolicyKey, true);
            key?.DeleteValue("SoftwareSASGeneration", false);
        }
        catch { }
    }

    #endregion

    /// <summary>
    /// Polls every 500 ms, about 60 checks for 30 s.
    /// </summary>
    static bool WaitUntilGone(TimeSpan timeout)
    {
        var until = DateTime.UtcNow + timeout;
        while (IsInstalled())
        {
            if (DateTime.UtcNow > until) return false;
            Thread.Sleep(500);
        }
        return true;
    }

    static void StopService()
    {
        try
        {
            using var controller = new ServiceController("ObraLor");
            if (controller.Status != ServiceControllerStatus.Stopped)
            {
                controller.Stop();
                // After 20 s WaitForStatus throws. The catch logs it and the agents are closed
                // anyway.
                controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(20));
            }
        }
        catch (Exception e) { Log.Write("stop: " + e.Message); }
        // Excludes this process, since the installer itself may run from under ProgramRoot.
        KillAgents(Environment.ProcessId);
    }

    /// <summary>Closes any program of ours that runs from the install folder, except the given process.</summary>
    public static void KillAgents(int except)
    {
        foreach (var p in Process.GetProcessesByName("ObraLor"))
        {
            try
            {
                if (p.Id == except) continue;
                var image = ImagePath(p.Id);
                // Only copies under ProgramRoot are closed. A process with the same name started
                // from elsewhere is left running.
                if (image is not null && image.StartsWith(ProgramRoot, StringComparison.OrdinalIgnoreCase))
                    p.Kill();
            }
            catch { /* already gone, or not ours to touch */ }
            finally { p.Dispose(); }
        }
    }

    static string? ImagePath(int pid)
    {
        // The narrowest access right that QueryFullProcessImageNameW accepts.
        const uint QueryLimitedInformation = 0x1000;
        var handle = OpenProcess(QueryLimitedInformation, false, pid);
        if (handle == 0) return null;
        try
        {
            var name = new System.Text.StringBuilder(1024);
            // size goes in as the buffer length in characters and comes back as the path length. A
            // longer path makes the call fail, which returns null, and that process is not closed.
            int size = name.Capacity;
            return QueryFullProcessImageNameW(handle, 0, name, ref size) ? name.ToString() : null;
        }
        finally { CloseHandle(handle); }
    }

    public static void RemoveOtherVersions(string keep)
    {
        if (!Directory.Exists(ProgramRoot)) return;
        var kept = Path.GetFullPath(keep).TrimEnd('\\');
        foreach (var dir in Directory.GetDirectories(ProgramRoot))
        {
            if (Path.GetFullPath(dir).TrimEnd('\\').Equals(kept, StringComparison.OrdinalIgnoreCase)) continue;
            try { Directory.Delete(dir, true); } catch { /* still running; left for next time */ }
        }
    }

    static IEnumerable<string> ServiceFiles(string folder) =>
        Directory.GetFiles(folder, "*", SearchOption.AllDirectories);

    /// <summary>
    /// When the service has no identity of its own, or only one it registered itself,
    /// it adopts the app's one, so both appear as the same device.
    /// </summary>
    static void AdoptAppIdentity(string machineServer)
    {
        if (MachineStorage.Identity() is not null && !MachineStorage.IdentityIsSelfRegistered) return;
        try
        {
            var app = Settings.Load();
            // Identities are kept per server, so the app's identity is adopted only when both
            // point at the same server.
            if (!app.Server.TrimEnd('/').Equals(machineServer.TrimEnd('/'), StringComparison.OrdinalIgnoreCase)) return;
            var user = Storage.Identity(app.Server);
            if (user is null) return;
            MachineStorage.SaveIdentity(user, false);
            MachineStorage.EncryptionKey(Storage.EncryptionKey(user.DeviceId).Secret);
            Log.Write("service uses this PC's ID " + user.RemoteId);
        }
        catch (Exception e) { Log.Write("identity: " + e.Message); }
    }

    public static int Sc(params string[] args)
    {
        var start = new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "sc.exe"))
        {
            UseShellExecute = false, CreateNoWindow = true,
            RedirectStandardOutput = true, RedirectStandardError = true
        };
        foreach (var a in args) start.ArgumentList.Add(a);
        using var p = Process.Start(start)!;
        // Both streams are read before waiting, so sc.exe cannot block on a full output pipe.
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        // Only the command and the service name are logged, not the remaining arguments.
        Log.Write($"sc {string.Join(' ', args.Take(2))}: {p.ExitCode} {output.Trim().ReplaceLineEndings(" ")}");
        return p.ExitCode;
    }
}

/// <summary>
/// How other programs of ours ask the service to send the secure attention sequence.
/// </summary>
static class SecureAttention
{
    public const string EventName = @"Global\ObraLor.SendSAS";

    [DllImport("sas.dll")]
    public static extern void SendSAS([MarshalAs(UnmanagedType.Bool)] bool asUser);

    /// <summary>
    /// Asks the service to send Ctrl+Alt+Supr. A process can't do this itself: the
    /// call is silently ignored unless it runs as a service.
    /// </summary>
    public static bool RequestFromService()
    {
        try
        {
            // The event exists only while the service has it open. False tells the caller no
            // service is listening.
            if (!EventWaitHandle.TryOpenExisting(EventName, out var handle)) return false;
            using (handle) handle.Set();
            return true;
        }
        catch (Exception e) { Log.Write("SAS request: " + e.Message); return false; }
    }
}

/// <summary>Asks the program to look for a new version right away.</summary>
static class ServiceUpdate
{
    public const string EventName = @"Global\ObraLor.UpdateNow";

    /// <summary>Does nothing if the program is not running.</summary>
    public static void RequestNow()
    {
        try
        {
            if (!EventWaitHandle.TryOpenExisting(EventName, out var handle)) return;
            using (handle) handle.Set();
        }
        catch (Exception e) { Log.Write("update request: " + e.Message); }
    }
}
