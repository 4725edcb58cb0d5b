using System;
using System.Globalization;
using Xamarin.Forms;


using Xamarin.Forms.Xaml;

namespace CalraNex
{
    public partial class Page1 : ContentPage
    {
        /// <summary>
        /// Both fields are assigned here and never read in this class.
        /// </summary>
        private int contadorAnuncios = 0; 
        private string enderecoAnuncio = "http://store.example/apps/dev?id=DEVELOPER_ID";

        public Page1()
        {
            InitializeComponent();
            
            var tap = new TapGestureRecognizer();
            tap.Tapped += imageHelp_Tapped;
            imageHelp.GestureRecognizers.Add(tap);
            // The banner is inserted first in the header panel, so it sits above the XAML content
            // there.
            var banner = new MyBanner();
			painelCabecalho.Children.Insert(0, banner); 
            	
			// Permissions are checked once, when the page is built, before any share can be
			// attempted.
			DependencyService.Get<IShare>().VerificaPermissoes();
        }

        //Calculos
        private void ButtonPreparaPostagem_Click(object sender, EventArgs e)
        {
            // Report fonts scale with the free vertical space between the last input field and the
            // main button bar: 1.0 when there is none, 1.8 when there is some, 2.6 above 250
            // units.
            var bottomOfInput = textBoxDailyExpense2.Y + textBoxDailyExpense2.Height + painelPrincipal.Spacing;
            var distBottomOfInputToButtonPostar = painelBotoesPrincipal.Y - bottomOfInput;
            var escalaDaFonteRelatorio = 1d;
            if (distBottomOfInputToButtonPostar>0)
            {
                escalaDaFonteRelatorio = 1.8;
                if (distBottomOfInputToButtonPostar>250)
                {
                    escalaDaFonteRelatorio = 2.6;
                }
            }
            // Data font is 40% of the input font times the scale; titles are 1.3x and subtitles
            // 1.2x that. With an input size of 20 and scale 1.8: data 14.4, subtitle 17.28, title
            // 18.72.
            var fonteDados = textBoxTickets.FontSize * 0.4 * escalaDaFonteRelatorio;
            var fonteTitulo = fonteDados * 1.3;
            var fonteSubTitulo = fonteDados * 1.2;
            textBoxCabecalhoReport.FontSize = fonteTitulo;
            subCabecalhoGeneral.FontSize = fonteSubTitulo;
            rotuloTickets.FontSize = fonteDados;
            textBoxTicketsRel.FontSize = fonteDados;
            textBoxOtherExpenseUnique1Rel.FontSize = fonteDados;
            textBoxValueOtherExpenseUnique1Rel.FontSize = fonteDados;
            textBoxOtherExpenseUnique2Rel.FontSize = fonteDados;
            textBoxValueOtherExpenseUnique2Rel.FontSize = fonteDados;
            textBlockSubGeneralExpenses.FontSize = fonteDados;
            subCabecalhoDaily.FontSize = fonteSubTitulo;
            rotuloHow.FontSize = fonteDados;
            textBoxHowMuchDaysRel.FontSize = fonteDados;
            rotuloHotel.FontSize = fonteDados;
            textBoxHotelRel.FontSize = fonteDados;
            textBlockSubHotel.FontSize = fonteDados;
            rotuloCar.FontSize = fonteDados;
            textBoxCarRentalRel.FontSize = fonteDados;
            textBlockSubTransport.FontSize = fonteDados;
            rotuloMeals.FontSize = fonteDados;
            textBoxMealsRel.FontSize = fonteDados;
            textBlockSubMeals.FontSize = fonteDados;
            textBoxOtherDailyExpense1Rel.FontSize = fonteDados;
            textBoxDailyExpense1Rel.FontSize = fonteDados;
            textBlockSubOtherDaily1.FontSize = fonteDados;
            textBoxOtherDailyExpense2Rel.FontSize = fonteDados;
            textBoxDailyExpense2Rel.FontSize = fonteDados;
            textBlockSubOtherDaily2.FontSize = fonteDados;
            textBlockTotal.FontSize = fonteDados;
            // The report labels get the raw input text here, before any check below, so they are
            // filled even when the method stops early.
            textBoxTicketsRel.Text=textBoxTickets.Text;
            textBoxHotelRel.Text = textBoxHotel.Text;
            textBoxOtherExpenseUnique1Rel.Text=textBoxOtherExpenseUnique1.Text;
            textBoxValueOtherExpenseUnique1Rel.Text=textBoxValueOtherExpenseUnique1.Text;
            textBoxOtherExpenseUnique2Rel.Text=textBoxOtherExpenseUnique2.Text;
            textBoxValueOtherExpenseUnique2Rel.Text=textBoxValueOtherExpenseUnique2.Text;
            textBoxHowMuchDaysRel.Text = textBoxHowMuchDays.Text;
            textBoxCarRentalRel.Text = textBoxCarRental.Text;
            textBoxMealsRel.Text = textBoxMeals.Text;
            textBoxOtherDailyExpense1Rel.Text=textBoxOtherDailyExpense1.Text;
            textBoxDailyExpense1Rel.Text = textBoxDailyExpense1.Text;
            textBoxOtherDailyExpense2Rel.Text=textBoxOtherDailyExpense2.Text;
            textBoxDailyExpense2Rel.Text = textBoxDailyExpense2.Text;
            // Every report row is 1.8 times the title font high, so rows grow with the scale. A
            // title font of 18.72 gives rows of 33.696.
            linhaGrid1.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid2.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid3.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid4.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid5.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid6.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid7.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid8.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid9.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid10.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid11.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid12.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid13.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid14.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid15.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid16.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid17.Height = new GridLength(fonteTitulo * 1.8);
            linhaGrid18.Height = new GridLength(fonteTitulo * 1.8);
            // Red text is set by the TextChanged handlers when a field fails to parse. Each check
            // focuses the first bad field and stops before any parse, so the Parse calls below
            // only see text that passed TryParse.
            if (textBoxTickets.TextColor==Color.Red)
            {
                textBoxTickets.Focus();
                return;
            }
            // An optional extra is shown in the report only when its name is filled in. Its value
            // is checked only then, so a bad value behind an empty name is ignored.
            if (textBoxOtherExpenseUnique1.Text!="")
            {
                textBoxOtherExpenseUnique1Rel.IsVisible = true;
                textBoxValueOtherExpenseUnique1Rel.IsVisible = true;
                if (textBoxValueOtherExpenseUnique1.TextColor==Color.Red)
                {
                    textBoxValueOtherExpenseUnique1.Focus();
                    return;
                }
            }
            else
            {
                textBoxOtherExpenseUnique1Rel.IsVisible = false;
                textBoxValueOtherExpenseUnique1Rel.IsVisible = false;
            }
            if (textBoxOtherExpenseUnique2.Text!="")
            {
                textBoxOtherExpenseUnique2Rel.IsVisible = true;
                textBoxValueOtherExpenseUnique2Rel.IsVisible = true;
                if (textBoxValueOtherExpenseUnique2.TextColor==Color.Red)
                {
                    textBoxValueOtherExpenseUnique2.Focus();
                    return;
                }
            }
            else
            {
                textBoxOtherExpenseUnique2Rel.IsVisible = false;
                textBoxValueOtherExpenseUnique2Rel.IsVisible = false;
            }
            if (textBoxHowMuchDays.TextColor == Color.Red)
            {
                textBoxHowMuchDays.Focus();
                return;
            }
            if (textBoxHotel.TextColor == Color.Red)
            {
                textBoxHotel.Focus();
                return;
            }
            if (textBoxCarRental.TextColor == Color.Red)
            {
                textBoxCarRental.Focus();
                return;
            }
            if (textBoxMeals.TextColor == Color.Red)
            {
                textBoxMeals.Focus();
                return;
            }
            // Optional daily items follow the same rule: an empty name hides the row and skips the
            // value check.
            if (textBoxOtherDailyExpense1.Text != "")
            {
                textBoxOtherDailyExpense1Rel.IsVisible = true;
                textBoxDailyExpense1Rel.IsVisible = true;
                if (textBoxDailyExpense1.TextColor==Color.Red)
                {
                    textBoxDailyExpense1.Focus();
                    return;
                }
            }
            else
            {
                textBoxOtherDailyExpense1Rel.IsVisible = false;
                textBoxDailyExpense1Rel.IsVisible = false;
            }
            if (textBoxOtherDailyExpense2.Text != "")
            {
                textBoxOtherDailyExpense2Rel.IsVisible = true;
                textBoxDailyExpense2Rel.IsVisible = true;
                if (textBoxDailyExpense2.TextColor==Color.Red)
                {
                    textBoxDailyExpense2.Focus();
                    return;
                }
            }
            else
            {
                textBoxOtherDailyExpense2Rel.IsVisible = false;
                textBoxDailyExpense2Rel.IsVisible = false;
            }
            //Parse
            var ticketsDouble = decimal.Parse(textBoxTickets.Text, NumberStyles.Currency);
            // Extras with no name count as zero in both the subtotal and the total.
            decimal uniqueExpense1Double=0;
            decimal uniqueExpense2Double = 0;
            if (textBoxOtherExpenseUnique1.Text != "")
            {
                 uniqueExpense1Double = decimal.Parse(textBoxValueOtherExpenseUnique1.Text, NumberStyles.Currency);
            }
            if (textBoxOtherExpenseUnique2.Text != "")
            {
                 uniqueExpense2Double = decimal.Parse(textBoxValueOtherExpenseUnique2.Text, NumberStyles.Currency);
            }
            textBlockSubGeneralExpenses.Text=(ticketsDouble+uniqueExpense1Double+uniqueExpense2Double).ToString();
            // Days is an integer, so every daily cost is a decimal times the day count. With 3
            // days and a hotel of 120.50 the subtotal is 361.50.
            var daysInt = int.Parse(textBoxHowMuchDays.Text);
            var hotelDouble = decimal.Parse(textBoxHotel.Text, NumberStyles.Currency);
            textBlockSubHotel.Text = (daysInt * hotelDouble).ToString();
            var carDouble = decimal.Parse(textBoxCarRental.Text, NumberStyles.Currency);
            textBlockSubTransport.Text = (daysInt * carDouble).ToString();
            var mealsDouble = decimal.Parse(textBoxMeals.Text, NumberStyles.Currency);
            textBlockSubMeals.Text = (daysInt * mealsDouble).ToString();
            decimal daily1Double = 0;
            if (textBoxOtherDailyExpense1.Text != "")
            {
                // The daily item is multiplied by days here, so daily1Double already holds the
                // subtotal and is added to the total as it is.
                daily1Double = decimal.Parse(textBoxDailyExpense1.Text, NumberStyles.Currency) * daysInt;
                this.textBlockSubOtherDaily1.IsVisible = true;
            }
            // The subtotal text is set even for an empty name. It stays "0", and the label stays
            // hidden unless the branch above showed it.
            textBlockSubOtherDaily1.Text = daily1Double.ToString();
            decimal daily2Double=0;
            if (textBoxOtherDailyExpense2.Text != "")
            {
                daily2Double = decimal.Parse(textBoxDailyExpense2.Text, NumberStyles.Currency) * daysInt;
                this.textBlockSubOtherDaily2.IsVisible = true;
            }
            textBlockSubOtherDaily2.Text = daily2Double.ToString();
            // The grand total repeats the subtotal formulas rather than reading the labels. Change
            // both together. Example: tickets 500, one extra 50, 3 days at hotel 100, car 40 and
            // meals 30 give 500 + 50 + 300 + 120 + 90 = 1060.
            var total = ticketsDouble + uniqueExpense1Double + uniqueExpense2Double + daysInt * hotelDouble + daysInt * carDouble +
                        daysInt * mealsDouble + daily1Double + daily2Double;
            textBlockTotal.Text = total.ToString();
            // Altera Paineis
            this.painelCabecalho.IsVisible = false;
            this.painelPrincipal.IsVisible = false;
            this.painelPostagemCusto.IsVisible = true;
            this.painelBarraRelatorio.IsVisible = true;

        }
 
