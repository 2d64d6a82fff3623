/*
 * A Xamarin.Forms view built from compiled XAML; its click handler gives keyboard focus to the
 * XAML element agreementTDate.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementTerminate : ContentView
    {
        public AgreementTerminate()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The sender and event arguments are ignored; every click does the same thing.
        /// </summary>
        void agreementTDate_Clicked(System.Object sender, System.EventArgs e)
        {
            agreementTDate.Focus();
        }
    }
}
