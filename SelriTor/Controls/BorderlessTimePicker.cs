using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// A time picker drawn without the platform border.
    /// </summary>
    public class BorderlessTimePicker : TimePicker
    {
    }
}
