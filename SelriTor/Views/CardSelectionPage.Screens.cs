/*
 * Builds the header area of the card selection page in code from the values of its
 * CardSelectionPageViewModel, in one of two styles. NewScreen sizes a header grid from the main
 * page height and places the title, the icon, an optional add button and the market price and fee
 * labels. It then adds the grid to row 0 of MasterGrid and calls ChartProcessing, which assigns
 * the chart model and, after a short delay, asks the view model to show its status. OldScreen
 * builds the parts of an older 12-column header from the same flags, and Theme_Clicked forwards a
 * click to the back or menu command. Every method casts BindingContext to the view model on each
 * access, and the headers copy values once rather than binding them, so the binding context must
 * be set first and later changes do not reach built headers.
 */
using System;
using System.Linq;
using SelriTor.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardSelectionPage : ContentPage
    {
        /// <summary>
        /// InitializeComponent sets up the page's declared elements, among them MasterGrid and
        /// chartView, which the methods below use. The constructor sets no binding context and
        /// builds no header, so BindingContext has to be assigned before NewScreen, OldScreen or
        /// Theme_Clicked runs.
        /// </summary>
        public CardSelectionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the back command and then the menu command, each only when its flag is set and the
        /// command is not null. Both can run on one click.
        /// </summary>
        void Theme_Clicked(object sender, System.EventArgs e)
        {
            // Each condition repeats the as-cast. If BindingContext is null or another type, the
            // cast yields null and reading IsBackVisible throws a NullReferenceException before
            // either command runs. The flag is tested before the command, so a hidden back button
            // never triggers BackCommand, even when one is set.
            if ((BindingContext as CardSelectionPageViewModel).IsBackVisible && (BindingContext as CardSelectionPageViewModel).BackCommand != null)
            {
                (BindingContext as CardSelectionPageViewModel).BackCommand.Execute(null);
            }

            // This test does not depend on the back branch. Execute receives a null parameter for
            // both commands, so neither command can rely on a parameter from this handler.
            if ((BindingContext as CardSelectionPageViewModel).IsBurgerVisible && (BindingContext as CardSelectionPageViewModel).MenuCmd != null)
            {
                (BindingContext as CardSelectionPageViewModel).MenuCmd.Execute(null);
            }
        }

        /// <summary>
        /// Builds the header for the new layout, picking one of two variants by page height. It
        /// always finishes by loading the chart and refreshing the status, even when HasTitle is
        /// false and no header is built.
        /// </summary>
        private void NewScreen()
        {
            // Both header variants also require NewLayout, so with HasTitle set and NewLayout
            // false neither branch runs. Height is read from Application.Current.MainPage, so
            // MainPage has to exist. Before the page has been laid out its Height is still -1,
            // which counts as under 850 and selects the short variant.
            if ((BindingContext as CardSelectionPageViewModel).HasTitle)
            {
                // Heights under 850 use the short variant. A height of exactly 850 matches neither
                // branch, so no header is added, though the chart still loads.
                if ((BindingContext as CardSelectionPageViewModel).NewLayout && Xamarin.Forms.Application.Current.MainPage.Height < 850)
                {
                    // Header
                    var headerHeight = Xamarin.Forms.Application.Current.MainPage.Height * 0.25;

                    // viewSplit holds the label and value pairs for price and fees. The check
                    // further down uses its child count to tell whether only the market price pair
                    // was added.
                    var viewSplit = new WrapLayout();
                    // Five equal columns place the add button in column 0, the icon in column 2
                    // and the title in column 4. The two Auto rows sit between the star rows so
                    // that items spanning rows 2 and 3 stay centred.
                    var headerGrid = new Grid
                    {
                        HeightRequest = headerHeight,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        RowSpacing = 0,
                        ColumnSpacing = 0,
                        BackgroundColor = Color.Transparent,
                        RowDefinitions =
                                  {
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Auto },
                                      new RowDefinition { Height = GridLength.Auto },
                                      new RowDefinition { Height = GridLength.Star }
                                  },
                        ColumnDefinitions =
                                  {
                                       new ColumnDefinition { Width = GridLength.Star },
                                       new ColumnDefinition { Width = GridLength.Star },
                                       new ColumnDefinition { Width = GridLength.Star },
                                        new ColumnDefinition { Width = GridLength.Star },
                                       new ColumnDefinition { Width = GridLength.Star }
                                  }
                    };

                    // In the short variant the title label is added only when there is text. The
                    // tall variant always adds it.
                    if (!string.IsNullOrEmpty((BindingContext as CardSelectionPageViewModel).Title))
                    {
                        // The local named Title hides the page's own Title property within this
                        // block. It holds a copy of the view model's Title text, right-aligned in
                        // the last column.
                        var Title = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 17,
                            LineBreakMode = LineBreakMode.NoWrap,
                            HorizontalOptions = LayoutOptions.End,
                            HorizontalTextAlignment = TextAlignment.End,
                            VerticalOptions = LayoutOptions.Center,
                            VerticalTextAlignment = TextAlignment.Center,
                            Text = (BindingContext as CardSelectionPageViewModel).Title,
                        };

                        // The title spans rows 2 and 3, the same rows as the icon and the add
                        // button, so all three line up.
                        headerGrid.Children.Add(Title, 4, 2);
                        // The Add overload above takes the column before the row, so (4, 2) means
                        // column 4, row 2, and this span extends the label down into row 3.
                        Grid.SetRowSpan(Title, 2);
                    }

                    // The icon is created in every short-variant header whatever the flags. Its
                    // Source is the view model's TitleIcon as read at this moment, not a binding.
                    var TitleImg = new ImageButton
                    {
                        Aspect = Aspect.AspectFit,
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Source = (BindingContext as CardSelectionPageViewModel).TitleIcon,
                    };

                    // Column 2 is the middle of the five equal columns, so with the grid as first
                    // defined the icon sits at the horizontal centre of the header.
                    headerGrid.Children.Add(TitleImg, 2, 2);
                    Grid.SetRowSpan(TitleImg, 2);

                    // When IsVisibleAddCard is false no button is created, and column 0 stays
                    // empty unless the two-button branch below reshapes the grid.
                    if ((BindingContext as CardSelectionPageViewModel).IsVisibleAddCard)
                    {
                        // The button is a tenth of the header height, so a header of 200 gives a
                        // 20 by 20 button.
                        var TitleBtn = new CrossPlatformButton()
                        {
                            BackgroundColor = Color.Transparent,
                            Command = (BindingContext as CardSelectionPageViewModel).AddCard,
                            CornerRadius = 20,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            Image = "plus_icon.png",
                            FontSize = 17,
                            LineBreakMode = LineBreakMode.NoWrap,
                            HeightRequest = headerHeight * 0.1,
                            WidthRequest = headerHeight * 0.1,
                            Padding = new Thickness(0),
                            BorderColor = Color.Transparent,
                            BorderWidth = 1,
                        };

                        // The AddCard command object is assigned, not bound, so replacing AddCard
                        // on the view model later does not reach this button.
                        headerGrid.Children.Add(TitleBtn, 0, 2);
                        Grid.SetRowSpan(TitleBtn, 2);
                    }

                    // With no add button, the two-button layout collapses the grid to a single
                    // star column, and the icon is placed in column 0.
                    if ((BindingContext as CardSelectionPageViewModel).TwoButtonLayout && !(BindingContext as CardSelectionPageViewModel).IsVisibleAddCard)
                    {
                        // After this clear and the add that follows, the grid has exactly one star
                        // column, which takes the full width of the header.
                        headerGrid.ColumnDefinitions.Clear();
                        headerGrid.AddColumnDefinition(1, GridUnitType.Star);
                        // ForceLayout asks the grid to measure and arrange again now that its
                        // column set has changed.
                        headerGrid.ForceLayout();
                        // TitleImg is passed to Children.Add once more, this time with column 0
                        // and row 2, column 0 being the only column now defined.
                        headerGrid.Children.Add(TitleImg, 0, 2);
                        Grid.SetRowSpan(TitleImg, 2);
                    }

                    // Both pairs go into viewSplit in order, price first and then fees. If fees
                    // are also visible, the count is 4 instead of 2.
                    if ((BindingContext as CardSelectionPageViewModel).IsMarketPrice)
                    {
                        // This caption's text starts with a space, while the first pair of
                        // captions in the tall variant has none. A caption of size 12 sits above a
                        // value of size 17.
                        var MarketPriceLbl = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 12,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.End,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.End,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = " Market Price",
                        };

                        // The amount is TotalAmountString copied at build time, so a later change
                        // to it in the view model leaves this label unchanged.
                        var MarketPrice = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 17,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.Start,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = (BindingContext as CardSelectionPageViewModel).TotalAmountString,
                        };

                        // The caption goes in before the value, so once viewSplit is made vertical
                        // below, the caption appears above the amount.
                        viewSplit.Children.Add(MarketPriceLbl);
                        viewSplit.Children.Add(MarketPrice);
                    }

                    // The fee pair is built whenever IsTransactionFeeVisible is set, independently
                    // of IsMarketPrice.
                    if ((BindingContext as CardSelectionPageViewModel).IsTransactionFeeVisible)
                    {
                        var TransactionFeeLbl = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 12,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.End,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.End,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = " Transaction Fees",
                        };

                        var TransactionFee = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 17,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.Start,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = (BindingContext as CardSelectionPageViewModel).TotalTransactionFeeString,
                        };

                        // With only the fee flag set, viewSplit also ends up with two children.
                        // The price placement below skips that case because it first tests
                        // IsMarketPrice, but the width check near the end counts it like a price
                        // pair when HasPrice is set.
                        viewSplit.Children.Add(TransactionFeeLbl);
                        viewSplit.Children.Add(TransactionFee);
                    }

                    // Placement is decided only now, after both pairs have had their chance to
                    // join viewSplit, because the final child count chooses between the single
                    // block and the separate labels.
                    if ((BindingContext as CardSelectionPageViewModel).IsMarketPrice)
                    {
                        // A count of 2 means only the market price pair is present, so it is
                        // placed as one vertical block. Otherwise the price is placed directly in
                        // the grid as two separate labels.
                        if (viewSplit.Children.Count() == 2)
                        {
                            // The block is placed only when HasPrice is set as well. If
                            // IsMarketPrice is set and HasPrice is not, the price pair is not
                            // placed.
                            if ((BindingContext as CardSelectionPageViewModel).HasPrice)
                            {
                                // Column 3 with a column span of 2 covers columns 3 and 4, and row
                                // 1 with a row span of 3 covers rows 1 to 3. The block therefore
                                // fills the right-hand side above rows 4 and 5.
                                headerGrid.Children.Add(viewSplit, 3, 1);
                                Grid.SetRowSpan(viewSplit, 3);
                                Grid.SetColumnSpan(viewSplit, 2);
                                // Vertical orientation stacks the caption over the value, and End
                                // then pushes the block to the bottom of the rows it spans.
                                viewSplit.Orientation = WrapOrientation.Vertical;
                                viewSplit.VerticalOptions = LayoutOptions.End;
                                // d is two thirds of headerGrid.WidthRequest, which is set here to
                                // two thirds of the page width. For example, 300 gives d
                                // = 200, a maximum width of 190 and a width of 140.
                                headerGrid.WidthRequest = Xamarin.Forms.Application.Current.MainPage.Width - (Xamarin.Forms.Application.Current.MainPage.Width / 3);
                                var d = headerGrid.WidthRequest - (headerGrid.WidthRequest / 3);
                                // The height is capped at 40 so the two stacked labels stay within
                                // the rows they span.
                                viewSplit.MaximumHeightRequest = 40;
                                viewSplit.HeightRequest = 40;
                                viewSplit.MaximumWidthRequest = d - 10;
                                viewSplit.WidthRequest = d - (d / 4) - 10;
                            }
                        }
                        else
                        {
                            // These labels are centred and end-aligned rather than start-aligned
                            // like the pair built above.
                            var MarketPriceLbl = new CrossPlatformLabel
                            {
                                TextColor = Color.Black,
                                FontSize = 12,
                                LineBreakMode = LineBreakMode.NoWrap,
                                VerticalOptions = LayoutOptions.End,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalTextAlignment = TextAlignment.End,
                                HorizontalTextAlignment = TextAlignment.End,
                                Text = " Market Price",
                            };

                            var MarketPrice = new CrossPlatformLabel
                            {
                                TextColor = Color.Black,
                                FontSize = 17,
                                LineBreakMode = LineBreakMode.NoWrap,
                                VerticalOptions = LayoutOptions.Start,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalTextAlignment = TextAlignment.Start,
                                HorizontalTextAlignment = TextAlignment.End,
                                Text = (BindingContext as CardSelectionPageViewModel).TotalAmountString,
                            };

                            // The price label starts at row 1 and the value at row 2. Both span
                            // three rows and two columns from column 3, so they overlap and are
                            // separated only by their End and Start vertical options.
                            headerGrid.Children.Add(MarketPriceLbl, 3, 1);
                            Grid.SetRowSpan(MarketPriceLbl, 3);
                            Grid.SetColumnSpan(MarketPriceLbl, 2);

                            headerGrid.Children.Add(MarketPrice, 3, 2);
                            Grid.SetRowSpan(MarketPrice, 3);
                            Grid.SetColumnSpan(MarketPrice, 2);
                        }
                    }

                    // The header width is narrowed when the price block was placed or when the add
                    // button is shown.
                    if ((viewSplit.Children.Count == 2 && (BindingContext as CardSelectionPageViewModel).HasPrice) || ((BindingContext as CardSelectionPageViewModel).IsVisibleAddCard))
                    {
                        // Two thirds of the page width. For example, a page 390 wide gives 260.
                        var d = Xamarin.Forms.Application.Current.MainPage.Width - (Xamarin.Forms.Application.Current.MainPage.Width / 3);
                        // The same two-thirds width was already set inside the price block. This
                        // repeats it and also covers headers that show the add button but have no
                        // price block.
                        headerGrid.WidthRequest = d;
                    }


                    // Children.Add(headerGrid, 0, 0) places the header at column 0, row 0 of
                    // MasterGrid. Each call adds another grid to that cell rather than replacing
                    // an earlier one.
                    MasterGrid.Children.Add(headerGrid, 0, 0);
                }
                else if ((BindingContext as CardSelectionPageViewModel).NewLayout && Xamarin.Forms.Application.Current.MainPage.Height > 850)
                {
                    // Header
                    var headerHeight = Xamarin.Forms.Application.Current.MainPage.Height * 0.23;

                    // As in the short variant, the number of children this layout holds after both
                    // pairs are added decides how the price is placed.
                    var viewSplit = new WrapLayout();
                    // This grid has seven rows, one more than the short variant, so the title row
                    // moves down to row 3.
                    var headerGrid = new Grid
                    {
                        HeightRequest = headerHeight,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        RowSpacing = 0,
                        ColumnSpacing = 0,
                        BackgroundColor = Color.Transparent,
                        RowDefinitions =
                                  {
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Auto },
                                      new RowDefinition { Height = GridLength.Auto },
                                      new RowDefinition { Height = GridLength.Star },
                                      new RowDefinition { Height = GridLength.Star }
                                  },
                        ColumnDefinitions =
                                  {
                                       new ColumnDefinition { Width = GridLength.Star },
                                       new ColumnDefinition { Width = GridLength.Star },
                                       new ColumnDefinition { Width = GridLength.Star },
                                        new ColumnDefinition { Width = GridLength.Star },
                                       new ColumnDefinition { Width = GridLength.Star }
                                  }
                    };

                    // The title uses font size 14 here, against 17 in the short variant, and sits
                    // at column 4, row 3.
                    var Title = new CrossPlatformLabel
                    {
                        TextColor = Color.Black,
                        FontSize = 14,
                        LineBreakMode = LineBreakMode.NoWrap,
                        HorizontalOptions = LayoutOptions.End,
                        HorizontalTextAlignment = TextAlignment.End,
                        VerticalOptions = LayoutOptions.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        Text = (BindingContext as CardSelectionPageViewModel).Title,
                    };

                    //Title
                    headerGrid.Children.Add(Title, 4, 3);
                    // Row 3 with a span of 2 covers rows 3 and 4, the two Auto rows. Those rows
                    // take their height from the title, icon and button placed in them, while the
                    // four star rows share what is left of the header height.
                    Grid.SetRowSpan(Title, 2);

                    // The icon has the same settings as in the short variant and goes in the
                    // middle column, at row 3 like the title.
                    var TitleImg = new ImageButton
                    {
                        Aspect = Aspect.AspectFit,
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Source = (BindingContext as CardSelectionPageViewModel).TitleIcon,
                    };

                    //TitleImg
                    headerGrid.Children.Add(TitleImg, 2, 3);
                    // The icon spans rows 3 and 4, the same rows as the title and add button, so
                    // all three share one horizontal band.
                    Grid.SetRowSpan(TitleImg, 2);

                    if ((BindingContext as CardSelectionPageViewModel).IsVisibleAddCard)
                    {
                        // The button is a fifth of the header height, so a header of 207 gives a
                        // button about 41 wide.
                        var TitleBtn = new CrossPlatformButton()
                        {
                            BackgroundColor = Color.Transparent,
                            Command = (BindingContext as CardSelectionPageViewModel).AddCard,
                            CornerRadius = 20,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            Image = "plus_icon.png",
                            FontSize = 14,
                            LineBreakMode = LineBreakMode.NoWrap,
                            HeightRequest = headerHeight * 0.2,
                            WidthRequest = headerHeight * 0.2,
                            Padding = new Thickness(0),
                            BorderColor = Color.Transparent,
                            BorderWidth = 1,
                        };

                        //TitleBtn
                        headerGrid.Children.Add(TitleBtn, 0, 3);
                        // Column 0 on the left mirrors the title in column 4 on the right, both on
                        // rows 3 and 4.
                        Grid.SetRowSpan(TitleBtn, 2);
                    }

                    // As in the short variant, this collapses the grid to one column when the add
                    // button is absent and moves the icon to column 0.
                    if ((BindingContext as CardSelectionPageViewModel).TwoButtonLayout && !(BindingContext as CardSelectionPageViewModel).IsVisibleAddCard)
                    {
                        headerGrid.ColumnDefinitions.Clear();
                        headerGrid.AddColumnDefinition(1, GridUnitType.Star);
                        headerGrid.ForceLayout();
                        // TitleImg is placed again with column 0 and row 3, the row this variant
                        // uses for its title line, rather than row 2 as in the short variant.
                        headerGrid.Children.Add(TitleImg, 0, 3);
                        Grid.SetRowSpan(TitleImg, 2);
                    }

                    // In this variant the first pair of captions has no leading space, and both
                    // values use size 14 instead of 17.
                    if ((BindingContext as CardSelectionPageViewModel).IsMarketPrice)
                    {
                        var MarketPriceLbl = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 12,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.End,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.End,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = "Market Price",
                        };

                        var MarketPrice = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 14,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.Start,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = (BindingContext as CardSelectionPageViewModel).TotalAmountString,
                        };

                        viewSplit.Children.Add(MarketPriceLbl);
                        viewSplit.Children.Add(MarketPrice);
                    }

                    // The fee pair is built the same way here, so with both flags set viewSplit
                    // again holds four children.
                    if ((BindingContext as CardSelectionPageViewModel).IsTransactionFeeVisible)
                    {
                        var TransactionFeeLbl = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 12,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.End,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.End,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = "Transaction Fees",
                        };

                        var TransactionFee = new CrossPlatformLabel
                        {
                            TextColor = Color.Black,
                            FontSize = 14,
                            LineBreakMode = LineBreakMode.NoWrap,
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalTextAlignment = TextAlignment.Start,
                            HorizontalTextAlignment = TextAlignment.Start,
                            Text = (BindingContext as CardSelectionPageViewModel).TotalTransactionFeeString,
                        };

                        viewSplit.Children.Add(TransactionFeeLbl);
                        viewSplit.Children.Add(TransactionFee);
                    }

                    if ((BindingContext as CardSelectionPageViewModel).IsMarketPrice)
                    {
                        // As above, a count of 2 means only the price pair was added, and the
                        // price block is placed only when HasPrice is set.
                        if (viewSplit.Children.Count() == 2)
                        {
                            if ((BindingContext as CardSelectionPageViewModel).HasPrice)
                            {
                                // The price block still starts at row 1 with a span of 3, covering
                                // rows 1 to 3, while the title and icon sit on rows 3 and 4.
                                headerGrid.Children.Add(viewSplit, 3, 1);
                                Grid.SetRowSpan(viewSplit, 3);
                                Grid.SetColumnSpan(viewSplit, 2);
                                viewSplit.Orientation = WrapOrientation.Vertical;
                                viewSplit.VerticalOptions = LayoutOptions.End;
                                // d is two thirds of the grid's width request, which is set here to
                                // two thirds of the page width.
                                headerGrid.WidthRequest = Xamarin.Forms.Application.Current.MainPage.Width - (Xamarin.Forms.Application.Current.MainPage.Width / 3);
                                var d = headerGrid.WidthRequest - (headerGrid.WidthRequest / 3);
                                viewSplit.MaximumHeightRequest = 40;
                                viewSplit.HeightRequest = 40;
                                // For example, a page 390 wide gives a grid width request of 260,
                                // a d of about 173.3, a maximum width of about 163.3 and a width
                                // request of 120.
                                viewSplit.MaximumWidthRequest = d - 10;
                                viewSplit.WidthRequest = d - (d / 4) - 10;
                            }
                        }
                        else
                        {
                            // This branch runs when IsMarketPrice is set and viewSplit holds four
                            // children, that is, when the fee pair was added as well. The price is
                            // then shown through the new labels created here.
                            var MarketPriceLbl = new CrossPlatformLabel
                            {
                                TextColor = Color.Black,
                                FontSize = 12,
                                LineBreakMode = LineBreakMode.NoWrap,
                                VerticalOptions = LayoutOptions.End,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalTextAlignment = TextAlignment.End,
                                HorizontalTextAlignment = TextAlignment.End,
                                Text = " Market Price",
                            };

                            var MarketPrice = new CrossPlatformLabel
                            {
                                TextColor = Color.Black,
                                FontSize = 14,
                                LineBreakMode = LineBreakMode.NoWrap,
                                VerticalOptions = LayoutOptions.Start,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalTextAlignment = TextAlignment.Start,
                                HorizontalTextAlignment = TextAlignment.End,
                                Text = (BindingContext as CardSelectionPageViewModel).TotalAmountString,
                            };

                            // Placement matches the short variant: the caption starts at row 1 and
                            // the value at row 2, both across columns 3 and 4 with a row span of
                            // 3.
                            headerGrid.Children.Add(MarketPriceLbl, 3, 1);
                            Grid.SetRowSpan(MarketPriceLbl, 3);
                            Grid.SetColumnSpan(MarketPriceLbl, 2);

                            headerGrid.Children.Add(MarketPrice, 3, 2);
                            Grid.SetRowSpan(MarketPrice, 3);
                            Grid.SetColumnSpan(MarketPrice, 2);
                        }
                    }

                    // Narrows the header to two thirds of the page width under the same conditions
                    // as the short variant.
                    if ((viewSplit.Children.Count == 2 && (BindingContext as CardSelectionPageViewModel).HasPrice) || ((BindingContext as CardSelectionPageViewModel).IsVisibleAddCard))
                    {
                        // For a page 360 wide, d is 360 - 120 = 240.
                        var d = Xamarin.Forms.Application.Current.MainPage.Width - (Xamarin.Forms.Application.Current.MainPage.Width / 3);
                        headerGrid.WidthRequest = d;
                    }



                    // As in the short variant, the header goes to column 0, row 0 of MasterGrid,
                    // alongside any header added there before.
                    MasterGrid.Children.Add(headerGrid, 0, 0);

                }
            }

            // ChartProcessing is async void, so NewScreen returns as soon as it reaches its delay,
            // before ShowStatus runs. Exceptions thrown after that point are not passed back to
            // this method. It is reached whatever HasTitle, NewLayout and the page height were.
            ChartProcessing();
        }

        /// <summary>
        /// Builds the older header style: back, info and pay buttons, dividers and footer labels
        /// laid out on a 12-column, 4-row grid.
        /// </summary>
        private void OldScreen()
        {
            // Nothing is built when HasTitle is false, and unlike NewScreen this method does not
            // call ChartProcessing. In the grid below, the bottom padding is 1.5% of
            // MasterGrid.HeightRequest, or of the main display height in pixels when that request
            // is exactly 0. A request of 800 gives 12.
            if ((BindingContext as CardSelectionPageViewModel).HasTitle)
            {
                /////////// Header /////////////

                var headerGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(0, 0, 0, (MasterGrid.HeightRequest == 0 ? Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height : MasterGrid.HeightRequest) * .015),
                    BackgroundColor = (Color)App.Current.Resources["AppBackgroundColor"],

                    RowDefinitions =
                                  {
                                          new RowDefinition { Height = GridLength.Star },
                                          new RowDefinition { Height = GridLength.Star},
                                          new RowDefinition { Height = GridLength.Star },
                                          new RowDefinition { Height = GridLength.Star },

                                  },
                    ColumnDefinitions =
                                  {
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                         new ColumnDefinition { Width = GridLength.Star },
                                  }
                };

                // The side margins are fixed fractions of the page width. For example, a width of
                // 400 gives 23 on the left and 19 on the right.
                var backbtn = new CrossPlatformButton
                {
                    Margin = new Thickness(Application.Current.MainPage.Width * 0.0575, 0, Application.Current.MainPage.Width * 0.0475, 0),
                    Padding = 0,
                    Image = "leftbutton.png",
                    BackgroundColor = Color.Transparent,
                    CornerRadius = 5,
                    BorderWidth = 2,
                    BorderColor = Color.Gray,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                // The back command is wired only when the back button is visible and a command
                // exists. Otherwise the button has no command.
                if ((BindingContext as CardSelectionPageViewModel).IsBackVisible && (BindingContext as CardSelectionPageViewModel).BackCommand != null)
                {
                    // The row and column spans below are set only inside this branch, so a back
                    // button with no command keeps the default single cell.
                    backbtn.Command = (BindingContext as CardSelectionPageViewModel).BackCommand;

                    Grid.SetRowSpan(backbtn, 3);
                    Grid.SetColumnSpan(backbtn, 2);
                    // A one-unit-wide grey grid used as a vertical divider, spanning all four
                    // rows.
                    var layoutOption = new Grid
                    {
                        WidthRequest = 1,
                        BackgroundColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    Grid.SetRowSpan(layoutOption, 4);
                }

                // The info button exists only when IsRateVisible is set. Its command is
                // CapitalisationRateCmd, read once here.
                if ((BindingContext as CardSelectionPageViewModel).IsRateVisible)
                {
                    // The info button is sized from MasterGrid.HeightRequest: a request of 800
                    // gives a 64 by 64 button with a corner radius of 32, which makes it round.
                    // Its right margin uses the same 5.75% of page width as the back button's left
                    // margin.
                    var rateImg = new CrossPlatformButton
                    {
                        Aspect = Aspect.AspectFit,
                        Image = "info.png",
                        BorderColor = Color.Gray,
                        BorderWidth = 2,
                        CornerRadius = Convert.ToInt32(MasterGrid.HeightRequest * .04),
                        HeightRequest = MasterGrid.HeightRequest * .08,
                        WidthRequest = MasterGrid.HeightRequest * .08,
                        Padding = 0,
                        Margin = new Thickness(0, 0, Application.Current.MainPage.Width * 0.0575, 0),
                        VerticalOptions = LayoutOptions.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        BackgroundColor = Color.Transparent,
                        Command = (BindingContext as CardSelectionPageViewModel).CapitalisationRateCmd,
                        HorizontalTextAlignment = TextAlignment.Center
                    };

                    // Like the back button, it spans 3 rows and 2 columns.
                    Grid.SetRowSpan(rateImg, 3);
                    Grid.SetColumnSpan(rateImg, 2);
                }

                // FooterImg shares the info button's size of 8% of MasterGrid.HeightRequest, and
                // its bottom margin is 3%, or 24 for a request of 800. When RateTypeChnage is
                // true, EndAndExpand drops it to the bottom of its area; otherwise it is centred.
                var FooterImg = new ImageButton
                {
                    Aspect = Aspect.AspectFit,
                    BackgroundColor = Color.Transparent,
                    Source = (BindingContext as CardSelectionPageViewModel).TitleIcon,
                    Margin = new Thickness(0, 0, 0, MasterGrid.HeightRequest * 0.03),
                    WidthRequest = MasterGrid.HeightRequest * 0.08,
                    HeightRequest = MasterGrid.HeightRequest * 0.08,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = (BindingContext as CardSelectionPageViewModel).RateTypeChnage == true ? LayoutOptions.EndAndExpand : LayoutOptions.Center
                };

                // FooterImg spans 2 columns and 2 rows, one row fewer than the back and info
                // buttons.
                Grid.SetColumnSpan(FooterImg, 2);
                Grid.SetRowSpan(FooterImg, 2);

                // The font size is the main display height in pixels times
                // Constants.HomeFontSizeExtraSmall converted to a double, so the text scales with
                // the physical screen, not the page. End horizontal options need both
                // TwoButtonLayout and RateTypeChnage, while End text alignment needs
                // TwoButtonLayout alone.
                var FooterLbl = new CrossPlatformLabel
                {
                    TextColor = Color.White,
                    FontSize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height * Convert.ToDouble(SelriTor.Helpers.Constants.HomeFontSizeExtraSmall),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = (BindingContext as CardSelectionPageViewModel).TwoButtonLayout && (BindingContext as CardSelectionPageViewModel).RateTypeChnage ? LayoutOptions.End : LayoutOptions.Start,
                    HorizontalTextAlignment = (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? TextAlignment.End : TextAlignment.Start,
                    LineBreakMode = LineBreakMode.NoWrap,
                    Text = (BindingContext as CardSelectionPageViewModel).Title,
                };

                // The title spans 5 columns in the two-button layout and 6 otherwise. It spans 2
                // rows when RateTypeChnage is true and 3 otherwise.
                Grid.SetColumnSpan(FooterLbl, (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? 5 : 6);
                Grid.SetRowSpan(FooterLbl, (BindingContext as CardSelectionPageViewModel).RateTypeChnage == true ? 2 : 3);

                // Only the two-button layout gets the buy or sell caption and the pay button. The
                // caption reads Buy For when IsBuy is set and Sell For otherwise.
                if ((BindingContext as CardSelectionPageViewModel).TwoButtonLayout)
                {
                    var FooterHeader = new CrossPlatformLabel
                    {
                        TextColor = Color.White,
                        FontSize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height * Convert.ToDouble(SelriTor.Helpers.Constants.HomeFontSizeExtraSmall),
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.End,
                        LineBreakMode = LineBreakMode.NoWrap,
                        HorizontalTextAlignment = TextAlignment.End,
                        Text = (BindingContext as CardSelectionPageViewModel).IsBuy ? "Buy For" : "Sell For",
                    };

                    // The caption spans 5 columns, the same as the pay button below, so the two
                    // share a width.
                    Grid.SetColumnSpan(FooterHeader, 5);

                    // The pay button takes its text and command from PayNowText and PayNowCommand.
                    // It gets a 1-unit WhiteSmoke border when New.NewTheme or New.NewThemes is
                    // set, and none otherwise. Side margins are 5.75% of page width, 23 each for a
                    // page 400 wide, and the corner radius is 4.5% of MasterGrid.HeightRequest, 36
                    // for a request of 800. With RateTypeChnage it keeps its natural width at the
                    // start; otherwise it fills its columns.
                    var NextBtn = new CrossPlatformButton
                    {
                        Margin = new Thickness(Application.Current.MainPage.Width * 0.0575, 0, Application.Current.MainPage.Width * 0.0575, 0),
                        BackgroundColor = (Color)Application.Current.Resources["ButtonBackgroundColor"],
                        BorderColor = New.NewTheme || New.NewThemes ? Color.WhiteSmoke : Color.Transparent,
                        BorderWidth = New.NewTheme || New.NewThemes ? 1 : 0,
                        TextColor = Color.Black,
                        Command = (BindingContext as CardSelectionPageViewModel).PayNowCommand,
                        Text = (BindingContext as CardSelectionPageViewModel).PayNowText,
                        FontSize = 14,
                        HorizontalOptions = (BindingContext as CardSelectionPageViewModel).RateTypeChnage ? LayoutOptions.Start : LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        CornerRadius = Convert.ToInt32(MasterGrid.HeightRequest * .045)
                    };

                    Grid.SetColumnSpan(NextBtn, 5);
                    // The pay button takes 2 rows when RateTypeChnage is true and 1 row otherwise.
                    Grid.SetRowSpan(NextBtn, (BindingContext as CardSelectionPageViewModel).RateTypeChnage == true ? 2 : 1);
                }

                // The centre divider is built only for market price without the two-button layout,
                // where price and fees sit on either side.
                if ((BindingContext as CardSelectionPageViewModel).IsMarketPrice && !(BindingContext as CardSelectionPageViewModel).TwoButtonLayout)
                {
                    // Unlike the back button's divider, which uses End, this one-unit grey column
                    // is centred in its area and is set to span all four rows.
                    var symbolLayout = new Grid
                    {
                        WidthRequest = 1,
                        BackgroundColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    Grid.SetRowSpan(symbolLayout, 4);
                }

                // The market price caption and value are built whenever IsMarketPrice is set, with
                // or without the two-button layout. Only their column spans differ.
                if ((BindingContext as CardSelectionPageViewModel).IsMarketPrice)
                {
                    var FooterHeader = new CrossPlatformLabel
                    {
                        TextColor = Color.White,
                        FontSize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height * Convert.ToDouble(SelriTor.Helpers.Constants.HomeFontSizeExtraSmall),
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.Start,
                        LineBreakMode = LineBreakMode.NoWrap,
                        HorizontalTextAlignment = TextAlignment.Start,
                        Text = "Market Price",
                    };

                    // The caption spans 5 columns with the two-button layout and 4 without. Its
                    // rows follow RateTypeChnage: 2 when true and 3 otherwise.
                    Grid.SetColumnSpan(FooterHeader, (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? 5 : 4);
                    Grid.SetRowSpan(FooterHeader, (BindingContext as CardSelectionPageViewModel).RateTypeChnage ? 2 : 3);

                    // The value takes ButtonTextColor from the application resources, while the
                    // captions are white. The cast to Color needs that key to be present and to
                    // hold a Color.
                    var FooterLbl2 = new CrossPlatformLabel
                    {
                        TextColor = (Color)Application.Current.Resources["ButtonTextColor"],
                        FontSize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height * Convert.ToDouble(SelriTor.Helpers.Constants.HomeFontSizeExtraSmall),
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.Start,
                        LineBreakMode = LineBreakMode.NoWrap,
                        HorizontalTextAlignment = (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? TextAlignment.Start : TextAlignment.Start,
                        Text = (BindingContext as CardSelectionPageViewModel).TotalAmountString,
                    };

                    // The value spans 3 columns in the two-button layout and 4 otherwise. Both
                    // alignment choices are Start.
                    Grid.SetColumnSpan(FooterLbl2, (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? 3 : 4);
                    Grid.SetRowSpan(FooterLbl2, (BindingContext as CardSelectionPageViewModel).RateTypeChnage ? 2 : 3);
                }

                // The fee caption and value mirror the price pair, except that the caption uses
                // End horizontal options.
                if ((BindingContext as CardSelectionPageViewModel).IsTransactionFeeVisible)
                {
                    var FooterHeader = new CrossPlatformLabel
                    {
                        TextColor = Color.White,
                        FontSize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height * Convert.ToDouble(SelriTor.Helpers.Constants.HomeFontSizeExtraSmall),
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.End,
                        LineBreakMode = LineBreakMode.NoWrap,
                        HorizontalTextAlignment = TextAlignment.Start,
                        Text = "Transaction Fees",
                    };

                    // The caption spans are the same as for the price caption: 5 or 4 columns, and
                    // 2 or 3 rows.
                    Grid.SetColumnSpan(FooterHeader, (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? 5 : 4);
                    Grid.SetRowSpan(FooterHeader, (BindingContext as CardSelectionPageViewModel).RateTypeChnage ? 2 : 3);

                    var FooterLbl2 = new CrossPlatformLabel
                    {
                        TextColor = (Color)Application.Current.Resources["ButtonTextColor"],
                        FontSize = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height * Convert.ToDouble(SelriTor.Helpers.Constants.HomeFontSizeExtraSmall),
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.Start,
                        LineBreakMode = LineBreakMode.NoWrap,
                        HorizontalTextAlignment = (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? TextAlignment.Start : TextAlignment.Start,
                        Text = (BindingContext as CardSelectionPageViewModel).TotalTransactionFeeString,
                    };

                    // The spans follow the price value: 3 columns with the two-button layout and 4
                    // without, and 2 rows with RateTypeChnage and 3 otherwise.
                    Grid.SetColumnSpan(FooterLbl2, (BindingContext as CardSelectionPageViewModel).TwoButtonLayout ? 3 : 4);
                    Grid.SetRowSpan(FooterLbl2, (BindingContext as CardSelectionPageViewModel).RateTypeChnage ? 2 : 3);
                }
            }
        }

        /// <summary>
        /// Loads the chart model, then refreshes the payment status. It needs BindingContext to be
        /// a CardSelectionPageViewModel, or the cast yields null and the calls throw.
        /// </summary>
        private async void ChartProcessing()
        {
            // The chart is set only when the chartView element exists. ShowStatus runs either way.
            if (chartView != null)
            {
                // The chart model comes from View.GetRetirementPlan, given the view model's
                // PriceData and NightMode. It is built anew every time this method runs.
                chartView.Model = View.GetRetirementPlan((BindingContext as CardSelectionPageViewModel).PriceData, (BindingContext as CardSelectionPageViewModel).NightMode);
            }

            // Awaiting here returns control to the caller, so ShowStatus runs about 10 ms later on
            // a later pass, after the chart model is assigned.
            await System.Threading.Tasks.Task.Delay(10);

            (BindingContext as CardSelectionPageViewModel).ShowStatus();
        }
    }
}
