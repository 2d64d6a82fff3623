using Xamarin.Forms;

namespace SelriTor.Controls
{
    /// <summary>
    /// An entry drawn without the platform border. Index tells which row of a list an entry
    /// belongs to, for handlers that share one method.
    /// </summary>
    public class BorderlessEntry : Entry
    {
        public static readonly BindableProperty IndexProperty =
            BindableProperty.Create(
                propertyName: "Index",
                returnType: typeof(int),
                declaringType: typeof(BorderlessEntry),
                defaultValue: 0);

        public int Index
        {
            get => (int)GetValue(IndexProperty);
            set => SetValue(IndexProperty, value);
        }
    }
}
