// Stand-in for the phone's Xamarin.Forms platform services: there is no screen, browser or timer
// here, so main-thread calls run inline, sizes are plain text sizes and addresses are printed.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CalraNex.Phone
{
    class PlatformServices : IPlatformServices, ISystemResourcesProvider
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => "Console";
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => action();

        public void OpenUriAction(Uri uri) => Console.WriteLine("open " + uri);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size == NamedSize.Micro ? 10 : size == NamedSize.Small ? 12 : size == NamedSize.Large ? 20 : 14;

        // A line of text high, as wide as the constraint allows.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var altura = view is IFontElement fonte ? fonte.FontSize * 1.5 : 20;
            var largura = double.IsInfinity(widthConstraint) ? 100 : widthConstraint;
            return new SizeRequest(new Size(largura, altura));
        }

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        public Color GetNamedColor(string name) => Color.Default;
        public string GetHash(string input) => input.GetHashCode().ToString();
        /// <summary>
        /// Gives the text of string.GetHashCode in this stub, not the MD5 digest the phone
        /// platforms return.
        /// </summary>
        public string GetMD5Hash(string input) => GetHash(input);
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        /// <summary>
        /// Throws here, unlike the phone platforms, which run the callback on each interval.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() { }
    }
}
