/*
 * Runs one remote viewing session. Start saves the API, identity and account choice, and Open uses
 * them to get a session grant and a relay, then hands both to a Viewer that connects. Each attempt
 * gets a generation number. Link drops engine callbacks once that number is stale, and the
 * UI-thread handlers check it again after the hop. When a connected session is lost, retries wait
 * 1, 2, 4, 8, then 15 seconds, and stop once the next wait would pass two minutes from the loss.
 * Finish tears everything down and leaves the session Closed until Start is called again.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using uniffi.rb_client;

namespace ObraLor;

/// <summary>
/// One session with a remote machine. Events arrive on the engine's threads, are checked against the
/// current connection, and are relayed to the UI thread.
/// If the connection drops it reconnects itself, on a delay that starts at a second, and the
/// display that had been chosen is put back once it is through again.
/// </summary>
internal sealed class ViewerSession
{
	/// <summary>
	/// SetConnecting never turns Reconnecting back into Connecting, so a retry keeps its state
	/// while engine status texts arrive. Closed stays until Start runs again.
	/// </summary>
	public enum Status
	{
		Connecting,
		Connected,
		Reconnecting,
		Closed,
	}

	/// <summary>
	/// Seconds to wait before each retry, indexed by ReconnectAttempt. Attempts past the end reuse
	/// the last value, 15.
	/// </summary>
	private static readonly int[] RetryDelays = [1, 2, 4, 8, 15];
	/// <summary>
	/// Counted from _lostAt. If the loss was 110 s ago and the next delay is 15 s, 125 s passes the
	/// limit, so ScheduleRetry finishes instead of waiting.
	/// </summary>
	private static readonly TimeSpan GiveUpAfter = TimeSpan.FromMinutes(2);

	public string RemoteId { get; }
	public string? Name { get; }
	public string Title => Name ?? L.F("Equipo {0}", RemoteIdFormat.Format(RemoteId));
	public Status State { get; private set; }
	public bool Direct { get; private set; }
	public string? SecurityCode { get; private set; }
	/// <summary>
	/// The constructor overwrites this when the renderer cannot be created, and Open later reports
	/// that text through NO_VIDEO.
	/// </summary>
	public string StatusText { get; private set; } = "Pidiendo acceso…";
	public double RttMs { get; private set; }
	public DisplayInfo[] Displays { get; private set; } = [];
	/// <summary>
	/// Set locally by SelectDisplay and overwritten by OnDisplays with what the remote machine
	/// reports.
	/// </summary>
	public uint DisplayId { get; private set; }
	public (uint W, uint H) VideoSize { get; private set; }
	/// <summary>
	/// Set by the remote machine through OnControlAllowed. SendInput needs this, Controlling and
	/// the Connected state all at once.
	/// </summary>
	public bool ControlAllowed { get; private set; } = true;

	/// <summary>
	/// Whether to send what we do; off in view-only.
	/// </summary>
	public bool Controlling { get; set; } = true;

	/// <summary>
	/// Picks the retry delay. It is raised before each retry's Open and reset by BeginReconnecting
	/// and OnConnected.
	/// </summary>
	public int ReconnectAttempt { get; private set; }

	/// <summary>
	/// Always raised on the UI thread, either directly from code already there or through Notify.
	/// </summary>
	public event Action? Changed;

	/// <summary>The files being sent now, or null.</summary>
	public FilesProgress? SendingFiles { get; private set; }
	/// <summary>
	/// The placeholder SendFiles creates has zero bytes until the first OnFilesProgress replaces
	/// it.
	/// </summary>
	public readonly record struct FilesProgress(string Name, uint Index, uint Count, ulong Sent, ulong Total);
	public readonly record struct FilesResult(uint Sent, uint Count, string? Error);
	/// <summary>
	/// A null argument means the progress changed and SendingFiles should be read again. A
	/// FilesResult means the transfer finished.
	/// </summary>
	public event Action<FilesResult?>? FilesChanged;

	/// <summary>The download in progress, or null.</summary>
	public DownloadProgress? Downloading { get; private set; }
	public readonly record struct DownloadProgress(string Name, uint Index, uint Count, ulong Received, ulong Total);
	public readonly record struct DownloadResult(uint Received, uint Count, string? Folder, string? Error);
	public event Action<DownloadResult?>? DownloadChanged;

	/// <summary>
	/// Carries the token Browse returned, the path, the entries and an error. It is only raised for
	/// the current generation.
	/// </summary>
	public event Action<uint, string, RemoteEntry[], string?>? Listing;

	public bool AudioOn { get; private set; }
	public event Action<string?>? AudioChanged;

	/// <summary>
	/// Null when VideoRenderer could not be created, in which case Open refuses to connect.
	/// </summary>
	public VideoRenderer? Renderer { get; private set; }

	private Viewer? _viewer;
	private Api? _api;       // remembered so that Close can say goodbye to the session
	/// <summary>
	/// The API session id whose end must still be reported. Teardown reports it and clears it, and
	/// the heartbeat loop stops once it is null.
	/// </summary>
	private string? _trackedSession;
	/// <summary>
	/// The identity the grant was obtained with when no account was used. It selects the anonymous
	/// end and heartbeat calls.
	/// </summary>
	private DeviceIdentity? _anonymous;
	private CancellationTokenSource? _heartbeat;
	/// <summary>
	/// Saved by Start so that retries and Reconnect reuse the same credentials. Open does nothing
	/// until it is set.
	/// </summary>
	private (Api api, DeviceIdentity? identity, bool useAccount)? _startArgs;
	/// <summary>
	/// Volatile because Link reads it on engine threads. Open raises it for each attempt and
	/// Teardown raises it to invalidate the current one.
	/// </summary>
	private volatile int _generation;

	private CancellationTokenSource? _retryTimer;
	private DateTime _lostAt;

	/// <summary>
	/// The display that had been chosen when the connection dropped, put back once this has
	/// connected again; null when there was only one.
	/// </summary>
	private uint? _restoreDisplay;

	/// <summary>
	/// The user's wish for sound. Teardown leaves it alone, so ResumeAudio can request sound again
	/// after a reconnect. Start clears it.
	/// </summary>
	private bool _wantAudio;
	/// <summary>
	/// Set once SetAudio has asked this connection for sound. Teardown clears it, which lets
	/// ResumeAudio ask again.
	/// </summary>
	private bool _audioAsked;

	private readonly ClipboardSync _clipboard = new();

	private static AppModel Model => AppModel.Shared;

	public ViewerSession(string remoteId, string? name)
	{
		RemoteId = remoteId;
		Name = name;
		// The lambda reads _viewer when it runs, so local clipboard changes go to whichever
		// connection is current, and nowhere when there is none.
		_clipboard.LocalChanged += text => _viewer?.SendClipboard(text);
		// A renderer failure becomes status text instead of an exception, so the session still
		// exists and can show why it cannot connect.
		try { Renderer = new VideoRenderer(); }
		catch (Exception ex) { StatusText = L.F("No se puede mostrar vídeo en este PC: {0}", ex.Message); }
	}

	/// <summary>
	/// Used by callbacks that run on engine threads, to raise Changed on the UI thread.
	/// </summary>
	private void Notify() => Model.Ui(() => Changed?.Invoke());

	/// <summary>
	/// Clears the reconnect state, the display to restore and the audio wish, then returns Open's
	/// task.
	/// </summary>
	public Task Start(Api api, DeviceIdentity? identity, bool useAccount)
	{
		_startArgs = (api, identity, useAccount);
		StopRetrying();
		GaveUp = false;
		_restoreDisplay = null;
		_wantAudio = false;
		SetConnecting("Pidiendo acceso…");
		return Open();
	}

	private async Task Open()
	{
		if (_startArgs is not { } args) return;
		var (api, identity, useAccount) = args;
		_api = api;
		// The Link created below carries this number. A later Open or Teardown makes it stale, and
		// from then on its callbacks are dropped.
		var gen = ++_generation;
		try
		{
			// Thrown so the failure goes through Failed like any other, which closes the session
			// with the renderer's message.
			if (Renderer == null) throw new ApiException(0, "NO_VIDEO", StatusText);
			var link = new Link(this, gen);
			var viewer = new Viewer(link);
			// Link needs the viewer so that OnClosed can ask it whether the connection was lost,
			// and the viewer can only exist after the Link.
			link.Viewer = viewer;
			viewer.SetSupportedCodecs([VideoCodec.H264]);

			var viewerKey = viewer.NewSessionKey();
			DeviceIdentity? anonymous = null;
			SessionGrant grant;
			if (useAccount)
				grant = await api.StartSession(RemoteId, viewerKey);
			else if (identity != null)
			{
				grant = await api.AnonymousSession(identity, RemoteId, viewerKey);
				anonymous = identity;
			}
			else
				throw new ApiException(0, "NO_IDENTITY", "Este PC aún no tiene ID; espera unos segundos");

			// Replaced by a newer attempt?
			if (gen != _generation)
			{
				// This grant was obtained for an attempt that has since been replaced, and
				// Teardown will never learn its id, so its API session is ended here.
				if (grant.Session?.Id is { } lost) EndApiSession(api, anonymous, lost);
				viewer.Dispose();
				return;
			}
			// Only after the generation check do these fields belong to this attempt. A missing
			// host key thrown just below still has its session ended by Teardown.
			_anonymous = anonymous;
			_trackedSession = grant.Session?.Id;
			if (grant.HostKey == null)
				throw new ApiException(0, "NO_HOST_KEY", "Actualiza ObraLor para conectarte");

			var relay = await api.Relay();
			// Closed or replaced while fetching the relay list: don't continue.
			if (gen != _generation) { viewer.Dispose(); return; }
			// A heartbeat runs only when there is a session to track and the server gave an
			// interval.
			if (_trackedSession != null && grant.HeartbeatInterval is { } interval)
				StartHeartbeat(interval);

			// Assigned only now, so input, transfers and Teardown's Close reach this viewer only
			// once it is about to connect. Earlier exits dispose it directly.
			_viewer = viewer;
			// The grant's mode chooses between the plain connecting text and the text for waiting
			// for the other side to accept.
			SetConnecting(grant.Mode == "unattended" ? "Conectando…" : "Esperando a que acepten la conexión…");
			// The outcome of this call arrives later through Link's OnConnected or OnClosed.
			viewer.Connect(
				new ServerInfo(relay.Host, relay.Port, relay.CertSha256),
				grant.Token,
				Base64Url.Decode(grant.HostKey));
		}
		catch (ApiException ex) { Failed(gen, ex.Message); }
		catch (CoreException.Network ex) { Failed(gen, ex.message); }
		catch (Exception ex) { Failed(gen, ex.Message); }
	}

	/// <summary>
	/// An attempt to connect failed: retried while reconnecting, otherwise the session ends.
	/// </summary>
	private void Failed(int gen, string reason)
	{
		Model.Ui(() =>
		{
			// A failure from a superseded attempt is ignored, so it cannot close the attempt that
			// replaced it.
			if (gen != _generation) return;
			if (State == Status.Reconnecting)
			{
				Log.Write("reconnect attempt failed: " + reason);
				// Ends this attempt's API session before the next retry is scheduled.
				Teardown();
				ScheduleRetry();
			}
			else Finish(reason);
		});
	}

	/// <summary>
	/// Starts the session again, with the same identity.
	/// </summary>
	public void Reconnect()
	{
		if (_startArgs is not { } args) return;
		// The old viewer and API session are ended before Start opens a new session with the same
		// arguments.
		Teardown();
		Start(args.api, args.identity, args.useAccount);
	}

	public void Close()
	{
		// The pending retry is stopped first, so a delay that is running cannot call Open after
		// the session has closed.
		StopRetrying();
		Teardown();
		// Finish is skipped when the session is already Closed, so the earlier closing reason is
		// kept.
		if (State != Status.Closed) Finish("Sesión cerrada");
	}

	private void BeginReconnecting()
	{
		// One display is the whole screen: there is nothing to put back and nothing to ask for.
		_restoreDisplay = Displays.Length > 1 ? DisplayId : null;
		// Raising the generation drops any callbacks still coming from the lost viewer.
		Teardown();
		State = Status.Reconnecting;
		ReconnectAttempt = 0;
		_lostAt = DateTime.UtcNow;
		StatusText = "";
		// Raised directly because this only runs from OnClosed, which is already on the UI thread.
		Changed?.Invoke();
		ScheduleRetry();
	}

	private void ScheduleRetry()
	{
		// Attempt 0 waits 1 s and attempt 3 waits 8 s. Attempt 7 is clamped to index 4 and waits
		// 15 s.
		var delay = TimeSpan.FromSeconds(RetryDelays[Math.Min(ReconnectAttempt, RetryDelays.Length - 1)]);
		// Check before sleeping rather than after, so we never sit out one final long delay past the limit.
		var elapsed = (DateTime.UtcNow + delay) - _lostAt;
		if (elapsed > GiveUpAfter)
		{
			GaveUp = true;
			Finish("No se ha podido volver a conectar con el otro equipo. Comprueba que esté encendido y conectado a internet.");
			return;
		}
		// Cancels any earlier timer, so only one retry is pending at a time.
		StopRetrying();
		var cts = new CancellationTokenSource();
		_retryTimer = cts;
		Task.Delay(delay, cts.Token).ContinueWith(t =>
		{
			if (t.IsCanceled) return; // cancelled while sleeping; don't retry
			Model.Ui(() =>
			{
				// Checked again on the UI thread, because StopRetrying or a change of state can
				// happen between the end of the delay and this code running.
				if (cts.IsCancellationRequested || State != Status.Reconnecting) return;
				ReconnectAttempt++;
				StatusText = "";
				Changed?.Invoke();
				// Open is not awaited. A failed attempt comes back through Failed or OnClosed,
				// which schedule the next retry.
				Open();
			});
		});
	}

	private void StopRetrying()
	{
		_retryTimer?.Cancel();
		_retryTimer = null;
	}

	/// <summary>Gives up on reconnecting.</summary>
	public void CancelReconnecting()
	{
		// Has an effect only while reconnecting. Finish stops the timer and tears down.
		if (State != Status.Reconnecting) return;
		Finish("Se ha perdido la conexión");
	}

	/// <summary>True once reconnecting has been given up on.</summary>
	public bool GaveUp { get; private set; }

	/// <summary>
	/// Runs before each retry and from Reconnect, Close and Finish. A second run finds no viewer
	/// and no tracked session, so it mostly just raises the generation.
	/// </summary>
	private void Teardown()
	{
		// Link.Current turns false at once on engine threads, and callbacks already queued for the
		// UI fail their generation check.
		_generation++; // invalidate this connection's callbacks
		var v = _viewer;
		_viewer = null;
		// The audio packet count is logged only when sound was requested on this connection, and
		// any error from that query is ignored.
		if (_audioAsked && v != null)
		{
			try { Log.Write($"audio packets received: {v.AudioPacketsReceived()}"); }
			catch { }
		}
		v?.Close();
		AudioOn = false;
		_audioAsked = false;
		_clipboard.Stop();
		// Listeners receive null and read the cleared property, so the progress display empties.
		if (SendingFiles != null) { SendingFiles = null; FilesChanged?.Invoke(null); }
		if (Downloading != null) { Downloading = null; DownloadChanged?.Invoke(null); }
		_heartbeat?.Cancel();
		if (_trackedSession is { } s && _api is { } api) EndApiSession(api, _anonymous, s);
		_trackedSession = null;
	}

	private static void EndApiSession(Api api, DeviceIdentity? anonymous, string id)
	{
		// The call is not awaited, and its result is ignored.
		var ended = anonymous is { } identity
			? api.AnonymousEndSession(identity, id)
			: api.EndSession(id);
		ended.ContinueWith(_ => { });
	}

	private void SetConnecting(string text)
	{
		if (State != Status.Reconnecting) State = Status.Connecting;
		StatusText = text;
		Notify();
	}

	private void Finish(string reason)
	{
		// Posted to the UI thread so Finish can be called from anywhere. It stops retries, tears
		// down, then sets Closed.
		Model.Ui(() =>
		{
			StopRetrying();
			Teardown();
			State = Status.Closed;
			StatusText = reason;
			Changed?.Invoke();
		});
	}

	private void StartHeartbeat(int seconds)
	{
		// Only one heartbeat loop runs per session, because any earlier loop is cancelled here.
		_heartbeat?.Cancel();
		var cts = new CancellationTokenSource();
		_heartbeat = cts;
		_ = Task.Run(async () =>
		{
			while (!cts.IsCancellationRequested)
			{
				// At least 10 s between beats, so an interval of 5 waits 10 s and 30 waits 30 s.
				// The empty continuation means a cancelled wait returns instead of throwing, and
				// the token is checked next.
				await Task.Delay(TimeSpan.FromSeconds(Math.Max(10, seconds)), cts.Token)
					.ContinueWith(_ => { });
				if (cts.IsCancellationRequested) break;
				// Read fresh each round, so the loop ends once Teardown clears the session or
				// nothing is tracked.
				string? session = _trackedSession;
				if (session == null) break;
				Api? api = _api;
				if (api == null) break;
				try
				{
					DeviceIdentity? identity = _anonymous;
					if (identity != null) await api.AnonymousSessionHeartbeat(identity, session);
					else await api.Heartbeat(session);
				}
				catch { }
			}
		});
	}

	// --------------------------------------------------------------- input

	public void SendInput(InputEvent e)
	{
		// Input is dropped without notice in view-only mode, when the remote side refuses control,
		// or when not connected.
		if (Controlling && ControlAllowed && State == Status.Connected) _viewer?.SendInput(e);
	}

	public void SelectDisplay(uint id)
	{
		// Asking for the display already shown sends nothing to the remote machine.
		if (id == DisplayId) return;
		DisplayId = id;
		_viewer?.SelectDisplay(id);
	}

	public bool CanSetResolution => State == Status.Connected && (_viewer?.CanSetResolution() ?? false);
	public Resolution[] RemoteResolutions =>
		State == Status.Connected && _viewer != null ? _viewer.RemoteResolutions() : [];

	public void SetResolution(uint width, uint height)
	{
		if (State == Status.Connected) _viewer?.SetResolution(width, height);
	}

	/// <summary>Null when it went on the way, otherwise why not.</summary>
	public string? SendFiles(string[] paths)
	{
		var v = _viewer;
		if (v == null || State != Status.Connected) return "No hay ninguna sesión abierta";
		try
		{
			v.SendFiles(paths);
			// A placeholder is shown only when no send is running, so a running send's progress is
			// not reset. For C:\a.txt and C:\b.txt it shows "a.txt", index 0, count 2.
			if (SendingFiles == null && paths.Length > 0)
			{
				SendingFiles = new FilesProgress(Path.GetFileName(paths[0]),
					0, (uint)paths.Length, 0, 0);
				FilesChanged?.Invoke(null);
			}
			return null;
		}
		catch (CoreException ex)
		{
			// Invalid-argument and network errors keep their text in the message field. Any other
			// error uses Exception.Message.
			return ex switch
			{
				CoreException.InvalidArgument e => e.message,
				CoreException.Network e => e.message,
				_ => ex.Message,
			};
		}
	}

	public void CancelFiles() => _viewer?.CancelFiles();

	public bool CanBrowse => State == Status.Connected && (_viewer?.CanBrowse() ?? false);
	public string? BrowseRootName => State == Status.Connected ? _viewer?.BrowseRootName() : null;

	/// <summary>The listing's token, or null if the session is gone.</summary>
	public uint? Browse(string path)
	{
		if (State != Status.Connected || _viewer is not { } v) return null;
		return v.Browse(path);
	}

	// ----------------------------------------------------------- download

	/// <summary>Null when it went on the way, otherwise why not.</summary>
	public string? Download(string[] paths)
	{
		var v = _viewer;
		if (v == null || State != Status.Connected) return "No hay ninguna sesión abierta";
		try
		{
			// Received files go to the folder IncomingFiles gives for the current user.
			v.Download(paths, IncomingFiles.ForCurrentUser());
			if (Downloading == null && paths.Length > 0)
			{
				// Remote paths are split on '/', so "docs/report.pdf" shows as "report.pdf".
				var p = paths[0].Split('/');
				Downloading = new DownloadProgress(p[^1], 0, (uint)paths.Length, 0, 0);
				DownloadChanged?.Invoke(null);
			}
			return null;
		}
		catch (CoreException ex)
		{
			return ex switch
			{
				CoreException.InvalidArgument e => e.message,
				CoreException.Network e => e.message,
				_ => ex.Message,
			};
		}
	}

	public void CancelDownload() => _viewer?.CancelDownload();

	// ------------------------------------------------------------- audio

	public bool CanPlayAudio => State == Status.Connected && (_viewer?.CanPlayAudio() ?? false);

	public void SetAudio(bool on)
	{
		var viewer = _viewer;
		// Without a viewer or remote audio support the request is ignored, and _wantAudio is left
		// as it was.
		if (viewer == null || !CanPlayAudio) return;
		_wantAudio = on;
		_audioAsked = true;
		// Runs on the thread pool. The result arrives through OnAudio, and any exception is only
		// logged.
		Task.Run(() =>
		{
			try { viewer.SetAudio(on); }
			catch (Exception ex) { Log.Write("audio: " + ex.Message); }
		});
	}

	/// <summary>Turns the sound back on after a reconnect if it was wanted.</summary>
	public void ResumeAudio()
	{
		// After a reconnect, _audioAsked is false and _wantAudio is still true, so sound is
		// requested once the new connection supports it.
		if (_wantAudio && !_audioAsked && !AudioOn && CanPlayAudio) SetAudio(true);
	}

	/// <summary>
	/// At most one request a second for a new picture: every frame that comes out broken would
	/// otherwise queue another one, and a flood of requests is the last thing a broken link needs.
	/// </summary>
	private DateTime _lastKeyframeAsk = DateTime.MinValue;

	public void AskKeyframe()
	{
		var now = DateTime.UtcNow;
		// If the last request was at 10.0 s, broken frames at 10.3 s and 10.9 s ask nothing, and
		// one at 11.0 s asks again.
		if ((now - _lastKeyframeAsk).TotalSeconds < 1) return;
		_lastKeyframeAsk = now;
		_viewer?.RequestKeyframe();
	}

	// ------------------------------------------------------- engine→UI

	private void OnStatus(string status)
	{
		// Runs on an engine thread. Status text is shown only while connecting, and SetConnecting
		// passes it to the UI through Notify.
		if (State is Status.Connecting or Status.Reconnecting) SetConnecting(status);
	}

	private void OnConnected(int gen, bool direct, string? securityCode)
	{
		Model.Ui(() =>
		{
			if (gen != _generation) return;
			// A successful connection clears the retry timer and the attempt count.
			StopRetrying();
			ReconnectAttempt = 0;
			Direct = direct;
			SecurityCode = securityCode;
			State = Status.Connected;
			StatusText = "";
			// Clipboard sharing starts only if the setting is on when the connection is made.
			if (Model.Settings.ShareClipboard) _clipboard.Start();
			Changed?.Invoke();
		});
	}

	private void OnFrame(VideoFrame frame)
	{
		// Runs on an engine thread, and notifies the UI only when the picture size changes.
		if (VideoSize.W != frame.width || VideoSize.H != frame.height)
		{
			VideoSize = (frame.width, frame.height);
			Notify();
		}

		// Asks for a new keyframe when there is no renderer or a frame fails to render.
		// AskKeyframe limits how often that happens.
		if (Renderer?.Render(frame) != true) AskKeyframe();
	}

	private void OnRtt(double milliseconds)
	{
		RttMs = milliseconds;
		Notify();
	}

	private void OnClosed(int gen, string reason, bool lost)
	{
		Model.Ui(() =>
		{
			if (gen != _generation) return;
			if (State == Status.Reconnecting)
			{
				// A retry attempt that closed is treated like a failed one: it is torn down and
				// the next retry is scheduled.
				Log.Write("reconnect attempt closed: " + reason);
				Teardown();
				ScheduleRetry();
				return;
			}
			// Unexpected loss of a working session (rare): reconnect rather than give up.
			if (lost && State == Status.Connected)
			{
				Log.Write("connection lost: " + reason);
				BeginReconnecting();
				return;
			}
			// Every other close ends the session. That includes a close while still Connecting and
			// a connection that was not reported lost.
			Finish(reason);
		});
	}

	private void OnDisplays(DisplayInfo[] displays, uint current)
	{
		Model.Ui(() =>
		{
			Displays = displays;
			DisplayId = current; // what the remote machine is sending, now
			// Back where it was, if it went somewhere else and is still there; one that has gone
			// is simply replaced by the one that arrives anyway.
			if (_restoreDisplay is { } wanted)
			{
				_restoreDisplay = null;
				// If 2 was remembered and the remote machine now shows 1 of displays {1, 2}, 2 is
				// selected again. If 2 has gone, 1 stays. Either way, only the first list after
				// reconnecting does this.
				if (wanted != current && displays.Any(d => d.id == wanted))
				{
					DisplayId = wanted;
					_viewer?.SelectDisplay(wanted);
				}
			}
			Changed?.Invoke();
		});
	}

	private void OnControlAllowed(bool allowed)
	{
		ControlAllowed = allowed;
		Notify();
	}

	private void OnClipboard(string text)
	{
		// The setting is checked on the engine thread, and the text is applied on the UI thread.
		if (!Model.Settings.ShareClipboard) return;
		Model.Ui(() => _clipboard.Apply(text));
	}

	private void OnFilesProgress(string name, uint index, uint count, ulong sent, ulong total)
	{
		Model.Ui(() =>
		{
			// Progress that arrives after leaving Connected is dropped, so it cannot bring back
			// the progress that Teardown cleared.
			if (State != Status.Connected) return;
			SendingFiles = new FilesProgress(name, index, count, sent, total);
			FilesChanged?.Invoke(null);
		});
	}

	private void OnFilesFinished(uint sent, uint count, string? error)
	{
		Model.Ui(() =>
		{
			SendingFiles = null;
			FilesChanged?.Invoke(new FilesResult(sent, count, error));
		});
	}

	private void OnDirListing(int gen, uint req, string path, RemoteEntry[] entries, string? error)
	{
		Model.Ui(() =>
		{
			// A listing for a superseded connection is dropped.
			if (gen == _generation) Listing?.Invoke(req, path, entries, error);
		});
	}

	private void OnDownloadProgress(string name, uint index, uint count, ulong received, ulong total)
	{
		Model.Ui(() =>
		{
			if (State != Status.Connected) return;
			Downloading = new DownloadProgress(name, index, count, received, total);
			DownloadChanged?.Invoke(null);
		});
	}

	private void OnDownloadFinished(int gen, uint received, uint count, string? folder, string? error)
	{
		Model.Ui(() =>
		{
			if (gen != _generation) return;
			Downloading = null;
			DownloadChanged?.Invoke(new DownloadResult(received, count, folder, error));
		});
	}

	private void OnAudio(int gen, bool on, string? error)
	{
		Model.Ui(() =>
		{
			if (gen != _generation) return;
			if (error != null)
				Log.Write("audio: " + error);
			AudioOn = on;
			// The wish follows what the remote machine reports, so ResumeAudio acts on the last
			// confirmed state.
			_wantAudio = on;
			AudioChanged?.Invoke(error);
		});
	}

	/// <summary>
	/// Relays the engine's callbacks for one connection, dropping them once a newer one has started.
	/// </summary>
	private sealed class Link : ViewerDelegate
	{
		private readonly ViewerSession _session;
		/// <summary>
		/// The generation this Link was created for. Each callback compares it with the session's
		/// current one.
		/// </summary>
		private readonly int _generation;
		/// <summary>
		/// Set by Open after the viewer is built, and used only to ask whether the connection was
		/// lost.
		/// </summary>
		public Viewer? Viewer;

		public Link(ViewerSession session, int generation)
		{
			_session = session;
			_generation = generation;
		}

		private bool Current => _session._generation == _generation;

		public void OnStatus(string status)
		{
			if (Current) _session.OnStatus(status);
		}

		public void OnConnected(bool direct, string? securityCode)
		{
			// The generation is passed on so the UI-thread handler can check it again after the
			// hop.
			if (Current) _session.OnConnected(_generation, direct, securityCode);
		}

		public void OnFrame(VideoFrame frame)
		{
			if (Current) _session.OnFrame(frame);
		}

		public void OnRtt(double milliseconds)
		{
			if (Current) _session.OnRtt(milliseconds);
		}

		public void OnClosed(string reason)
		{
			// ConnectionLost separates a dropped connection, which reconnects, from any other
			// close. It counts as false when no viewer is set.
			if (Current) _session.OnClosed(_generation, reason, Viewer?.ConnectionLost() ?? false);
		}

		public void OnDisplays(DisplayInfo[] displays, uint current)
		{
			if (Current) _session.OnDisplays(displays, current);
		}

		public void OnControlAllowed(bool allowed)
		{
			if (Current) _session.OnControlAllowed(allowed);
		}

		public void OnClipboard(string text)
		{
			if (Current) _session.OnClipboard(text);
		}

		public void OnFilesProgress(string name, uint index, uint count, ulong sent, ulong total)
		{
			if (Current) _session.OnFilesProgress(name, index, count, sent, total);
		}

		public void OnFilesFinished(uint sent, uint count, string? error)
		{
			if (Current) _session.OnFilesFinished(sent, count, error);
		}

		public void OnDirListing(uint req, string path, RemoteEntry[] entries, string? error)
		{
			if (Current) _session.OnDirListing(_generation, req, path, entries, error);
		}

		public void OnDownloadProgress(string name, uint index, uint count, ulong received, ulong total)
		{
			if (Current) _session.OnDownloadProgress(name, index, count, received, total);
		}

		public void OnDownloadFinished(uint received, uint count, string? folder, string? error)
		{
			if (Current) _session.OnDownloadFinished(_generation, received, count, folder, error);
		}

		public void OnAudio(bool on, string? error)
		{
			if (Current) _session.OnAudio(_generation, on, error);
		}
	}
}
