using Xamarin.Forms;

namespace SelriTor.Behaviour
{
    /// <summary>
    /// Removes every space typed into the entry (licence plates and e-mail addresses).
    /// </summary>
    public class RemoveSpaceFromEntry : Behavior<Entry>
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

            string text = e.NewTextValue.Replace(" ", string.Empty);
            // Writing Text back raises TextChanged again; that pass finds no spaces and stops.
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
