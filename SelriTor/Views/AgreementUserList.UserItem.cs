/*
 * Builds, in code rather than XAML, the card that shows one agreement user in the list, and binds
 * every changing part of it by path to that item's binding context. LoadDataTemplate creates the
 * priority slider first and hooks its drag handler. It then nests the slider inside the card's
 * layout tree and registers it in a name scope that belongs to that card. Colors and converters
 * come from GetResource, which looks in the page's resources and then the application's. The
 * WithBinding extension lets each element be created, bound and placed in one expression.
 */
using System.Collections.Generic;
using SelriTor.Controls;
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;

namespace SelriTor.Views
{
    /// <summary>
    /// Agreement User List Page 
    /// </summary>
    public partial class AgreementUserList : ContentPage
    {
        #region OnBindVisual
        /// <summary>
        /// Builds the card shown for each agreement user.
        /// </summary>
        /// <returns>Template to display</returns>
        private object LoadDataTemplate()
        {
            // A new scope is created on every call, so each card gets its own. That lets the name
            // registered below repeat across cards without clashing.
            var nameScope = new NameScope();

            // Object initializers assign in written order, so Maximum = 9 is set before Minimum =
            // 1. Xamarin.Forms rejects a Minimum that is not below the current Maximum, and the
            // default Maximum is 1, so swapping the two lines would throw. Because the slider
            // clamps Value to 1..9, a bound Priority of 0 or 12 shows as 1 or 9. The OnPlatform
            // height strings are converted to double when read. On a platform other than iOS or
            // Android no entry matches and no Default is given, so the height falls back to the
            // type's default.
            var prioritySlider = new CustomSlider
            {
                Maximum = 9,
                Minimum = 1,
                MaximumTrackColor = new Color(0, 0, 0),
                MinimumTrackColor = new Color(128.0 / 255.0, 128.0 / 255.0, 128.0 / 255.0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = new Color(1, 1, 1),
                ThumbColor = (Color)GetResource("AppColor"),
                HeightRequest = new OnPlatform<double>
                {
                    Platforms =
                    {
                        new On { Platform = new List<string> { Device.iOS }, Value = "30" },
                        new On { Platform = new List<string> { Device.Android }, Value = "35" }
                    }
                }
            }
            .WithBinding(VisualElement.IsVisibleProperty, "ShowPriorityBar")
            .WithBinding(Slider.ValueProperty, "Priority")
            .WithBinding(CustomSlider.IndexProperty, "AgreementDetailId");
            // DragCompleted fires once, when the user releases the thumb, not on every value
            // change while dragging. The slider carries the row's AgreementDetailId through
            // IndexProperty, next to its Priority value.
            prioritySlider.DragCompleted += UpdatePriorityValue;

            // Fetched once and shared by every binding in this card that needs it. If the key is
            // missing from both dictionaries, the cast gives null, and those bindings would then
            // pass values through unconverted.
            var invertedBoolConverter = (IValueConverter)GetResource("InvertedBoolConverter");

            // Thickness arguments are left, top, right, bottom, so the card has 20 units of space
            // on its right and 10 on its left. The Android padding string "15,15,15,10" likewise
            // gives a 10-unit bottom and 15 on the other sides. CornerRadius "30" rounds all four
            // corners equally. The shadow offset "0,2" moves it 2 units straight down.
            var card = new PancakeView
            {
                CornerRadius = (CornerRadius)new CornerRadiusTypeConverter().ConvertFromInvariantString("30"),
                Margin = new Thickness(10, 5, 20, 15),
                BackgroundColor = new Color(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new OnPlatform<Thickness>
                {
                    Platforms =
                    {
                        new On { Platform = new List<string> { Device.iOS }, Value = "15" },
                        new On { Platform = new List<string> { Device.Android }, Value = "15,15,15,10" }
                    }
                },
                Shadow = new DropShadow
                {
                    Color = new Color(0, 0, 0, 1),
                    Offset = (Point)new PointTypeConverter().ConvertFromInvariantString("0,2"),
                    Opacity = 0.2f,
                    BlurRadius = 3
                },
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        //Car limit info
                        new Grid
                        {
                            // The star widths split the row 5:7 to 2:7. For example, 350 units of
                            // width gives 250 to the email and 100 to the car limit. This whole
                            // grid is visible only while CarLimitShow is true.
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Margin = new Thickness(0, 0, 0, 10),
                            ColumnDefinitions = new ColumnDefinitionCollection
                            {
                                new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*") },
                                new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")}
                            },
                            Children =
                            {
                                {
                                    new Label
                                    {
                                        // The first of two Email labels. It is shown only inside
                                        // the car-limit row. The standalone Email label further
                                        // down is bound to the same CarLimitShow flag through
                                        // InvertedBoolConverter. If that converter negates the
                                        // flag, exactly one of the two appears.
                                        FontSize = 20,
                                        TextColor = new Color(65.0 / 255.0, 67.0 / 255.0, 78.0 / 255.0),
                                        FontFamily = "OpenSans",
                                        HorizontalOptions = LayoutOptions.StartAndExpand
                                    }
                                    .WithBinding(Label.TextProperty, "Email"),
                                    0, 0
                                },
                                {
                                    new StackLayout
                                    {
                                        // Column 1 of the car-limit row. It puts the fixed caption
                                        // and the bound CarLimit value side by side, pushed to the
                                        // right edge by LayoutOptions.End.
                                        Margin = new Thickness(0),
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.End,
                                        Children =
                                        {
                                            new Label
                                            {
                                                // Caption text is read from the resource class once,
                                                // when the card is built. It is not bound, so it
                                                // does not change per item. The RGB components are
                                                // divided by 255 because Color takes doubles from 0
                                                // to 1; for example, 160 / 255 is about 0.627.
                                                Text = SelriTorResource.CarLimitText,
                                                FontSize = 15,
                                                TextColor = new Color(160.0 / 255.0, 160.0 / 255.0, 160.0 / 255.0),
                                                FontFamily = "OpenSans"
                                            },
                                            new Label
                                            {
                                                FontSize = 15,
                                                TextColor = new Color(37.0 / 255.0, 35.0 / 255.0, 35.0 / 255.0),
                                                FontFamily = "OpenSans"
                                            }
                                            .WithBinding(Label.TextProperty, "CarLimit")
                                        }
                                    },
                                    1, 0
                                }
                            }
                        }
                        .WithBinding(VisualElement.IsVisibleProperty, "CarLimitShow"),
                        new Label
                        {
                            Margin = new Thickness(0, 0, 0, 10),
                            FontSize = 20,
                            TextColor = new Color(65.0 / 255.0, 67.0 / 255.0, 78.0 / 255.0),
                            FontFamily = "OpenSans",
                            HorizontalOptions = LayoutOptions.StartAndExpand
                        }
                        .WithBinding(Label.TextProperty, "Email")
                        .WithBinding(VisualElement.IsVisibleProperty, "CarLimitShow", invertedBoolConverter),
                        //Name, comment
                        new Grid
                        {
                            Margin = new Thickness(0, -5, 0, 10),
                            ColumnDefinitions = new ColumnDefinitionCollection
                            {
                                new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                                new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")}
                            },
                            Children =
                            {
                                {
                                    new StackLayout
                                    {
                                        // Column 0 takes one third of the row ("*" against "2*").
                                        // It stacks the name above the comment. HasName and
                                        // ShowComment each hide their own label, so either line
                                        // can collapse on its own.
                                        Orientation = StackOrientation.Vertical,
                                        HorizontalOptions = LayoutOptions.Start,
                                        Children =
                                        {
                                            new Label
                                            {
                                                // The −10 bottom margin pulls the comment label up
                                                // 10 units, tightening the gap between name and
                                                // comment.
                                                Margin = new Thickness(0, 0, 0, -10),
                                                FontSize = 16,
                                                TextColor = new Color(37.0 / 255.0, 35.0 / 255.0, 35.0 / 255.0),
                                                FontFamily = "OpenSans"
                                            }
                                            .WithBinding(Label.TextProperty, "Name")
                                            .WithBinding(VisualElement.IsVisibleProperty, "HasName"),
                                            new Label
                                            {
                                                FontSize = 15,
                                                TextColor = new Color(160.0 / 255.0, 160.0 / 255.0, 160.0 / 255.0),
                                                FontFamily = "OpenSans"
                                            }
                                            .WithBinding(Label.TextProperty, "Comment")
                                            .WithBinding(VisualElement.IsVisibleProperty, "ShowComment")
                                        }
                                    },
                                    0, 0
                                },
                                //Date from to
                                {
                                    new Grid
                                    {
                                        // This inner grid sits in the outer 2* column and splits
                                        // it into two equal halves, From on the left and To on the
                                        // right.
                                        ColumnDefinitions = new ColumnDefinitionCollection
                                        {
                                            new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                                            new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")}
                                        },
                                        Children =
                                        {
                                            {
                                                new StackLayout
                                                {
                                                    // Hidden when HasFromDate is false. Grid cells keep
                                                    // their star widths, so the To block stays in the
                                                    // right half even when the From block is gone.
                                                    Orientation = StackOrientation.Vertical,
                                                    HorizontalOptions = LayoutOptions.End,
                                                    Children =
                                                    {
                                                        new Label
                                                        {
                                                            // Caption comes from the resource class. The value
                                                            // label below uses a −10 top margin to sit 10 units
                                                            // closer to this caption.
                                                            Text = SelriTorResource.ActiveFrom,
                                                            FontSize = 14,
                                                            TextColor = new Color(160.0 / 255.0, 160.0 / 255.0, 160.0 / 255.0),
                                                            FontFamily = "OpenSans"
                                                        },
                                                        new Label
                                                        {
                                                            Margin = new Thickness(0, -10, 0, 0),
                                                            FontSize = 16,
                                                            TextColor = new Color(37.0 / 255.0, 35.0 / 255.0, 35.0 / 255.0),
                                                            FontFamily = "OpenSans"
                                                        }
                                                        .WithBinding(Label.TextProperty, "ActiveFromString")
                                                    }
                                                }
                                                .WithBinding(VisualElement.IsVisibleProperty, "HasFromDate"),
                                                0, 0
                                            },
                                            {
                                                new StackLayout
                                                {
                                                    // Mirrors the From block but is bound to HasToDate
                                                    // and ActiveToString, and is placed in column 1 of
                                                    // the date grid.
                                                    Orientation = StackOrientation.Vertical,
                                                    HorizontalOptions = LayoutOptions.End,
                                                    Children =
                                                    {
                                                        new Label
                                                        {
                                                            // Static caption for the end date. Only the label
                                                            // below it changes per item.
                                                            Text = SelriTorResource.ActiveTo,
                                                            FontSize = 14,
                                                            TextColor = new Color(160.0 / 255.0, 160.0 / 255.0, 160.0 / 255.0),
                                                            FontFamily = "OpenSans"
                                                        },
                                                        new Label
                                                        {
                                                            Margin = new Thickness(0, -10, 0, 0),
                                                            FontSize = 16,
                                                            TextColor = new Color(37.0 / 255.0, 35.0 / 255.0, 35.0 / 255.0),
                                                            FontFamily = "OpenSans"
                                                        }
                                                        .WithBinding(Label.TextProperty, "ActiveToString")
                                                    }
                                                }
                                                .WithBinding(VisualElement.IsVisibleProperty, "HasToDate"),
                                                1, 0
                                            }
                                        }
                                    },
                                    1, 0
                                }
                            }
                        },
                        //Priority slider
                        new Grid
                        {
                            Margin = new Thickness(0, -5, 0, 10),
                            ColumnDefinitions = new ColumnDefinitionCollection
                            {
                                new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*") },
                                new ColumnDefinition{Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")}
                            },
                            Children =
                            {
                                {
                                    new StackLayout
                                    {
                                        // Column 0 (5 of 7 parts) holds the priority heading above
                                        // a horizontal row. That row contains the slider, its
                                        // numeric value and a status icon.
                                        Orientation = StackOrientation.Vertical,
                                        Children =
                                        {
                                            new StackLayout
                                            {
                                                // The heading is wrapped in its own FillAndExpand
                                                // stack so CenterAndExpand can center it across the
                                                // full column width. The heading is hidden together
                                                // with the slider when ShowPriorityBar is false.
                                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                                Children =
                                                {
                                                    new Label
                                                    {
                                                        // Text alignment is converted from the string
                                                        // "Center". The −5 bottom margin tucks the heading
                                                        // closer to the slider.
                                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                                        Text = SelriTorResource.Priority,
                                                        HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                                                        FontSize = 14,
                                                        TextColor = new Color(160.0 / 255.0, 160.0 / 255.0, 160.0 / 255.0),
                                                        FontFamily = "OpenSans",
                                                        Margin = new Thickness(0, 0, 0, -5)
                                                    }
                                                    .WithBinding(VisualElement.IsVisibleProperty, "ShowPriorityBar")
                                                }
                                            },
                                            new StackLayout
                                            {
                                                Orientation = StackOrientation.Horizontal,
                                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                                Children =
                                                {
                                                    prioritySlider,
                                                    new Label
                                                    {
                                                        FontSize = 20,
                                                        TextColor = new Color(37.0 / 255.0, 35.0 / 255.0, 35.0 / 255.0),
                                                        FontFamily = "OpenSans",
                                                        Margin = new OnPlatform<Thickness>
                                                        {
                                                            Platforms =
                                                            {
                                                                new On { Platform = new List<string> { Device.iOS }, Value = "-5,2,0,0" },
                                                                new On { Platform = new List<string> { Device.Android }, Value = "-15,4,0,0" }
                                                            }
                                                        }
                                                    }
                                                    .WithBinding(Label.TextProperty, "Priority")
                                                    .WithBinding(VisualElement.IsVisibleProperty, "ShowPriorityBar"),
                                                    new Image
                                                    {
                                                        WidthRequest = 16
                                                    }
                                                    .WithBinding(VisualElement.IsVisibleProperty, "PriorityUpdateSuccess", invertedBoolConverter),
                                                    new Image
                                                    {
                                                        Source = "checkmark.png",
                                                        WidthRequest = 16
                                                    }
                                                    .WithBinding(VisualElement.IsVisibleProperty, "PriorityUpdateSuccess")
                                                }
                                            }
                                        }
                                    },
                                    0, 0
                                },
                                //Edit User
                                {
                                    new StackLayout
                                    {
                                        // Column 1 (2 of 7 parts) holds the Edit button. The
                                        // button is right-aligned and vertically centered beside
                                        // the priority row. Its Command binds to the item's
                                        // EditUser property. The "." path passes the whole bound
                                        // item as the CommandParameter, so the command receives
                                        // the user it was tapped for.
                                        Children =
                                        {
                                            new Button
                                            {
                                                // The button reuses the AppColor resource that also
                                                // colors the slider thumb. The (Color) cast needs
                                                // that key to exist in the page or application
                                                // resources.
                                                BackgroundColor = (Color)GetResource("AppColor"),
                                                TextColor = Color.White,
                                                Text = SelriTorResource.Edit,
                                                Padding = new Thickness(15, 0),
                                                TextTransform = TextTransform.None,
                                                HorizontalOptions = LayoutOptions.End,
                                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                                CornerRadius = 20,
                                                HeightRequest = 40
                                            }
                                            .WithBinding(Button.CommandProperty, "EditUser")
                                            .WithBinding(Button.CommandParameterProperty, ".")
                                        }
                                    },
                                    1, 0
                                }
                            }
                        }
                    }
                }
            };

            // The scope is attached to the card root, so a name lookup that starts anywhere inside
            // this card resolves against this card's scope.
            NameScope.SetNameScope(card, nameScope);
            ((INameScope)nameScope).RegisterName("mySlider1", prioritySlider);
            // StyleId is set only when it is still null. A value already assigned to the slider is
            // left as it is.
            if (prioritySlider.StyleId == null)
            {
                // StyleId is given the same string as the registered name.
                prioritySlider.StyleId = "mySlider1";
            }

            // Returned as object. The caller receives the fully built card, with all bindings
            // waiting for a BindingContext.
            return card;
        }

