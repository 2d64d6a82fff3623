using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// A picker drawn without the platform border.
    /// </summary>
    public class BorderlessPicker : Picker
    {
    }
}
