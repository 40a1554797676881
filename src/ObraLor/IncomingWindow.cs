using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace ObraLor;

/// <summary>
/// Someone asks to connect to this PC: Aceptar or Rechazar. Closing the window rejects.
/// It stays on top, so the request isn't missed behind other windows.
/// </summary>
internal sealed class IncomingWindow : Window
{
    private static AppModel Model => AppModel.Shared;

    public IncomingWindow(string sessionId, string label)
    {
        var question = Ui.Text(L.F("{0} quiere conectarse a este equipo", label), 16, bold: true);
        question.TextWrapping = TextWrapping.Wrap;

        var buttons = Ui.Row(8,
            Ui.Button("Rechazar", (_, _) => Model.Host.Reject(sessionId)),
            Ui.AccentButton("Aceptar", (_, _) => Model.Host.Accept(sessionId)));
        buttons.HorizontalAlignment = HorizontalAlignment.Right;

        Title = L.T("Solicitud de conexión");
        Ui.SetIcon(this);
        Content = new Grid
        {
            Padding = new Thickness(24),
            Children =
            {
                Ui.Stack(16,
                    question,
                    Ui.Caption(Model.Host.AllowControl
                        ? "Si aceptas, podrá ver tu pantalla y usar el ratón y el teclado. Acepta solo si sabes quién es."
                        : "Si aceptas, podrá ver tu pantalla. Acepta solo si sabes quién es."),
                    buttons),
            },
        };
        Ui.Resize(this, 460, 220);
        Ui.Center(this);

        if (AppWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.IsAlwaysOnTop = true;
            presenter.IsResizable = false;
            presenter.IsMaximizable = false;
            presenter.IsMinimizable = false;
        }

        // Closed by the person (not by HostControl): that's a no.
        AppWindow.Closing += (_, e) =>
        {
            e.Cancel = true;
            Model.Host.Reject(sessionId);
        };
    }
}
