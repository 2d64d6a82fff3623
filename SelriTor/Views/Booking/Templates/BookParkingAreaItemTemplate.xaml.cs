/*
 * Shows a placeholder over the parking image while it loads, hiding it when the image's IsLoading
 * property turns false.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Booking.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookParkingAreaItemTemplate : Frame
    {
        public BookParkingAreaItemTemplate()
        {
            InitializeComponent();

            // Starts visible so something shows before any IsLoading change arrives.
            this.PlaceholderImage.IsVisible = true;

        }

        private void OnParkingImagePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsLoading")
            {
                if (sender is Image image)
                {
                    // Placeholder visibility follows IsLoading; non-Image senders are ignored.
                    this.PlaceholderImage.IsVisible = image.IsLoading;

                }

            }

        }
    }
}
