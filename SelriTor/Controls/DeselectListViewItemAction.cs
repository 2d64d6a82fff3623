using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// Trigger action that clears the selection, so a tapped row does not stay highlighted.
    /// </summary>
    public class DeselectListViewItemAction : TriggerAction<CollectionView>
    {
        protected override void Invoke(CollectionView sender)
        {
            sender.SelectedItem = null;
        }
    }
}
