// Stand-in for the phone: loads App as a Xamarin.Forms platform would, prints the screen as text
// and turns each typed line into typing into an Entry or a tap on a Button or the help image.
using System;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CalraNex.Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var page = Start(args.Length > 0 ? args[0] : null).MainPage;
            Console.Write(Screen(page));
            string linha;
            while ((linha = Console.ReadLine()) != null)
            {
                var partes = linha.Trim().Split(new[] { ' ' }, 2);
                var view = page.FindByName<object>(partes[0]);
                if (view is Entry entry)
                    entry.Text = partes.Length > 1 ? partes[1] : "";
                else if (view is Button button)
                    ((IButtonController)button).SendClicked();
                else if ((view as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                    tap.SendTapped((View)view);
                else
                    Console.WriteLine("no view named " + partes[0]);
                Console.Write(Screen(page));
            }
            return 0;
        }

        // Steps a phone takes before the user sees the page; the share folder is where shared reports go.
        public static App Start(string pastaCompartilhar)
        {
            var servicos = new PlatformServices();
            Device.PlatformServices = servicos;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(servicos);
            var share = new PhoneShare(pastaCompartilhar);
            DependencyService.RegisterSingleton<IShare>(share);
            DependencyService.RegisterSingleton<IScreenshotManager>(share);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(typeof(Program), Page.AlertSignalName);
            // Unlike a phone, which shows a dialog, an alert here is printed with its buttons and
            // answered by the next console line, which must equal the accept text to give true;
            // with no accept button the result is false.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Program), Page.AlertSignalName, (page, alerta) =>
            {
                var botoes = new[] { alerta.Accept, alerta.Cancel }.Where(b => b != null).Select(b => $"[{b}]");
                Console.WriteLine($"{alerta.Title}: {alerta.Message} " + string.Join(" ", botoes));
                alerta.SetResult(alerta.Accept != null && Console.ReadLine() == alerta.Accept);
            });
            var app = new App();
            Habilitar(app.MainPage);
            // The page is laid out once at a fixed 360 by 640, where a phone takes the size from
            // its screen.
            app.MainPage.Layout(new Rectangle(0, 0, 360, 640));
            return app;
        }

        static void Habilitar(Element elemento)
        {
            if (elemento is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach (var filho in ((IElementController)elemento).LogicalChildren)
                Habilitar(filho);
        }

        // The screen as text: every visible view in page order, one a line.
        public static string Screen(Element elemento)
        {
            var tela = new StringBuilder();
            if (elemento is VisualElement visual && !visual.IsVisible)
                return "";
            if (elemento is Label label)
                tela.AppendLine(label.Text);
            else if (elemento is Entry entry)
                tela.AppendLine($"{entry.StyleId}: {entry.Text}" + (entry.TextColor == Color.Red ? " (red)" : ""));
            else if (elemento is Button button)
                tela.AppendLine($"[{button.StyleId}] {button.Text}");
            else if (elemento is Image image)
                tela.AppendLine($"[{image.StyleId}]");
            else if (elemento is MyBanner)
                tela.AppendLine("(ad banner)");
            foreach (var filho in ((IElementController)elemento).LogicalChildren)
                tela.Append(Screen(filho));
            return tela.ToString();
        }
    }
}
