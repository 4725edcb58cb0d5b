/*
 * Drives Page1 through Program.Start as a user would: text is typed into entries, buttons are
 * clicked by name, and the results are read back from labels, visibility, text colour, console
 * output and the share folder. xUnit builds a new instance for each test, so each test gets a
 * fresh App, a fresh captured console and its own share folder. Alerts read their answer from
 * console input, so a test sets that input with Answer before the tap that raises the alert.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CalraNex.Phone;
using Xamarin.Forms;
using Xunit;

namespace CalraNex.Tests
{
    // One class, so the tests run one at a time: Forms and the console are shared by all of them.
    public class Page1Tests
    {
        private readonly StringWriter saida = new StringWriter();
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "calranex-" + Guid.NewGuid().ToString("N"));
        private Page page;

        public Page1Tests()
        {
            // Fixed so that entries such as "120.50" parse with a dot and totals are expected as
            // "1151.50" on any machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Collects everything Start and the page print, including the permission line and
            // alert text, for the assertions.
            Console.SetOut(saida);
            // Start registers the share service with this test's folder before App is built, so
            // the page picks up that folder.
            page = Program.Start(pasta).MainPage;
        }

        private T Find<T>(string nome) => page.FindByName<T>(nome);
        private void Type(string nome, string texto) => Find<Entry>(nome).Text = texto;
        /// <summary>
        /// Clicks go through IButtonController, the same route the console loop in Program uses.
        /// </summary>
        private void Tap(string nome) => ((IButtonController)Find<Button>(nome)).SendClicked();
        private bool Visible(string nome) => Find<VisualElement>(nome).IsVisible;
        private string Text(string nome) => Find<Label>(nome).Text;

        /// <summary>
        /// One queued line answers exactly one alert; a second alert would read end of input.
        /// </summary>
        private void Answer(string linha) => Console.SetIn(new StringReader(linha + "\n"));

        private void TypeTrip()
        {
            Type("textBoxTickets", "500");
            Type("textBoxOtherExpenseUnique1", "Taxi");
            Type("textBoxValueOtherExpenseUnique1", "50");
            Type("textBoxHowMuchDays", "3");
            Type("textBoxHotel", "120.50");
            Type("textBoxCarRental", "40");
            Type("textBoxMeals", "30");
            Type("textBoxOtherDailyExpense1", "Parking");
            Type("textBoxDailyExpense1", "10");
        }

        [Fact]
        public void Start_PutsTheBannerFirstAndChecksPermissionsOnce()
        {
            Assert.IsType<MyBanner>(Find<StackLayout>("painelCabecalho").Children[0]);
            // Start runs once per test, so exactly one permission line shows the page checked
            // permissions once while loading.
            Assert.Single(saida.ToString().Split('\n'), l => l.Contains("permissions granted"));
        }

        [Fact]
        public void Validate_TurnsBadValuesRedAndGoodOnesBlack()
        {
            Type("textBoxHotel", "abc");
            Assert.Equal(Color.Red, Find<Entry>("textBoxHotel").TextColor);
            Type("textBoxHotel", "12.5");
            Assert.Equal(Color.Black, Find<Entry>("textBoxHotel").TextColor);
            Type("textBoxValueOtherExpenseUnique2", "x");
            Assert.Equal(Color.Red, Find<Entry>("textBoxValueOtherExpenseUnique2").TextColor);
            // Days must be a whole number, so a valid decimal still turns red.
            Type("textBoxHowMuchDays", "2.5");
            Assert.Equal(Color.Red, Find<Entry>("textBoxHowMuchDays").TextColor);
        }

        [Fact]
        public void Report_ComputesSubtotalsAndTotalAndSwapsPanels()
        {
            TypeTrip();
            Tap("ButtonPreparaPostagem");
            // Expected subtotals: 500 tickets + 50 taxi = 550; hotel 120.50 × 3 days = 361.50; car
            // 40 × 3 = 120; meals 30 × 3 = 90; parking 10 × 3 = 30; total 550 + 361.50 + 120 + 90
            // + 30 = 1151.50.
            Assert.Equal("550", Text("textBlockSubGeneralExpenses"));
            Assert.Equal("361.50", Text("textBlockSubHotel"));
            Assert.Equal("120", Text("textBlockSubTransport"));
            Assert.Equal("90", Text("textBlockSubMeals"));
            Assert.Equal("30", Text("textBlockSubOtherDaily1"));
            Assert.Equal("1151.50", Text("textBlockTotal"));
            Assert.True(Visible("painelPostagemCusto") && Visible("painelBarraRelatorio"));
            Assert.False(Visible("painelCabecalho") || Visible("painelPrincipal"));
            // Only the first optional rows got names in TypeTrip, so only they appear in the
            // report and the second rows stay hidden.
            Assert.True(Visible("textBoxOtherExpenseUnique1Rel") && Visible("textBoxDailyExpense1Rel") && Visible("textBlockSubOtherDaily1"));
            Assert.False(Visible("textBoxOtherExpenseUnique2Rel") || Visible("textBoxOtherDailyExpense2Rel") || Visible("textBlockSubOtherDaily2"));
        }

        [Fact]
        public void Clear_ResetsValuesOnlyWhenAnsweredYes()
        {
            TypeTrip();
            // Answering "No" must leave every value as typed; "Yes" resets amounts to "0" and
            // expense names to empty.
            Answer("No");
            Tap("appBarButtonDelete");
            Assert.Equal("500", Find<Entry>("textBoxTickets").Text);
            Answer("Yes");
            Tap("appBarButtonDelete");
            Assert.Contains("Clear all values?", saida.ToString());
            Assert.Equal("0", Find<Entry>("textBoxTickets").Text);
            Assert.Equal("0", Find<Entry>("textBoxHotel").Text);
            Assert.Equal("", Find<Entry>("textBoxOtherExpenseUnique1").Text);
            Assert.Equal("", Find<Entry>("textBoxOtherDailyExpense1").Text);
        }

        [Fact]
        public void Back_ShowsTheInputAgainAndHidesTheOptionalRows()
        {
            TypeTrip();
            Tap("ButtonPreparaPostagem");
            Tap("ButtonVoltarDoPostagemCusto");
            Assert.True(Visible("painelCabecalho") && Visible("painelPrincipal"));
            Assert.False(Visible("painelPostagemCusto") || Visible("painelBarraRelatorio"));
            Assert.False(Visible("textBoxOtherExpenseUnique1Rel") || Visible("textBoxDailyExpense1Rel") || Visible("textBlockSubOtherDaily1"));
        }

        [Fact]
        public void Share_WritesTheReportWithoutItsBar()
        {
            TypeTrip();
            Tap("ButtonPreparaPostagem");
            Tap("ButtonPostarCusto");
            // Single checks that exactly one report was shared into this test's fresh folder.
            var relatorio = File.ReadAllText(Directory.GetFiles(pasta).Single());
            Assert.Contains("1151.50", relatorio);
            // The shared file is the screen as text, so the absence of the share button's name
            // shows the report bar was hidden at capture, and the next assertion shows it comes
            // back afterwards.
            Assert.DoesNotContain("ButtonPostarCusto", relatorio);
            Assert.True(Visible("painelBarraRelatorio"));
            // Only this test creates the folder, so it removes it.
            Directory.Delete(pasta, true);
        }

        [Fact]
        public void Share_WithNoAppToSendTo_Alerts()
        {
            // A null folder makes the share throw, and the page is expected to show an alert
            // instead while keeping the report bar.
            page = Program.Start(null).MainPage;
            Tap("ButtonPreparaPostagem");
            Tap("ButtonPostarCusto");
            Assert.Contains("There is no App to Send", saida.ToString());
            Assert.True(Visible("painelBarraRelatorio"));
        }

        [Fact]
        public void Help_OpensTheHelpPage()
        {
            var imagem = Find<Image>("imageHelp");
            imagem.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(imagem);
            // The expected console line for opening the help address.
            Assert.Contains("open http://help.example/travelcost", saida.ToString());
        }

        [Theory]
        [InlineData("textBoxTickets", "x", "", false)]
        [InlineData("textBoxValueOtherExpenseUnique1", "x", "Taxi", false)]
        [InlineData("textBoxValueOtherExpenseUnique1", "x", "", true)]
        public void Report_StopsAtARedFieldUnlessItsNameIsEmpty(string campo, string texto, string nome, bool mostraRelatorio)
        {
            // The expense name is typed first, so the page sees whether the row has a name when
            // its value turns red.
            Type("textBoxOtherExpenseUnique1", nome);
            Type(campo, texto);
            // A red ticket field blocks the report; a red optional value blocks it only when its
            // name is filled in.
            Tap("ButtonPreparaPostagem");
            Assert.Equal(mostraRelatorio, Visible("painelPostagemCusto"));
            Assert.Equal(!mostraRelatorio, Visible("painelPrincipal"));
        }

        [Theory]
        [InlineData(640, 1.0)]
        [InlineData(1000, 1.8)]
        [InlineData(3000, 2.6)]
        public void Report_ScalesFontsAndRowsWithTheFreeSpace(double altura, double escala)
        {
            // Expected scales are 1.0 at 640, 1.8 at 1000 and 2.6 at 3000, far below a straight
            // line through the first two points.
            page.Layout(new Rectangle(0, 0, 360, altura));
            Tap("ButtonPreparaPostagem");
            var fonteDados = Find<Entry>("textBoxTickets").FontSize * 0.4 * escala;
            Assert.Equal(fonteDados, Find<Label>("textBoxTicketsRel").FontSize, 6);
            // The report row height is expected to follow the data font: that font × 1.3 × 1.8.
            Assert.Equal(fonteDados * 1.3 * 1.8, Find<RowDefinition>("linhaGrid18").Height.Value, 6);
        }
    }
}
