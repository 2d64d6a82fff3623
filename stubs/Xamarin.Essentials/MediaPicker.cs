// Stand-in for Xamarin.Essentials' MediaPicker and FileResult: picking a photo from the phone's
// gallery. Headless the host chooses the photo by setting PhotoPath; with none set the user cancels.
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class MediaPicker
    {
        public static string PhotoPath { get; set; }

        public static Task<FileResult> PickPhotoAsync()
        {
            var path = PhotoPath;
            return Task.FromResult(path == null ? null : new FileResult(path));
        }
    }
}
