using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Resources
{
    /// <summary>
    /// Lets XAML write {Rec:SelriTorResource Key}: gives the text of Key in the current language.
    /// XamlC looks up "Rec:SelriTorResource" as SelriTorResourceExtension first, for
    /// {x:Static Rec:SelriTorResource.Key} too, so this class derives from the generated
    /// SelriTorResource to carry its static texts.
    /// </summary>
    [ContentProperty(nameof(Key))]
    public class SelriTorResourceExtension : SelriTorResource, IMarkupExtension<string>
    {
        public string Key { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return SelriTorResource.ResourceManager.GetString(Key, SelriTorResource.Culture);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