        /// <summary>
        /// Looks a resource up on the page first, then on the application.
        /// </summary>
        private object GetResource(string key)
        {
            // Page-level resources win. A key defined both here and in the application returns the
            // page's value.
            if (Resources.TryGetValue(key, out object value))
            {
                // Page hit: the application dictionary is not consulted.
                return value;
            }
            // Fallback lookup. The return value of TryGetValue is ignored, because a miss leaves
            // value as null.
            Application.Current.Resources.TryGetValue(key, out value);
            // Null when neither dictionary has the key. Callers that cast the result to a struct
            // such as Color would then throw.
            return value;
        }
        #endregion OnBindVisual
    }

    /// <summary>
    /// Holds the chaining helper used throughout the card builder above.
    /// </summary>
    internal static class AgreementUserListBindingExtensions
    {
        /// <summary>
        /// The generic T keeps the element's concrete type through the chain. This is why
        /// prioritySlider stays a CustomSlider with DragCompleted available after three WithBinding
        /// calls. The converter defaults to null, meaning the value is passed unconverted.
        /// </summary>
        public static T WithBinding<T>(this T target, BindableProperty property, string path, IValueConverter converter = null) where T : BindableObject
        {
            // Only the path and converter are set. Mode and source stay at their defaults, so the
            // binding resolves against the element's inherited BindingContext, the list item.
            target.SetBinding(property, new Binding(path, converter: converter));
            // Returning the same instance lets calls chain and lets the expression be used
            // directly as a child, or as a grid entry with row and column.
            return target;
        }
    }
}
