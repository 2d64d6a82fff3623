/*
 * Code-behind for a Xamarin.Forms charger-tag page. Each constructor loads the XAML and gives
 * TagList its item template. It then builds a ChargerTagsViewModel from a tag-check flag and the
 * page's header, label and serial-number controls, and makes that model the binding context.
 * Search-box text is passed on to the model.
 */
using SelriTor.ViewModels;
using SelriTor.ViewModels.Charging;
using SelriTor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargerTags : ContentPage
    {
        private ChargerTagsViewModel model;

        public ChargerTags()
        {
            InitializeComponent();
            // This is done before BindingContext is set, so list items bound from the model are
            // built with this template.
            BindableLayout.SetItemTemplate(TagList, CreateTagItemTemplate());
            // The parameterless constructor always passes true for the tag-check flag.
            model = new ChargerTagsViewModel(true, SerialHeader, SerialHeaderLabel, ScanHeader, ScanHeaderLabel, SerialNumber, SerialDescription, ScanSerialNumber, ScanDescription);
            BindingContext = model;
        }

        public ChargerTags(bool checkTags)
        {
            InitializeComponent();
            BindableLayout.SetItemTemplate(TagList, CreateTagItemTemplate());
            model = new ChargerTagsViewModel(checkTags, SerialHeader, SerialHeaderLabel, ScanHeader, ScanHeaderLabel, SerialNumber, SerialDescription, ScanSerialNumber, ScanDescription);
            BindingContext = model;
        }

        private void SearchList_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // This runs on each text change and passes the whole new search text, not just the
            // edited part.
            model.SearchTags(e.NewTextValue);
        }
    }
}
