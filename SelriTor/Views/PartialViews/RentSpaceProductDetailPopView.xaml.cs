/*
 * Popup view that lists zone areas through a bindable layout, with one template for items and
 * another for an empty list.
 */
using Xamarin.Forms;

namespace SelriTor.Views.PartialViews {
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class RentSpaceProductDetailPopView : ContentView {
        public RentSpaceProductDetailPopView() {
            InitializeComponent();
            // This must follow InitializeComponent, which creates ZoneAreasList and both
            // templates; ZoneTemplate shows only when the items source is null or empty.
            BindableLayout.SetEmptyViewTemplate(ZoneAreasList, ZoneTemplate);
            BindableLayout.SetItemTemplate(ZoneAreasList, ProductDetailTemplate);
        }
    }
}
