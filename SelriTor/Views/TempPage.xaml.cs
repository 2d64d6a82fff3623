/*
 * Code-behind for a Xamarin.Forms page built from compiled XAML; it holds no state or handlers and
 * only constructs the markup-defined view.
 */
using Plugin.NFC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TempPage : ContentPage
    {
        #region Constant Fields

        #endregion

        #region Fields

        #endregion

        #region Constructors

        public TempPage()
        {
            // Builds the controls declared in the XAML, so any named element stays null until this
            // runs.
            InitializeComponent();
        }

        #endregion
    

        #region Methods


        #endregion

        #region Command Handlers

        #endregion

        #region Event Handlers

        #endregion
    }
}
