using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// A check box carrying a tag (Index) so one CheckedChanged handler can tell the boxes apart.
    /// </summary>
    public class CustomCheckBox : CheckBox
    {
        public static readonly BindableProperty IndexProperty =
            BindableProperty.Create(
                propertyName: "Index",
                returnType: typeof(object),
                declaringType: typeof(CustomCheckBox),
                defaultValue: null);

        public object Index
        {
            get => GetValue(IndexProperty);
            set => SetValue(IndexProperty, value);
        }
    }
}
