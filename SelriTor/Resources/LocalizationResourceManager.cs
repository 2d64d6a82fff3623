/*
 * Keeps the app's display culture in one shared instance, which starts from the device UI culture.
 * SetCulture passes a new culture to SelriTorResource and to the current UI culture, then raises
 * PropertyChanged so bound texts are read again.
 */
using System.ComponentModel;
using System.Globalization;

namespace SelriTor.Resources
{
    /// <summary>
    /// Holds the language the app shows its texts in (en-US or nb-NO).
    /// </summary>
    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

        public event PropertyChangedEventHandler PropertyChanged;

        private LocalizationResourceManager()
        {
            CurrentCulture = CultureInfo.CurrentUICulture;
        }

        public CultureInfo CurrentCulture { get; private set; }

        public void SetCulture(CultureInfo culture)
        {
            CurrentCulture = culture;
            SelriTorResource.Culture = culture;
            CultureInfo.CurrentUICulture = culture;
            // A null property name tells listeners that every property changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }
}
