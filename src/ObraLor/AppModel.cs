using System.Runtime.InteropServices;
using Microsoft.UI.Dispatching;
using uniffi.rb_client;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;

namespace ObraLor;

/// The whole application state.
///
/// Singleton, not DI: the app has exactly one of these and one thing interested in it.
internal sealed class AppModel
{
    // ── configuration ────────────────────────────────────────────────────
    public Settings Settings { get; } = Settings.Load();

    // ── facilities ───────────────────────────────────────────────────────
    public Api? Api { get; private set; }

    /// The agent in the service, or the serving half of the app. Either way it is talked
    /// to through the same contract, so the rest of the program does not ask which.
    public HostControl Host { get; private set; } = Demo.Enabled ? new DemoHost() : ServiceSetup.IsInstalled() ? new AgentClient() : new LocalHost();

    /// Raised on the UI thread whenever anything the UI shows has changed.
    public event Action? Changed;

    public void Notify() => Ui(() =>
    {
        if (Changed is { } changed) changed();
    });

    /// Run on the UI thread: at once when already there, or before the window exists;
    /// queued otherwise.
    public void Ui(Action action)
    {
        if (_ui is null || _ui.HasThreadAccess)
        {
            action();
            return;
        }
        _ui.TryEnqueue(() => action());
    }

    // ── account state (observable) ───────────────────────────────────────
    /// The relay number and its password. Null until the first start has run, and stays
    /// set after that: the password outlives a session.
    public DeviceIdentity? Identity { get; private set; }

    /// Null while signed out.
    public User? User { get; private set; }

    public Device[] MyDevices { get; private set; } = [];

    /// Why the app cannot get as far as asking for an account, said in the window. Null
    /// once it can; see `Start`.
    public string? StartupError { get; private set; }
    public bool SignedIn => User is not null;

    // ── lifecycle ────────────────────────────────────────────────────────
    private DispatcherQueue _ui = null!;
    private DispatcherQueueTimer? _devicesTimer;
    private bool _started;

    // ── startup and account ──────────────────────────────────────────────
    DateTime _lastClaim = DateTime.MinValue;

    // ── waking ───────────────────────────────────────────────────────────
    private readonly HashSet<string> _waking = new();
    private readonly Dictionary<string, WakeNote> _wakeNotes = new();

    /// Start once: restore the account, make sure of the relay identity, start the host,
    /// and keep the device list fresh. A failure is shown and the whole start retried.
    public async Task Start(DispatcherQueue ui)
    {
        if (_started) return;
        _started = true;
        _ui = ui;

        if (Demo.Enabled)
        {
            this.Identity = new DeviceIdentity("demo", "demo", Demo.RemoteId);
            this.User = Demo.User;
            this.MyDevices = Demo.Devices();
            this.Settings.Recents = Demo.Recents();
            this.Notify();
            return;
        }

        this.Api = new Api(new Uri(this.Settings.Server.TrimEnd('/') + "/"),
                           Storage.AccountToken(this.Settings.Server));

        if (this.Host.IsService)
            this.Host.Start();

        await this.RestoreAccount();

        try {
            await this.EnsureIdentity();
            this.Host.Start();
            this.StartupError = null;
        } catch (Exception cause) {
            this.StartupError = cause.Message;
            this.Notify();

            await Task.Delay(TimeSpan.FromSeconds(15.0));
            this._started = false;
            await this.Start(ui);
            return;
        }
        if (this._devicesTimer    is null) this._devicesTimer     = ui.CreateTimer();
        this._devicesTimer.Interval =  TimeSpan.FromSeconds(30.0);
        this._devicesTimer.Tick     += async (_, _) => await this.RefreshDevices();
        this._devicesTimer.Start();

        this.Notify();
    }

    /// The relay number and its password. Generated once, then read back from storage on
    /// every later start.
    async Task<DeviceIdentity> EnsureIdentity()
    {
        var cached = Storage.Identity(this.Settings.Server);
        if (cached is not null) return this.Identity = cached;

        var registration = await this.Api!.RegisterAnonymous(Environment.MachineName);
        var identity = new DeviceIdentity(registration.Device.Id, registration.Secret, registration.Device.RemoteId);
        Storage.SaveIdentity(this.Settings.Server, identity);
        this.Identity = identity;
        return identity;
    }

    /// Ask whether there is a session, and what it is.
    ///
    /// A network failure is not a sign-out — the person may simply be offline. Only a
    /// definite 401 throws the session away.
    async Task RestoreAccount()
    {
        if (Api!.Token is null) return;
        try
        {
            this.User = await this.Api.CurrentUser();
            if (this.User is null) { this.ForgetAccount(); return; }
            await this.RefreshDevices();
        }
        catch (ApiException cause) when (cause.Status == 401) { this.ForgetAccount(); }
        catch { /* offline at launch: stay as though signed out, try again later */ }
    }

    // ── sign-in ──────────────────────────────────────────────────────────
    public Task SendCode(string email) =>
        this.Api!.SendCode(email);

