/*
 * Code-behind for a Xamarin.Forms view with a calendar image button that opens the newDate date
 * picker by giving that control focus.
 */
using System;
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementReducePopView : ContentView
    {
        #region Constructor
        public AgreementReducePopView()
        {
            // Builds the compiled XAML and assigns its named elements, such as newDate, so this
            // must run before ImageButton_Clicked can focus the picker.
            InitializeComponent();

        }
        #endregion

        #region EventHandler
        /// <summary>
        /// calender icon imagebutton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            //open the date picker control
            newDate.Focus();
        }

        private void ertoDate_Focused(object sender, FocusEventArgs e)
        {
        }

        #endregion
    }
}
