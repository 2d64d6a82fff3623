namespace SelriTor.Views {
    /// <summary>
    /// MyAgreements
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MyAgreements : global::Xamarin.Forms.ContentPage {
    }
}
