using Xamarin.Forms;

namespace CalraNex
{
    // The ad banner of the header. The ad network's renderer draws it on the phone and is not part of this project.
    public class MyBanner : View
    {
    }
}