    /// Redeem the code and remember the session.
    ///
    /// Saved before claiming rather than after, so a failed claim does not forget the
    /// sign-in. The claim's failure is passed on for the caller to report.
    public async Task SignIn(string email, string code)
    {
        this.User = await this.Api!.SignIn(email, code);
        Storage.SaveAccountToken(this.Settings.Server, this.Api.Token);
        this.Notify();
        try { await this.ClaimThisPc(); }
        catch (ApiException)
        {
            await this.RefreshDevices();
            throw;
        }
        await this.RefreshDevices();
    }

    /// Why this computer has no place in the list, said in the window — and whether paying
    /// would change that. Null once it is listed.
    public string? ClaimProblem  { get; private set; }
    public bool    ClaimNeedsUpgrade { get; private set; }

    /// List this computer under the account, through the host.
    ///
    /// A device limit leaves the claim pending, so it is tried again once there is room.
    public async Task ClaimThisPc()
    {
        this._lastClaim = DateTime.UtcNow;
        try {
            await this.Host.Claim(this.Api!, Environment.MachineName);
            this.ClaimProblem       = null;
            this.ClaimNeedsUpgrade  = false;
            this.Settings.PendingClaim = false;
            this.Settings.Save();
            this.Notify();
        }
        catch (ApiException cause) {
            this.ClaimNeedsUpgrade  = cause.Code == "DEVICE_LIMIT";
            this.ClaimProblem       = cause.Message;
            this.Settings.PendingClaim = this.ClaimNeedsUpgrade;
            this.Settings.Save();

            this.Notify();
            throw;     // signing in still succeeded; the caller decides how to report this
        }
    }

    /// The web panel's billing page.
    public Uri BillingPage =>
        new(this.Settings.Server.TrimEnd('/') + "/app/facturacion");

    /// Reinstall the background service, then talk to whichever host is there afterwards.
    public async Task<string?> UpdateService()
    {
        this.Host.Shutdown();
        var detail = await ServiceSetup.RunElevated("--install-service");

        Host = ServiceSetup.IsInstalled() ? new AgentClient() : new LocalHost();
        Host.Start();
        Notify();
        return detail;
    }

    /// Turn the background agent on or off. Returns what went wrong, or null.
    public async Task<string?> SetServiceMode(bool on)
    {
        if (on == Host.IsService) return null;

        this.Host.Shutdown();
        var detail = await ServiceSetup.RunElevated(on ? "--install-service" : "--uninstall-service");

        var installed = on ? detail is null && ServiceSetup.IsInstalled() : ServiceSetup.IsInstalled();
        Host = installed ? new AgentClient() : new LocalHost();
        Host.Start();

        this.Notify();

        return detail;
    }

    public async Task SignOut()
    {
        await Api!.SignOut();
        ForgetAccount();
    }

    /// Remove the session and the device list, and forget remembering it. Shared by
    /// signing out and by the session turning out to be dead: leaving a stale list
    /// visible behind a sign-in prompt is not behaving correctly.
    ///
    /// `PendingClaim` is cleared with the rest: a session that no longer exists has nothing to
    /// file.
    void ForgetAccount()
    {
        this.ClaimProblem      = null;
        this.ClaimNeedsUpgrade = false;
        this.Settings.PendingClaim = false;
        this.Settings.Save();
        Storage.SaveAccountToken(this.Settings.Server, null);
        this.Api!.Token = null;
        this.User = null;
        this.MyDevices = [];
        this.Notify();
    }

    /// Fetch the account's devices, online ones first. A pending claim is retried, at most
    /// once a minute, while this computer is missing from the list; once it is listed, any
    /// claim problem is cleared and the host reconnects.
    public async Task RefreshDevices()
    {
        if (!SignedIn) return;
        try
        {
            var devices = await this.Api!.Devices();
            this.MyDevices = devices
                .OrderByDescending(d => d.Online.GetValueOrDefault())
                .ThenBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToArray();
            this.RenameRecents();
            this.Notify();

            var me = this.Host.RemoteId ?? this.Identity?.RemoteId;
            if (this.Settings.PendingClaim && me is not null && this.MyDevices.All(d => d.RemoteId != me)
                && DateTime.UtcNow - this._lastClaim > TimeSpan.FromMinutes(1))
            {
                try
                {
                    await this.ClaimThisPc();
                    await this.RefreshDevices();
                }
                catch { }
                return;
            }

            if (me is not null && this.MyDevices.Any(d => d.RemoteId == me))
            {
                if (this.ClaimProblem is not null || this.Settings.PendingClaim)
                {
                    this.ClaimProblem       = null;
                    this.ClaimNeedsUpgrade  = false;
                    this.Settings.PendingClaim = false;
                    this.Settings.Save();
                    this.Host.Reconnect();
                    this.Notify();
                }
            }
        }
        catch (ApiException cause) when (cause.Status == 401) { this.ForgetAccount(); }
        catch { }
    }

