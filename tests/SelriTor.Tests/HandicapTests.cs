/*
 * Runs the disability-card flow from an empty state through adding, viewing, changing the plate
 * and deleting, against the in-process backend. PickPhoto gives the app's photo picker a small
 * file in the temp folder and waits for the form to react. Entries walks the logical tree to find
 * text entries that have no name to look them up by. The car details in DMVInfo come from a lookup
 * by plate, so changing the plate changes that text. The stored card is checked field by field in
 * Store.HandicapCards, including the plate in upper case.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using SelriTor.Controls;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.ViewModels.Handicap;
using SelriTor.Views;
using SelriTor.Views.Handicap;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class HandicapTests : AppTest
    {
        const string OlaRole = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81";

        /// <summary>The user picks a photo from the gallery: a small image file of the given name.</summary>
        static void PickPhoto(AddCardViewModel vm, string name)
        {
            // A new GUID per file keeps each pick unique. The file name still ends with the given
            // name, so the stored image names can be matched later.
            MediaPicker.PhotoPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-" + name);
            File.WriteAllBytes(MediaPicker.PhotoPath, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var before = vm.ShowImage1;
            Run(vm.PickPhoto);
            // The first pick changes ShowImage1 and the second hides the picker, so either change
            // shows the pick was handled.
            Wait(() => vm.ShowImage1 != before || !vm.ShowPickPhoto);
        }

        static System.Collections.Generic.IEnumerable<Entry> Entries(Element element)
        {
            if (element is Entry entry)
                yield return entry;
            // The recursion finds entries nested at any depth, in tree order.
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var found in Entries(child))
                    yield return found;
        }

        [Fact]
        public void AddViewChangePlateAndDeleteAHandicapCard()
        {
            // "My disability card" shows that Ola has none, and offers to add one through the info page.
            var none = (ViewCardViewModel)OpenFromMenu<ViewCard>().BindingContext;
            // Runs the host for one second with a condition that never holds, giving the card load
            // time to finish and come back empty.
            Host.RunUntil(() => false, TimeSpan.FromSeconds(1));
            Assert.False(none.ShowCard);
            Run(none.AddCard);
            var info = (HandicapInfoViewModel)Shown<HandicapInfo>().BindingContext;
            Run(info.GoToAddCard);
            var page = Shown<AddCard>();
            var add = (AddCardViewModel)page.BindingContext;

            // No photos yet.
            Run(add.AddCard);
            Assert.True(add.ImageError);

            PickPhoto(add, "front.png");
            PickPhoto(add, "back.png");
            Assert.False(add.ShowPickPhoto);
            page.FindByName<BorderlessDatePicker>("TDate").Date = DateTime.Today.AddYears(2);
            page.FindByName<Entry>("LicensePlate").Text = "cd67890";
            // Typing the plate starts the car lookup. The lower-case input is stored upper-cased,
            // as asserted below.
            Wait(() => add.DMVInfo == "Toyota Corolla, grey, 2018");

            // The card number is missing.
            Run(add.AddCard);
            Assert.True(add.CardIdentityError);
            Assert.Contains(SelriTorResource.CardIdentityErrorMsg, Host.Describe(page));
            // The validation error stops the add before anything reaches the backend.
            Assert.DoesNotContain(Store.HandicapCards, k => k.UserRoleId.ToString() == OlaRole);

            page.FindByName<Entry>("CardIdentity").Text = "HC-2026-0007";
            // Entering a number clears the error at once, without another submit.
            Assert.False(add.CardIdentityError);
            Run(add.AddCard);
            Wait(() => add.IsSuccessPopupView || add.IsErrorPopupView);
            Assert.Equal(SelriTorResource.HandicapAddCardSuccessMsg, add.AlertMessage);
            var stored = Store.HandicapCards.Single(k => k.UserRoleId.ToString() == OlaRole);
            Assert.Equal(("HC-2026-0007", "CD67890", DateTime.Today.AddYears(2), 1), (stored.CardIdentity, stored.ValidForLicensePlate, stored.ValidTo, stored.Status));
            Assert.EndsWith("front.png", stored.ImgOneName);
            Assert.EndsWith("back.png", stored.ImgTwoName);

            Run(add.RemovePopupCmd);
            var view = Shown<ViewCard>();
            var card = (ViewCardViewModel)view.BindingContext;
            // The card and its car details come from two calls, in either order.
            Wait(() => card.ShowCard && card.DMVInfo == "Toyota Corolla, grey, 2018" && Host.Describe(view).Contains("HC-2026-0007"));
            var shown = Host.Describe(view);
            Assert.Contains(SelriTorResource.HandicapCardStatusAwaitingApproval, shown);

            Run(card.EditLicensePlate);
            // In edit mode the view page holds exactly one entry, the plate. Single() fails if
            // there are more.
            var plate = Entries(view).Single();
            Assert.True(plate.IsEnabled);
            plate.Text = "EL54321";
            Run(card.SaveLicensePlate);
            Wait(() => !card.EditingLicense);
            Assert.Equal("Volkswagen ID.4, blue, 2022", card.DMVInfo);
            Assert.Equal("EL54321", stored.ValidForLicensePlate);

            Run(card.DeleteCard);
            Assert.True(card.IsVisiableDecisionBox);
            Assert.Equal(SelriTorResource.DeleteHcCard, card.AlertMessage);
            Run(card.CmdDecisionYes);
            // Deleting replaces the view page with a new instance, so the wait needs a ViewCard
            // other than the old one.
            Wait(() => Host.CurrentPage is ViewCard again && again != view);
            Assert.Equal(4, stored.Status);
            // The new page loads the card again and finds none.
            Host.RunUntil(() => false, TimeSpan.FromSeconds(1));
            Assert.False(((ViewCardViewModel)Host.CurrentPage.BindingContext).ShowCard);
            Assert.Contains(SelriTorResource.AddHandicapCard, Host.Describe());
        }
    }
}
