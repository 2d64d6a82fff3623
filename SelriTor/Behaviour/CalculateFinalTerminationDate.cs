/*
 * A Xamarin.Forms behavior that subscribes to a view's BindingContextChanged event when attached
 * and removes that subscription when it is detached.
 */
using System;
using Xamarin.Forms;

namespace SelriTor.Behaviour
{
    public class CalculateFinalTerminationDate : Behavior<Xamarin.Forms.View>
    {
        protected override void OnAttachedTo(Xamarin.Forms.View bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.BindingContextChanged += Bindable_BindingContextChanged;
        }

        private void Bindable_BindingContextChanged(object sender, EventArgs e)
        {
        }

        protected override void OnDetachingFrom(Xamarin.Forms.View bindable)
        {
            base.OnDetachingFrom(bindable);
            // Removing the same handler that OnAttachedTo added drops the view's reference to this
            // behavior.
            bindable.BindingContextChanged -= Bindable_BindingContextChanged;
        }
    }
}
