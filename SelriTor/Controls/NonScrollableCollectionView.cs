using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// A collection view meant to sit inside a scrolling parent, which does the scrolling.
    /// </summary>
    public class NonScrollableCollectionView : CollectionView
    {
    }
}
