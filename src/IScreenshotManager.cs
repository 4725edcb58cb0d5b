using System.Threading.Tasks;

namespace CalraNex
{
    // Takes a screenshot of the screen; the phone implements it and Page1 gets it from DependencyService.
    public interface IScreenshotManager
    {
        Task<byte[]> CaptureAsync();
    }
}
