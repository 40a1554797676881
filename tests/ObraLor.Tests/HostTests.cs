using ObraLor;
using uniffi.rb_client;
using Xunit;
using Status = ObraLor.ViewerSession.Status;

namespace ObraLor.Tests;

/// <summary>This PC going online and another PC connecting to it, through HostEngine and
/// ViewerSession on the stand-ins.</summary>
public class HostTests
{
    [Fact]
    public async Task ThisPcGetsAnIdAndGoesOnline()
    {
        var api = Server.Shared.Api();
        using var pc = await Pc.Online(api);
        Assert.Matches("^[0-9]{9}$", pc.Identity.RemoteId);
        Assert.Equal(pc.Identity.RemoteId, pc.Engine.RemoteId);
        Assert.Null(pc.Engine.StatusMessage);

        // The stored ID and key, held by another program for a moment, are an error and not
        // "none yet": a new ID or key would replace them for good.
        var device = Guid.NewGuid().ToString();
        var (identity, key) = (Path.Combine(Storage.Folder, "identity-" + Storage.Key(device) + ".bin"),
                               Path.Combine(Storage.Folder, "e2e-" + Storage.Key(device) + ".bin"));
        Directory.CreateDirectory(Storage.Folder);
        File.WriteAllBytes(identity, [1, 2, 3]);
        File.WriteAllBytes(key, [1, 2, 3]);
        using (new FileStream(identity, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Assert.Throws<IOException>(() => Storage.Identity(device));
        using (new FileStream(key, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Assert.Throws<IOException>(() => Storage.EncryptionKey(device));
        foreach (var file in new[] { identity, key })
        {
            Assert.Equal([1, 2, 3], File.ReadAllBytes(file));
            File.Delete(file);
        }
    }

    [Fact]
    public async Task AnotherPcConnectsOnceAcceptedAndControlsOnlyWhileAllowed()
    {
        using var pc = await Pc.Online();
        var session = await Sessions.Connected(pc);
        await Temp.Until(() => pc.Frontend.Started == 1, "sharing to start on the host");
        Assert.Equal(HostStatus.Sharing, pc.Engine.State);
        Assert.Equal(pc.Engine.SecurityCode, session.SecurityCode);
        Assert.Equal(1, pc.Frontend.Closed);                        // the request's window goes

        await Temp.Until(() => session.VideoSize == (1920u, 1080u), "frames of the display's size");
        Assert.Equal(RbClientMethods.WindowsDisplays()[0].id, session.DisplayId);

        pc.Engine.AllowControl = false;
        await Temp.Until(() => !session.ControlAllowed, "the viewer to hear that control is off");
        session.Close();
        await Temp.Until(() => pc.Engine.State == HostStatus.Online && pc.Frontend.Stopped == 1, "sharing to stop");
        Assert.Equal(Status.Closed, session.State);
    }

    [Fact]
    public async Task SoundIsSentOnlyWhileTheHostAllowsIt()
    {
        using var pc = await Pc.Online();
        pc.Frontend.Audio = true;
        var session = await Sessions.Connected(pc);
        var reasons = new List<string?>();
        session.AudioChanged += reason => { lock (reasons) reasons.Add(reason); };

        session.SetAudio(true);
        await Temp.Until(() => session.AudioOn, "the sound to be on at the viewer");
        await pc.Settled();
        Assert.False(pc.Engine.AudioSending);                       // no WASAPI here: the capture can't start
        session.SetAudio(false);
        await Temp.Until(() => !session.AudioOn && !pc.Engine.AudioSending, "the sound to be off at both ends");

        pc.Frontend.Audio = false;
        session.SetAudio(true);
        await Temp.Until(() => reasons.Count == 3, "the host's refusal");
        Assert.Equal("El otro equipo no permite enviar su sonido", reasons[2]);
        Assert.False(session.AudioOn);
        session.Close();
    }

    [Fact]
    public async Task ARejectedRequestClosesTheSessionWithItsReason()
    {
        using var pc = await Pc.Online();
        var session = new ViewerSession(pc.Identity.RemoteId, null);
        var api = Server.Shared.Api();
        await session.Start(api, await Pc.Registered(api), useAccount: false);
        Assert.Equal("Esperando a que acepten la conexión…", session.StatusText);
        pc.Engine.Reject(await pc.Request(), "La otra persona ha rechazado la conexión");
        await Temp.Until(() => session.State == Status.Closed, "the session to close");
        Assert.Equal("La otra persona ha rechazado la conexión", session.StatusText);
        Assert.Equal(0, pc.Frontend.Started);
    }

    [Fact]
    public async Task ASessionToAnUnknownIdEndsWithTheServersReason()
    {
        var session = new ViewerSession("000000001", null);
        var api = Server.Shared.Api();
        await session.Start(api, await Pc.Registered(api), useAccount: false);
        Assert.Equal(Status.Closed, session.State);
        Assert.Equal("No hay ningún equipo con ese ID", session.StatusText);
    }

    [Fact]
    public async Task WhenTheHostGoesAwayTheSessionReconnects()
    {
        using var pc = await Pc.Online();
        var session = await Sessions.Connected(pc);
        pc.Engine.Shutdown();
        await Temp.Until(() => session.State == Status.Reconnecting, "the session to start reconnecting");

        pc.Engine.Start();
        pc.Engine.Accept(await pc.Request());
        await Temp.Until(() => session.State == Status.Connected, "the session to connect again", 30);
        Assert.False(session.GaveUp);
        session.Close();
    }

    [Fact]
    public async Task UnattendedSessionsOfTheAccountAreAcceptedWithoutAsking()
    {
        var email = $"owner-{Guid.NewGuid():N}@example.com";
        var account = await Server.Shared.SignedIn(email);
        using var pc = await Pc.Online();
        await account.Claim(pc.Identity, "Oficina");
        pc.Engine.Reconnect();
        await Temp.Until(() => pc.Engine.State == HostStatus.Online, "the PC to be online again");

        var session = new ViewerSession(pc.Identity.RemoteId, "Oficina");
        await session.Start(account, null, useAccount: true);
        await Temp.Until(() => session.State == Status.Connected, "the session to connect");
        Assert.Empty(pc.Frontend.Requests);
        Assert.Equal(email, pc.Engine.ViewerLabel);
        session.Close();
    }

    [Fact]
    public async Task FilesAreSentIntoTheHostsFolderOnlyWhenItAllows()
    {
        using var pc = await Pc.Online();
        var session = await Sessions.Connected(pc);
        var file = Path.Combine(Temp.Folder("send"), "informe.txt");
        File.WriteAllText(file, "hola");
        ViewerSession.FilesResult? result = null;
        session.FilesChanged += r => { if (r is not null) result = r; };   // null is progress, raised also on this thread

        Assert.Null(session.SendFiles([file]));                     // Inbox is null: not allowed
        await Temp.Until(() => result is not null, "the refusal");
        Assert.NotNull(result!.Value.Error);
        Assert.Equal(0u, result.Value.Sent);

        pc.Frontend.Inbox = Temp.Folder("inbox");
        result = null;
        Assert.Null(session.SendFiles([file]));
        await Temp.Until(() => result is not null, "the files to arrive");
        Assert.Equal((1u, 1u, (string?)null), (result!.Value.Sent, result.Value.Count, result.Value.Error));
        Assert.Equal("hola", File.ReadAllText(Path.Combine(pc.Frontend.Inbox, "informe.txt")));
        await Temp.Until(() => pc.Frontend.Received is not null, "the host to hear of them");
        Assert.Equal(["informe.txt"], pc.Frontend.Received!.Value.Names);
        session.Close();
    }

    [Fact]
    public async Task TheHostsSharedFolderIsBrowsedAndDownloadedWithinItsRoot()
    {
        using var pc = await Pc.Online();
        var root = Temp.Folder("shared");
        Directory.CreateDirectory(Path.Combine(root, "docs"));
        File.WriteAllText(Path.Combine(root, "docs", "plan.txt"), "contenido");
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(root)!, "secret.txt"), "fuera");

        var refused = await Sessions.Connected(pc);                 // Shared is null: not allowed
        Assert.False(refused.CanBrowse);
        refused.Close();
        await Temp.Until(() => pc.Engine.State == HostStatus.Online, "the first session to end");

        pc.Frontend.Shared = root;
        var session = await Sessions.Connected(pc);
        await Temp.Until(() => session.CanBrowse, "browsing to be allowed");
        var listings = new List<(string Path, RemoteEntry[] Entries, string? Error)>();
        session.Listing += (_, path, entries, error) => { lock (listings) listings.Add((path, entries, error)); };
        session.Browse("docs");
        session.Browse("../");
        await Temp.Until(() => listings.Count == 2, "both listings");
        var docs = listings.Single(l => l.Path == "docs");
        Assert.Equal("plan.txt", Assert.Single(docs.Entries).name);
        var outside = listings.Single(l => l.Path != "docs");
        Assert.True(outside.Error is not null || outside.Entries.All(e => e.name != "secret.txt"));

        ViewerSession.DownloadResult? done = null;
        session.DownloadChanged += r => { if (r is not null) done = r; };
        Assert.Null(session.Download(["docs/plan.txt"]));
        await Temp.Until(() => done is not null, "the download");
        Assert.Null(done!.Value.Error);
        Assert.Equal("contenido", File.ReadAllText(Path.Combine(done.Value.Folder!, "plan.txt")));
        await Temp.Until(() => pc.Frontend.Downloaded is not null, "the host to hear of it");
        session.Close();
    }
}
