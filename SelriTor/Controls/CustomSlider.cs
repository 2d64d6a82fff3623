using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// A slider carrying the id of the row it belongs to, so a DragCompleted handler knows which
    /// item was moved.
    /// </summary>
    public class CustomSlider : Slider
    {
        public static readonly BindableProperty IndexProperty =
            BindableProperty.Create(
                propertyName: "Index",
                returnType: typeof(int),
                declaringType: typeof(CustomSlider),
                defaultValue: 0);

        public int Index
        {
            get => (int)GetValue(IndexProperty);
            set => SetValue(IndexProperty, value);
        }
    }
}
