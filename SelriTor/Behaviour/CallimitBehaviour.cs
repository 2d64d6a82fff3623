using System.Linq;
using Xamarin.Forms;

namespace SelriTor.Behaviour
{
    /// <summary>
    /// Keeps only digits in a car-limit entry, so the text always converts to a number.
    /// </summary>
    public class CallimitBehaviour : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += Bindable_TextChanged;
        }

        private void Bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue is null)
            {
                return;
            }

            string text = new string(e.NewTextValue.Where(char.IsDigit).ToArray());
            // Writing Text back raises TextChanged again; that pass finds only digits and stops.
            if (text != e.NewTextValue)
            {
                ((Entry)sender).Text = text;
            }
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= Bindable_TextChanged;
        }
    }
}
