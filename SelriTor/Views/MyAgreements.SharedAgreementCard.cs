/*
 * Builds in code the visual for one shared-agreement item: a rounded, green-bordered card showing
 * the item's email, a car-limit line and two icon buttons for delete and edit. All bindings are
 * relative to the item's BindingContext, so each item object must expose "email", "carsLimit" and
 * the "DeleteSharedAgreement" and "EditSharedAgreement" commands. WithBinding lets those bindings
 * be set inline inside the object and collection initializers that LoadDataTemplate uses to build
 * its tree.
 */
using System;
using SelriTor.Resources;
using SelriTor.ViewModels;
using Xamarin.Forms;

namespace SelriTor.Views
{
    public partial class MyAgreements : ContentPage
    {
        #region Private
        /// <summary>
        /// Generic over BindableObject so it serves Label, Span and ImageButton alike and hands
        /// back the concrete type, keeping the call usable as an initializer element.
        /// </summary>
        private static T WithBinding<T>(T target, BindableProperty property, string path) where T : BindableObject
        {
            // The string path is resolved against the target's BindingContext, which the target
            // inherits from its parent unless set directly.
            target.SetBinding(property, path);
            // Returning the same instance lets calls nest, as with the buttons, where an inner
            // call binds Command and an outer one binds CommandParameter.
            return target;
        }

        /// <summary>
        /// Each call creates a new, separate view tree, so every item gets its own controls. The
        /// button CommandParameter path "." passes the bound item itself to the command.
        /// </summary>
        private object LoadDataTemplate() => 
            new Frame
                {
                    BackgroundColor = Color.FromHex("#fcfcfc"),
                    BorderColor = Color.FromHex("#55b363"),
                    CornerRadius = 15,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = 4,
                    HasShadow = false,
                    Content = new StackLayout
                    {
                        Children = {
                            WithBinding(new Label
                            {
                                FontSize = 18,
                                HorizontalTextAlignment = TextAlignment.Start,
                                TextColor = (Color)Application.Current.Resources["LabelColor"],
                                LineBreakMode = LineBreakMode.CharacterWrap,
                                VerticalOptions = LayoutOptions.Center,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Margin = 0,
                            }, Label.TextProperty, "email"),
                            new Grid
                            {
                                Children = {
                                    new Label
                                    {
                                        // The Grid defines no rows or columns, so this label and
                                        // both buttons share one cell. The label is start-aligned
                                        // and both buttons are end-aligned. The edit button's
                                        // right margin of 55 places it left of the 40-wide delete
                                        // button, with a 15-unit gap.
                                        HorizontalOptions = LayoutOptions.Start,
                                        FormattedText = new FormattedString
                                        {
                                          Spans =
                                          {
                                            new Span{FontSize = 18, Text = SelriTorResource.CarLimit},
                                            new Span{FontSize = 18, Text = ": "},
                                            WithBinding(new Span{FontSize = 18}, Span.TextProperty, "carsLimit"),
                                          }
                                        }
                                    },
                                    WithBinding(WithBinding(new ImageButton
                                    {
                                        Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("Terminate.png"),
                                        BackgroundColor = Color.Default,
                                        WidthRequest = 40,
                                        HorizontalOptions = LayoutOptions.End,
                                    }, ImageButton.CommandProperty, "DeleteSharedAgreement"),
                                    ImageButton.CommandParameterProperty, "."),
                                    WithBinding(WithBinding(new ImageButton
                                    {
                                        Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("EditCircle.png"),
                                        BackgroundColor = Color.Default,
                                        WidthRequest = 40,
                                        HorizontalOptions = LayoutOptions.End,
                                        Margin = new Thickness(0, 0, 55, 0),
                                    }, ImageButton.CommandProperty, "EditSharedAgreement"),
                                     ImageButton.CommandParameterProperty, "."),
                                }
                            }
                        }
                    }
                };
        #endregion
    }
}
