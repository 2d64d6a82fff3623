// Stand-in for Xamarin.Forms.PancakeView's Border and BorderDrawingStyle: the border settings of a PancakeView.
namespace Xamarin.Forms.PancakeView
{
    /// <summary>
    /// Only Inside exists here, while PancakeView's enum also offers Outside and Centered.
    /// </summary>
    public enum BorderDrawingStyle
    {
        Inside
    }

    public class Border : BindableObject
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(Border), Color.Default);

        public static readonly BindableProperty ThicknessProperty =
            BindableProperty.Create(nameof(Thickness), typeof(int), typeof(Border), 0);

        public static readonly BindableProperty DrawingStyleProperty =
            BindableProperty.Create(nameof(DrawingStyle), typeof(BorderDrawingStyle), typeof(Border), BorderDrawingStyle.Inside);

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public int Thickness
        {
            get => (int)GetValue(ThicknessProperty);
            set => SetValue(ThicknessProperty, value);
        }

        public BorderDrawingStyle DrawingStyle
        {
            get => (BorderDrawingStyle)GetValue(DrawingStyleProperty);
            set => SetValue(DrawingStyleProperty, value);
        }
    }
}
