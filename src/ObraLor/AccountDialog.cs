/*
 * Runs sign-in in one dialog with two steps: the email address, then a six-digit code. If the user
 * is already signed in, it shows an account summary instead. A single primary-button handler does
 * every step. It keeps the dialog open with a deferral and `args.Cancel`, and the captured
 * `codeSent` flag picks which request goes to `AppModel.Shared`. The summary dialog either opens
 * the web panel or signs out, depending on the button pressed.
 */
#nullable enable
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.System;

namespace ObraLor;

/// <summary>
/// La cuenta: inicio de sesión con el correo y un código de 6 cifras, o lo que
/// hay cuando la sesión ya está iniciada.
/// </summary>
internal static class AccountDialog
{
    /// <summary>
    /// Read on every use, so each check sees the current shared model rather than a copy taken when
    /// the dialog opened.
    /// </summary>
    static AppModel Model => AppModel.Shared;

    public static async Task Show(XamlRoot root)
    {
        // A signed-in user never sees the form, so none of the controls below are created.
        if (Model.SignedIn) { await SignedIn(root); return; }

        var email = new TextBox
        {
            Header = L.T("Correo electrónico"),
            PlaceholderText = L.T("tu@empresa.com"),
            InputScope = new Microsoft.UI.Xaml.Input.InputScope
            {
                Names = { new Microsoft.UI.Xaml.Input.InputScopeName(
                    Microsoft.UI.Xaml.Input.InputScopeNameValue.EmailSmtpAddress) },
            },
        };
        var code = new TextBox
        {
            Header = L.T("Código de 6 cifras"),
            MaxLength = 6,
            Visibility = Visibility.Collapsed,
        };
        var error = Ui.Text("", 12, false, Brand.Brush(Brand.Danger), true);
        var help = Ui.Caption("Te enviamos un código por correo. Este equipo se añadirá a tu cuenta y podrás entrar en tus equipos sin que nadie tenga que aceptar.");

        var dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = L.T("Iniciar sesión"),
            Content = Ui.Stack(12, help, email, code, error),
            PrimaryButtonText = L.T("Enviar código"),
            CloseButtonText = L.T("Cancelar"),
            DefaultButton = ContentDialogButton.Primary,
        };

        // Captured by the handler below. False means the click sends a code, true means it tries
        // to sign in.
        bool codeSent = false;
        dialog.PrimaryButtonClick += async (d, args) =>
        {
            // While signed in, the handler returns without setting `Cancel`, so the click simply
            // closes the dialog.
            if (Model.SignedIn) return; // tras el aviso de abajo, el botón es "Cerrar"
            // The deferral makes the dialog wait for this async handler before it reads
            // `args.Cancel` and decides whether to close.
            var deferral = args.GetDeferral();
            args.Cancel = true; // el diálogo sigue abierto mientras trabajamos
            error.Text = "";
            // Blocks repeat clicks while a request runs. The `finally` block turns the button back
            // on for every path, including the early returns.
            d.IsPrimaryButtonEnabled = false;
            try
            {
                if (!codeSent)
                {
                    // The only check is for an '@'. For example, "a@b" passes and goes to the
                    // server as typed, minus surrounding spaces.
                    if (!email.Text.Contains('@')) { error.Text = L.T("Escribe tu correo"); return; }
                    // If this throws `ApiException`, `codeSent` stays false and the outer catch
                    // shows the message, so the next click tries to send again.
                    await Model.SendCode(email.Text.Trim());
                    codeSent = true;
                    help.Text = L.F("Hemos enviado un código a {0}. Caduca en 10 minutos.",
                        email.Text.Trim());
                    // `SignIn` reads the address from this box again, so locking it keeps the
                    // address the code was sent to.
                    email.IsEnabled = false;
                    code.Visibility = Visibility.Visible;
                    dialog.PrimaryButtonText = L.T("Entrar");
                    code.Focus(FocusState.Programmatic);
                    return;
                }
                // Keeps only ASCII digits. "12 345" becomes "12345", which has five digits and is
                // rejected. "123456" passes through unchanged.
                var digits = new string(code.Text.Where(char.IsAsciiDigit).ToArray());
                if (digits.Length != 6) { error.Text = L.T("El código tiene 6 cifras"); return; }
                try
                {
                    await Model.SignIn(email.Text.Trim(), digits);
                    // The one path that lets the dialog close when the deferral completes.
                    args.Cancel = false;
                }
                catch (ApiException ex) when (Model.SignedIn)
                {
                    // La sesión está iniciada, pero este equipo no se ha añadido a
                    // ella. Lo decimos tal cual y dejamos salir.
                    error.Text = L.F("Has entrado, pero este equipo no se ha añadido: {0}", ex.Message);
                    dialog.PrimaryButtonText = L.T("Cerrar");
                    codeSent = false;
                }
            }
            catch (ApiException ex) { error.Text = ex.Message; }
            finally { d.IsPrimaryButtonEnabled = true; deferral.Complete(); }
        };
        // Returns after Cancel, after a successful sign-in, or after the "Cerrar" click that
        // follows a partial success.
        await dialog.ShowAsync();
    }

    /// <summary>Lo que importa de la cuenta cuando ya está aquí: dónde ver los equipos.</summary>
    static async Task SignedIn(XamlRoot root)
    {
        // Nothing here is editable. All the dialog offers is the web panel, sign-out, or closing.
        var dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = Model.User?.Name is { Length: > 0 } n ? n : L.T("Tu cuenta"),
            Content = Ui.Stack(8,
                Ui.Text(Model.User?.Email ?? "", 14, false, null, false),
                Ui.Caption("Este equipo está en tu cuenta: tus otros equipos entran en él sin pedir permiso.")),
            PrimaryButtonText = L.T("Abrir panel web"),
            SecondaryButtonText = L.T("Cerrar sesión"),
            CloseButtonText = L.T("Cerrar"),
        };
        // Closing the dialog gives neither Primary nor Secondary, so nothing happens.
        var result = await dialog.ShowAsync();
        if (result == ContentDialogResult.Primary)
        {
            // Opens the panel address with the system's default handler.
            await Launcher.LaunchUriAsync(Model.WebPanel);
        }
        else if (result == ContentDialogResult.Secondary)
        {
            await Model.SignOut();
        }
    }
}
