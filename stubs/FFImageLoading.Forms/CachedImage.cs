// Stand-in for FFImageLoading.Forms' CachedImage: headless there is no image cache, so it is a plain Image.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
