// Stand-in for the phone's share sheet, permission prompt and screenshot: the share folder plays
// the app that receives the report, and the screenshot is the screen as the console prints it.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalraNex.Phone
{
    class PhoneShare : IShare, IScreenshotManager
    {
        private readonly string pasta;

        public PhoneShare(string pasta)
        {
            this.pasta = pasta;
        }

        public void VerificaPermissoes() => Console.WriteLine("permissions granted");

        public void Share(byte[] imagem)
        {
            if (pasta == null)
                throw new InvalidOperationException("no app to send to");
            Directory.CreateDirectory(pasta);
            File.WriteAllBytes(Path.Combine(pasta, "report-" + Guid.NewGuid().ToString("N") + ".txt"), imagem);
        }

        public Task<byte[]> CaptureAsync() =>
            Task.FromResult(Encoding.UTF8.GetBytes(Program.Screen(Application.Current.MainPage)));
    }
}
