using System.Diagnostics;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.XamlTypeInfo;

namespace ObraLor;

/// <summary>ObraLor.exe: the service's commands, the diagnosis, or the app.</summary>
internal static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string? Arg(int i) => i < args.Length ? args[i] : null;
        switch (Arg(0))
        {
            // Without a server the service talks to the app's own one.
            case "--install-service": return ServiceSetup.Install(Arg(1) ?? Settings.Load().Server);
            case "--uninstall-service": return ServiceSetup.Uninstall();
            case "--diagnose": return ServiceSetup.Diagnose(Arg(1), Arg(2));
            case "--service": return WindowsService.Run();
            case "--agent": return AgentHost.Run();
        }

        // One app per user: a second start brings the first one's window back and ends.
        if (!App.FirstInstance()) return 0;
        Log.UseFile(Path.Combine(Storage.Folder, "app.log"));
        Demo.Enabled = args.Contains("--demo");   // before anything touches AppModel.Shared

        WinRT.ComWrappersSupport.InitializeComWrappers();
        Application.Start(p =>
        {
            SynchronizationContext.SetSynchronizationContext(
                new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
            new App(SmokeTest.Enabled(args));
        });
        return 0;
    }
}

/// <summary>
/// The app, written in code (there is no App.xaml): the window, the UI thread, and the theme's
/// resources (XamlControlsResources), which need the controls' XAML types to load.
/// </summary>
internal sealed class App : Application, IXamlMetadataProvider
{
    public static MainWindow? Main { get; private set; }
    public static DispatcherQueue Ui { get; private set; } = null!;

    static EventWaitHandle? _instance;
    static RegisteredWaitHandle? _showAgain;

    readonly XamlControlsXamlMetaDataProvider _types;
    readonly bool _smokeTest;

    public App(bool smokeTest)
    {
        _types = new XamlControlsXamlMetaDataProvider();
        _smokeTest = smokeTest;
        Resources.MergedDictionaries.Add(new XamlControlsResources());
    }

    /// <summary>True for this user's first start; a later one asks the first to show its window.</summary>
    public static bool FirstInstance()
    {
        _instance = new EventWaitHandle(false, EventResetMode.AutoReset, @"Local\ObraLor.App", out var first);
        if (!first) _instance.Set();
        return first;
    }

    protected override async void OnLaunched(LaunchActivatedEventArgs args)
    {
        Ui = DispatcherQueue.GetForCurrentThread();
        var model = AppModel.Shared;

        Main = new MainWindow();
        Main.Activate();
        _showAgain = ThreadPool.RegisterWaitForSingleObject(_instance!,
            (_, _) => Ui.TryEnqueue(() => Main?.ShowAndFocus()), null, Timeout.Infinite, false);

        if (_smokeTest) Ui.TryEnqueue(SmokeTest.Run);   // it only looks: no autostart, no updates, no model
        else
        {
            // The exe's path may have changed with an update.
            if (model.Settings.StartWithWindows) Autostart.Apply(true);
            if (!Demo.Enabled) _ = CheckForUpdates();
        }

        if (!_smokeTest) await model.Start(Ui);
    }

    /// <summary>Once at start, then every few hours.</summary>
    static async Task CheckForUpdates()
    {
        while (true)
        {
            await Updater.CheckNow();
            await Task.Delay(TimeSpan.FromHours(4));
        }
    }

    /// <summary>Leaves for good: the window really closes, the host stops, and <paramref name="next"/>
    /// starts once this one has let go of the one-instance name.</summary>
    public static void Leave(string next)
    {
        Main?.AllowClose();
        AppModel.Shared.Host.Shutdown();

        using (var unregistered = new ManualResetEvent(false))
            if (_showAgain?.Unregister(unregistered) == true) unregistered.WaitOne();
        _instance?.Dispose();

        try { Process.Start(next); }
        catch (Exception e) { Log.Write("restart: " + e.Message); }
        Current.Exit();
    }

    public IXamlType GetXamlType(Type type) => _types.GetXamlType(type);
    public IXamlType GetXamlType(string fullName) => _types.GetXamlType(fullName);
    public XmlnsDefinition[] GetXmlnsDefinitions() => _types.GetXmlnsDefinitions();
}
