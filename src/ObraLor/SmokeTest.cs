/*
 * Runs a fixed set of startup checks under --smoke-test, recording an ok or FAIL line per check
 * and remembering any failure. After the direct checks, Run polls an AgentClient host on a UI
 * timer before the renderer check, or goes straight to the renderer otherwise. Finish, reached
 * through Fail or six seconds after the renderer window closes, writes the report and exits with 0
 * or 1.
 */
using System.IO.Pipes;
using System.Text.Json;
using Microsoft.UI.Xaml;
using C = Microsoft.UI.Xaml.Controls;

namespace ObraLor;

/// <summary>A self-check the build runs on a machine: <c>ObraLor.exe --smoke-test [report]</c>
/// initialises everything the app needs (the native library, the agent pipe, the renderer) and
/// writes one line per step to the report, then exits.</summary>
internal static class SmokeTest
{
    static readonly List<string> Lines = [];
    static bool _failed;
    public static string? ReportPath { get; private set; }

    public static bool Enabled(string[] args)
    {
        int i = Array.IndexOf(args, "--smoke-test");
        if (i < 0) return false;
        // The argument after --smoke-test is the report path; with none, the report goes to
        // obralor-smoke.txt in the temp folder.
        ReportPath = i + 1 < args.Length ? args[i + 1]
            : Path.Combine(Path.GetTempPath(), "obralor-smoke.txt");
        return true;
    }

    public static void Check(string name, Func<string> check)
    {
        // A throwing check is recorded with its full exception text, and the remaining checks
        // still run.
        try { Lines.Add("ok   " + name + ": " + check()); }
        catch (Exception e) { _failed = true; Lines.Add($"FAIL {name}: {e}"); }
    }

    /// <summary>
    /// Ends the run at once: the report is written and the process exits.
    /// </summary>
    public static void Fail(string what) { _failed = true; Lines.Add("FAIL " + what); Finish(); }

    /// <summary>Looks only: enumerates the displays, and (when the service agent is there) asks it for
    /// the current desktop over its pipe. Installs and changes nothing.</summary>
    public static void Run()
    {
        Check("version", () => AppInfo.Version);
        // In English the table must map "Conectar" to "Connect"; in Spanish no table is loaded, so
        // there is nothing to test.
        Check("texts", () => L.English
            ? L.T("Conectar") == "Connect" ? "English table loaded" : throw new Exception("English table missing")
            : "Spanish");
        Check("core", () => $"identity key {uniffi.rb_client.RbClientMethods.GenerateIdentityKey().@public.Length} bytes");
        Check("displays", () => string.Join(", ",
            uniffi.rb_client.RbClientMethods.WindowsDisplays().Select(d => $"{d.name} {d.width}x{d.height}")));
        Check("main window", () =>
        {
            var w = App.Main ?? throw new Exception("no window");
            return $"{w.AppWindow.Size.Width}x{w.AppWindow.Size.Height}";
        });
        Check("input desktop", () => uniffi.rb_client.RbClientMethods.WindowsInputDesktop() ?? "(not visible)");
        var host = AppModel.Shared.Host;
        if (host is AgentClient agent)
        {
            agent.Start();
            // Polls every 500 ms for up to 45 s until the agent is connected and has reported a
            // desktop.
            var deadline = DateTime.UtcNow.AddSeconds(45);
            var poll = App.Ui.CreateTimer();
            poll.Interval = TimeSpan.FromMilliseconds(500);
            poll.Tick += (_, _) =>
            {
                if (agent.Connected && agent.Desktop is not null)
                {
                    poll.Stop();
                    Check("service agent", () => $"connected over the pipe; agent sees desktop {agent.Desktop}, state {agent.State}");
                    Renderer();
                }
                else if (DateTime.UtcNow > deadline)
                {
                    poll.Stop();
                    Fail("service agent: no answer on the pipe in 45 s");
                }
            };
            poll.Start();
        }
        else
        {
            Renderer();
        }
    }

    static void Renderer()
    {
        // creates and attaches a swap chain, then closes the window
        var window = new Window { Title = "ObraLor smoke test" };
        var panel = new C.SwapChainPanel();
        window.Content = panel;
        // Waits for Loaded so the panel is in the activated window when the check runs.
        panel.Loaded += (_, _) =>
        {
            Check("video renderer", () =>
            {
                using var renderer = new uniffi.rb_client.VideoRenderer();
                var ptr = ((WinRT.IWinRTObject)panel).NativeObject.ThisPtr;
                // The panel's native pointer is handed to the renderer, attached at 320x200 and
                // then resized, and the renderer is disposed when the check returns.
                renderer.Attach((ulong)ptr, 320, 200);
                renderer.Resize(640, 400);
                return "swap chain attached";
            });
            window.Close();
            var timer = App.Ui.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(6);
            timer.IsRepeating = false;
            timer.Tick += (_, _) => Finish();
            timer.Start();
        };
        window.Activate();
    }

    static void Finish()
    {
        Lines.Add(_failed ? "SMOKE FAIL" : "SMOKE OK");
        // A report that can't be written is ignored; the exit code still reflects the result.
        try { File.WriteAllLines(ReportPath!, Lines); } catch { }
        Environment.Exit(_failed ? 1 : 0);
    }
}
