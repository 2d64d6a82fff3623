/*
 * Builds the page from its compiled XAML, passing any exception from loading the markup to
 * Helper.GlobalErrorTrashing rather than letting construction fail.
 */
using System;
using SelriTor.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpenGate : ContentPage
    {
        public OpenGate()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The constructor still returns after this, so the page may lack some or all of
                // its XAML-defined content.
                Helper.GlobalErrorTrashing(ex);
            }
        }
    }
}
