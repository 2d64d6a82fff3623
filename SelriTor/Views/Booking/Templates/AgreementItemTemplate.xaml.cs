/*
 * Frame subclass whose content comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Booking.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementItemTemplate : Frame
    {
        public AgreementItemTemplate()
        {
            // Loads the XAML-declared content; without it the frame stays empty.
            InitializeComponent();
        }
    }
}
