using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelriTor.Views{
public partial class ParkingSessionHistory : ContentPage {

/// <summary>
/// Loads the page's XAML into this instance, then looks up the named elements; the lookups must
/// come after the load, since FindByName searches the name scope that loading creates.
/// </summary>
private void __InitComponentRuntime() {
   Xamarin.Forms.Xaml.Extensions.LoadFromXaml<SelriTor.Views.ParkingSessionHistory>(this,typeof(SelriTor.Views.ParkingSessionHistory));
   this.vm = Xamarin.Forms.NameScopeExtensions.FindByName<SelriTor.ViewModels.ParkingSessionHistoryViewModel>(this, "vm");
   this.ParkingHistoryCollectionView = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.CollectionView>(this, "ParkingHistoryCollectionView");
}
/// <summary>
/// Builds a centered label that shows the localized NoData resource text.
/// </summary>
private sealed class EmptyViewTemplate {
 internal object[] parentValues;
 internal SelriTor.Views.ParkingSessionHistory root;
 /// <summary>
 /// Creates a fresh Label on each call, so every use of the template gets its own instance.
 /// </summary>
 internal Object LoadDataTemplate() {
  string resourceEmpty;
  resourceEmpty = SelriTor.Resources.SelriTorResource.NoData;
  var templateRoot = new Xamarin.Forms.Label();
  templateRoot.HorizontalTextAlignment = TextAlignment.Center;
  templateRoot.Text = resourceEmpty;
  templateRoot.FontSize = 22;
  // Color components are given on a 0 to 1 scale, and an alpha of 1.0 makes the text fully opaque.
  templateRoot.TextColor = new Xamarin.Forms.Color(0.14509804546833038, 0.13725490868091583, 0.13725490868091583, 1.0);
  templateRoot.FontFamily = "OpenSans";
  templateRoot.Margin = new global::Xamarin.Forms.Thickness(20);
  return templateRoot;
 }
}
private sealed partial class ListItemTemplate {
 internal object[] parentValues;
 internal SelriTor.Views.ParkingSessionHistory root;
}
}
}