        //Zerar Valores
        private async void appBarButtonDelete_Click(object sender, EventArgs e)
        {
            var resultadoPergunta = await DisplayAlert("Clear", "Clear all values?", "Yes", "No");
            if (resultadoPergunta)
            {
                // Value fields reset to "0" so they still parse and stay black. Name fields reset
                // to empty so the optional rows are hidden again.
                textBoxTickets.Text = "0";
                textBoxOtherExpenseUnique1.Text = "";
                textBoxValueOtherExpenseUnique1.Text = "0";
                textBoxOtherExpenseUnique2.Text = "";
                textBoxValueOtherExpenseUnique2.Text = "0";
                textBoxHowMuchDays.Text = "0";
                textBoxHotel.Text = "0";
                textBoxCarRental.Text = "0";
                textBoxMeals.Text = "0";
                textBoxOtherDailyExpense1.Text = "";
                textBoxDailyExpense1.Text = "0";
                textBoxOtherDailyExpense2.Text = "";
                textBoxDailyExpense2.Text = "0";
            }
        }

        //Botao Voltar do Relatorio
        private void ButtonVoltarDoPostagemCusto_Click(object sender, EventArgs e)
        {
            // Hides every optional report row, so the next report shows only the rows its own
            // input turns on.
            textBoxOtherExpenseUnique1Rel.IsVisible = false;
            textBoxValueOtherExpenseUnique1Rel.IsVisible = false;
            textBoxOtherExpenseUnique2Rel.IsVisible = false;
            textBoxValueOtherExpenseUnique2Rel.IsVisible = false;
            textBoxOtherDailyExpense1Rel.IsVisible = false;
            textBoxDailyExpense1Rel.IsVisible = false;
            textBoxOtherDailyExpense2Rel.IsVisible = false;
            textBoxDailyExpense2Rel.IsVisible = false;
            textBlockSubOtherDaily1.IsVisible = false;
            textBlockSubOtherDaily2.IsVisible = false;
            painelCabecalho.IsVisible = true;
            painelPrincipal.IsVisible = true;
            painelPostagemCusto.IsVisible = false;
            painelBarraRelatorio.IsVisible = false;
        }

