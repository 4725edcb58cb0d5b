using Xamarin.Forms;

namespace CalraNex
{
    // The application the phone loads: its only page is Page1.
    public class App : Application
    {
        public App()
        {
            MainPage = new Page1();
        }
    }
}
