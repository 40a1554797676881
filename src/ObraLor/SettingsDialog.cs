/*
 * Builds the settings dialog, in which every control applies its change as soon as it changes. The
 * only button is "Listo", which just closes the dialog. Host permissions and bitrate go through
 * `Model.Host` setters. Clipboard sharing and startup are written to `Model.Settings` and saved
 * right away. The unattended-access switch waits on `Model.SetServiceMode` and then snaps back to
 * the host's real state.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Windows.Storage;

namespace ObraLor;

internal static class SettingsDialog
{
    static AppModel Model => AppModel.Shared;

    public static async Task Show(XamlRoot root)
    {
        var s = Model.Settings;

        var control = new ToggleSwitch
        {
            Header = L.T("Permitir que controlen este equipo con el ratón y el teclado"),
            IsOn = s.AllowControl,
        };
        // The starting value comes from the settings, but changes go to the host. Files, downloads
        // and audio read their starting values from the host instead.
        control.Toggled += (_, _) => Model.Host.AllowControl = control.IsOn;

        var quality = new ComboBox { Header = L.T("Calidad al compartir la pantalla"), MinWidth = 260 };
        // Pairs a label with a bitrate in bits per second. The combo box index and the array index
        // match.
        var options = new[]
        {
            ("Ahorro de datos (4 Mbps)", 4_000_000),
            ("Equilibrada (8 Mbps)", 8_000_000),
            ("Alta (12 Mbps)", 12_000_000),
            ("Máxima (20 Mbps)", 20_000_000),
        };
        foreach (var (label, _) in options) quality.Items.Add(L.T(label));
        // `FindIndex` gives -1 when the stored bitrate is not in the list, and `Math.Max` turns
        // that into 0. A saved 10,000,000, for example, shows the first option. Setting the index
        // here does not call `SetBitrate`, because the handler is attached afterwards.
        quality.SelectedIndex = Math.Max(0, Array.FindIndex(options, o => o.Item2 == s.Bitrate));
        quality.SelectionChanged += (_, _) =>
        {
            // Skips the -1 index the combo box reports when nothing is selected.
            if (quality.SelectedIndex >= 0) Model.Host.SetBitrate(options[quality.SelectedIndex].Item2);
        };

        var clipboard = new ToggleSwitch
        {
            Header = L.T("Compartir el portapapeles durante las sesiones"),
            IsOn = s.ShareClipboard,
        };
        // Saved on every toggle. `HostControl` reads this flag for each clipboard change.
        clipboard.Toggled += (_, _) => { s.ShareClipboard = clipboard.IsOn; s.Save(); };

        var files = new ToggleSwitch
        {
            Header = L.T("Permitir recibir archivos"),
            IsOn = Model.Host.AllowFiles,
        };
        files.Toggled += (_, _) => Model.Host.AllowFiles = files.IsOn;
        var filesDesc = Ui.Caption("Lo que te envíen desde una sesión se guarda en Descargas › ObraLor.");

        var downloads = new ToggleSwitch
        {
            Header = L.T("Permitir que descarguen archivos de este equipo"),
            IsOn = Model.Host.AllowDownloads,
        };
        downloads.Toggled += (_, _) => Model.Host.AllowDownloads = downloads.IsOn;
        var downloadsDesc = Ui.Caption("Quien controle este equipo podrá ver los archivos de tu carpeta de usuario y descargarlos.");

        var audio = new ToggleSwitch
        {
            Header = L.T("Permitir que oigan el sonido de este equipo"),
            IsOn = Model.Host.AllowAudio,
        };
        audio.Toggled += (_, _) => Model.Host.AllowAudio = audio.IsOn;
        var audioDesc = Ui.Caption("Quien se conecte podrá activar el sonido de este equipo desde su sesión. Siempre empieza silenciado.");

        var startup = new ToggleSwitch
        {
            Header = L.T("Abrir ObraLor al iniciar Windows"),
            IsOn = s.StartWithWindows,
        };
        startup.Toggled += (_, _) =>
        {
            s.StartWithWindows = startup.IsOn;
            s.Save();
            // Applied after saving, with the new switch value.
            Autostart.Apply(startup.IsOn);
        };

        var service = new ToggleSwitch
        {
            Header = L.T("Acceso desatendido"),
            IsOn = Model.Host.IsService,
        };
        var serviceError = Ui.Text("", 12, false, Brand.Brush(Brand.Danger), true);
        service.Toggled += async (_, _) =>
        {
            if (service.IsOn == Model.Host.IsService) return;
            // Disabled while the change is in progress, so no second request starts.
            service.IsEnabled = false;
            serviceError.Text = "";
            // Null means success. Any other value is a message passed to `L.T` and shown under the
            // switch.
            var error = await Model.SetServiceMode(service.IsOn);
            if (error != null) serviceError.Text = L.T(error);
            // On success or failure, the switch ends up showing what `Model.Host.IsService`
            // reports after the attempt.
            service.IsOn = Model.Host.IsService;
            service.IsEnabled = true;
        };
        var serviceDesc = Ui.Caption("Instala un servicio de Windows para poder entrar también antes de iniciar sesión, con la pantalla bloqueada y en los avisos de administrador. Si no hay nadie delante, solo entran tus equipos de la cuenta. Windows pedirá permiso de administrador.");
        // The button stays disabled after the check. Its label becomes `CheckNow`'s message, or
        // "Tienes la última versión" when that returns null.
        var check = Ui.Button("Buscar actualizaciones", async (b, _) =>
        {
            var button = (Button)b;
            button.IsEnabled = false;
            button.Content = L.T("Buscando…");
            button.Content = L.T(await Updater.CheckNow() ?? "Tienes la última versión");
        });

        var dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = L.T("Ajustes"),
            Content = new ScrollViewer
            {
                Content = Ui.Stack(16,
                    control, quality, clipboard,
                    Ui.Stack(4, files, filesDesc),
                    Ui.Stack(4, downloads, downloadsDesc),
                    Ui.Stack(4, audio, audioDesc),
                    startup,
                    Ui.Stack(4, service, serviceDesc, serviceError),
                    Ui.Row(12, check, Ui.Caption(L.F("Versión {0}", AppInfo.Version)))),
            },
            CloseButtonText = L.T("Listo"),
        };
        // Nothing is applied on close: every change has already taken effect.
        await dialog.ShowAsync();
    }
}