        //Botao Postagem da Postagem de Custos
        private async void ButtonPostarCusto_Click(object sender, EventArgs e)
        {
            // The report bar is hidden first so the buttons do not show in the screenshot. It is
            // shown again after sharing, whether or not sharing threw.
            painelBarraRelatorio.IsVisible = false;

            var screenshotManager = DependencyService.Get<IScreenshotManager>();
            byte[] bytes = await screenshotManager.CaptureAsync();

            try
            {
                DependencyService.Get<IShare>().Share(bytes);
            }
            catch (Exception)
            {
                // Any exception from Share is reported as no app to send to.
                await DisplayAlert("Alert", "There is no App to Send", "Ok");
            }

            painelBarraRelatorio.IsVisible = true;
        }

       
        //Testes para Populacao das Text Boxes

        //Textbox Tickets
        private void textBoxTickets_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            // TryParse returns true on success: valid text turns black and invalid text turns red.
            // The button handler reads that color as its validity flag.
            bool valido = decimal.TryParse(txt.Text, out valor);            
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Value of Other Expense (Unique 1)
        private void textBoxValueOtherExpenseUnique1_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);            
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Value of Other Expense (Unique 2)
        private void textBoxValueOtherExpenseUnique2_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox How Much Days Traveling
        private void textBoxHowMuchDays_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            int valor;
            // Days are checked as an integer, matching the int.Parse in the report step. A decimal
            // such as "2.5" turns the field red.
            bool valido = int.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Hotel
        private void textBoxHotel_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Car Rental
        private void textBoxCarRental_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Meals
        private void textBoxMeals_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Daily Expense 1
        private void textBoxDailyExpense1_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        //Textbox Daily Expense 2
        private void textBoxDailyExpense2_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (Entry)sender;
            decimal valor;
            bool valido = decimal.TryParse(txt.Text, out valor);
            if (valido)
            {
                txt.TextColor = Color.Black;
            }
            else
            {
                txt.TextColor = Color.Red;
            }
        }
        
        private void imageHelp_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(
                new System.Uri("http://help.example/travelcost"));
        }
     

    }
}
