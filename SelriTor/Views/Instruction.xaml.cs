/*
 * Builds an instruction page: it passes the chosen option, the carousel and the start page to its
 * view model, and picks the page title from a resource string by option.
 */
using SelriTor.Resources;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Instruction : ContentPage
    {
        public Instruction(int option, int page = 0)
        {
            InitializeComponent();

            // After InitializeComponent, BindingContext must already be an InstructionViewModal;
            // otherwise vm is null and the next line throws.
            vm = BindingContext as InstructionViewModal;

            vm.Option = option;
            vm.SetUI(Carousel, page);

            // Any option other than 1, 2 or 3 leaves Title unchanged.
            if (option == 1)
                Title = SelriTorResource.InstructionCategoryFirst;
            else if (option == 2)
                Title = SelriTorResource.InstructionCategorySecond;
            else if (option == 3)
                Title = SelriTorResource.InstructionCategoryThird;
        }
    }
}
