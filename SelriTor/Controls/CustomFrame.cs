using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// A frame whose corners can each have their own radius ("30,30,0,0"), where Frame.CornerRadius
    /// is one float for all four.
    /// </summary>
    public class CustomFrame : Frame
    {
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(
                propertyName: "CornerRadius",
                returnType: typeof(CornerRadius),
                declaringType: typeof(CustomFrame),
                defaultValue: new CornerRadius(0));

        public new CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