    /// Rename a device of the account; at most 80 characters, and nothing is sent when the
    /// name is empty or unchanged.
    public async Task Rename(Device device, string newName)
    {
        var name = newName.Trim();
        if (name.Length > 80) name = name.Substring(0, 80);
        if (name.Length == 0 || name == device.Name) return;

        await this.Api!.RenameDevice(device.Id, name);
        await this.RefreshDevices();
    }

    // ── waking ───────────────────────────────────────────────────────────
    public bool IsWaking(Device device) => this._waking.Contains(device.Id);

    public WakeNote? WakeNoteFor(Device device) => this._wakeNotes.GetValueOrDefault(device.Id);

    /// Send a wake order to a device through the relay, then watch for it to come online
    /// for up to two minutes. The note said about it is withdrawn afterwards, unless a newer
    /// one has taken its place.
    public async Task Wake(Device device)
    {
        if (!this._waking.Add(device.Id)) return;
        this._wakeNotes.Remove(device.Id);
        this.Notify();

        WakeNote note;
        try
        {
            var grant  = await this.Api!.WakeDevice(device.Id);
            var relay  = await this.Api.Relay();
            var server = new ServerInfo(relay.Host, relay.Port, relay.CertSha256);
            await Task.Run(() => RbClientMethods.Wake(server, grant.Token));
            note = new WakeNote(L.T("Orden enviada. El equipo puede tardar un minuto en aparecer conectado."), false);
        }
        catch (ApiException cause)
        {
            note = new WakeNote(cause.Message, true);
        }
        catch (CoreException cause)
        {
            var message = cause switch
            {
                CoreException.InvalidArgument invalid => invalid.message,
                CoreException.Network network         => network.message,
                _                                     => cause.Message,
            };
            note = new WakeNote(L.F("No se ha podido enviar la orden de encendido: {0}", L.T(message)), true);
        }
        catch (Exception cause)
        {
            Log.Write("wake: " + ObraLor.Api.Describe(cause));
            note = new WakeNote(L.T("No se ha podido encender el equipo"), true);
        }

        this._waking.Remove(device.Id);
        this._wakeNotes[device.Id] = note;
        this.Notify();

        if (note.Error)
        {
            await this.RefreshDevices();
            await Task.Delay(TimeSpan.FromSeconds(30));
        }
        else
        {
            for (var attempt = 0; attempt < 12 && this.SignedIn; attempt++)
            {
                await Task.Delay(TimeSpan.FromSeconds(10));
                await this.RefreshDevices();
                if (this.MyDevices.FirstOrDefault(d => d.Id == device.Id)?.Online == true) break;
            }
        }

        if (ReferenceEquals(this._wakeNotes.GetValueOrDefault(device.Id), note) && !this._waking.Contains(device.Id))
        {
            this._wakeNotes.Remove(device.Id);
            this.Notify();
        }
    }

    /// Give recent connections the names the account now lists for them.
    void RenameRecents()
    {
        var changed = false;
        for (var i = 0; i < this.Settings.Recents.Count; i++)
        {
            var recent = this.Settings.Recents[i];
            var name = this.MyDevices.FirstOrDefault(d => d.RemoteId == recent.RemoteId)?.Name;
            if (name is not null && name != recent.Name)
            {
                this.Settings.Recents[i] = recent with { Name = name };
                changed = true;
            }
        }
        if (changed) this.Settings.Save();
    }

    // ── derived ──────────────────────────────────────────────────────────

    public Uri WebPanel => new(this.Settings.Server.TrimEnd('/') + "/app");

    // ── connecting ───────────────────────────────────────────────────────

    /// Open a session window to a nine-digit remote number. Without a name, the one the
    /// account or the recent list knows is used.
    public void Connect(string remoteId, string? name = null)
    {
        var id = RemoteIdFormat.Digits(remoteId);
        if (id.Length != 9) return;

        name ??= this.MyDevices.FirstOrDefault(d => d.RemoteId == id)?.Name
                 ?? this.Settings.Recents.FirstOrDefault(r => r.RemoteId == id)?.Name;

        this.RememberRecent(id, name);
        var session = new ViewerSession(id, name);
        new SessionWindow(session).Activate();
        session.Start(this.Api, this.Identity, this.SignedIn);
    }

    /// Put a connection at the top of the recent list, which keeps eight.
    void RememberRecent(string remoteId, string? name)
    {
        this.Settings.Recents.RemoveAll(r => r.RemoteId == remoteId);
        this.Settings.Recents.Insert(0, new Recent(remoteId, name, DateTime.UtcNow));
        if (this.Settings.Recents.Count > 8)
            this.Settings.Recents.RemoveRange(8, this.Settings.Recents.Count - 8);
        this.Settings.Save();
        this.Notify();
    }

    public void ForgetRecent(string remoteId)
    {
        this.Settings.Recents.RemoveAll(r => r.RemoteId == remoteId);
        this.Settings.Save();
        this.Notify();
    }

    public static AppModel Shared { get; } = new();

    /// What is said under a device after asking it to wake.
    public sealed record WakeNote(string Text, bool Error);
}
