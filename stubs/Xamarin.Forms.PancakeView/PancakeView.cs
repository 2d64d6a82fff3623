// Stand-in for Xamarin.Forms.PancakeView's PancakeView: a ContentView with rounded corners, a drop shadow
// and a border. Headless there is nothing to draw, so it lays out its content like a ContentView and
// keeps the corner radius, shadow and border it is given.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        public static readonly BindableProperty ShadowProperty =
            BindableProperty.Create(nameof(Shadow), typeof(DropShadow), typeof(PancakeView), null,
                propertyChanged: OnDecorationChanged);

        public static readonly BindableProperty BorderProperty =
            BindableProperty.Create(nameof(Border), typeof(Border), typeof(PancakeView), null,
                propertyChanged: OnDecorationChanged);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public DropShadow Shadow
        {
            get => (DropShadow)GetValue(ShadowProperty);
            set => SetValue(ShadowProperty, value);
        }

        public Border Border
        {
            get => (Border)GetValue(BorderProperty);
            set => SetValue(BorderProperty, value);
        }

        // The shadow and the border bind against the view's BindingContext (e.g. Color="{Binding PrimaryColor}").
        static void OnDecorationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is BindableObject decoration)
                SetInheritedBindingContext(decoration, bindable.BindingContext);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Shadow != null)
                SetInheritedBindingContext(Shadow, BindingContext);
            if (Border != null)
                SetInheritedBindingContext(Border, BindingContext);
        }
    }
}
