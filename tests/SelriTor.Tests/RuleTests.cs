using System;
using System.Collections.Generic;
using System.Globalization;
using SelriTor.Converts;
using SelriTor.Converts.BoolToColorPair;
using SelriTor.Utility;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    /// <summary>
    /// The input rules, converters and helpers that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        static DateTime At(string text) => DateTime.ParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        // Log in, sign up, settings, company users (the callers trim first).
        [Theory]
        [InlineData("ola@example.no", true)]
        [InlineData("ola.nordmann+p@firma.example.com", true)]
        [InlineData("ola@example", false)]
        [InlineData("@example.no", false)]
        [InlineData("ola@@example.no", false)]
        [InlineData("ola nordmann@example.no", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void Email(string email, bool valid) => Assert.Equal(valid, Helper.IsValidEmail(email));

        // Sign up and settings: the entry types dashes after 3 and 7 characters.
        [Theory]
        [InlineData("123-456-7890", true)]
        [InlineData("123-456-78", true)]
        [InlineData("+47-123-45678", true)]
        [InlineData("12345678", true)]
        [InlineData("123456789012345", true)]
        [InlineData("1234567", false)]
        [InlineData("1234567890123456", false)]
        [InlineData("123--456-7890", false)]
        [InlineData("123-456-7890-", false)]
        [InlineData("123 456 7890", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void Phone(string phone, bool valid) => Assert.Equal(valid, Helper.IsPhoneValue(phone));

        // Sign up, settings, reset password.
        [Theory]
        [InlineData("Passord1", true)]
        [InlineData("Pasord1", false)]
        [InlineData("passord1", false)]
        [InlineData("PASSORD1", false)]
        [InlineData("Passordx", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void Password(string password, bool valid) => Assert.Equal(valid, Helper.IsValidPassword(password));

        // Booking, vehicles, charging tags: a text shows when it is not empty; the agreement's
        // other label shows when it is.
        [Theory]
        [InlineData("Level 2", true)]
        [InlineData(" ", true)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void StringToBool_AndItsInverse(string value, bool shown)
        {
            Assert.Equal(shown, new StringToBoolConverter().Convert(value, typeof(bool), null, CultureInfo.InvariantCulture));
            Assert.Equal(!shown, new InvertedStringToBoolConverter().Convert(value, typeof(bool), null, CultureInfo.InvariantCulture));
        }

        // Rent a space, self rental: an empty or missing address or distance hides its label.
        [Theory]
        [InlineData("", true)]
        [InlineData("Storgata 1", false)]
        [InlineData(null, true)]
        public void StringIsNullOrEmpty(string value, bool empty) =>
            Assert.Equal(empty, new StringIsNullOrEmptyConverter().Convert(value, typeof(bool), null, CultureInfo.InvariantCulture));

        // Booking: the free places show only when there are some.
        [Theory]
        [InlineData(3, true)]
        [InlineData(0, false)]
        [InlineData(-1, false)]
        [InlineData(2L, true)]
        [InlineData(0.5, true)]
        [InlineData(0.0, false)]
        [InlineData((short)5, false)]
        [InlineData(null, false)]
        public void NumberToBool(object value, bool shown) =>
            Assert.Equal(shown, new NumberToBoolConverter().Convert(value, typeof(bool), null, CultureInfo.InvariantCulture));

        // Booking calendar and time picker, charging: the selected item takes the first color.
        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        [InlineData(null, false)]
        public void BoolToColorPair(object selected, bool first) =>
            Assert.Equal(first ? Color.Red : Color.Gray, new BoolToColorPairConverter().Convert(new[] { selected, Color.Red, Color.Gray }, typeof(Color), null, CultureInfo.InvariantCulture));

        // Booking: banned times round down, the first free time rounds up.
        [Theory]
        [InlineData("2024-03-05 10:20:00", 15, "2024-03-05 10:15:00", "2024-03-05 10:30:00")]
        [InlineData("2024-03-05 10:20:00", 60, "2024-03-05 10:00:00", "2024-03-05 11:00:00")]
        [InlineData("2024-03-05 10:30:00", 15, "2024-03-05 10:30:00", "2024-03-05 10:30:00")]
        [InlineData("2024-03-05 10:30:20", 15, "2024-03-05 10:30:00", "2024-03-05 10:45:00")]
        [InlineData("2024-03-05 23:50:00", 15, "2024-03-05 23:45:00", "2024-03-06 00:00:00")]
        public void RoundToMinutes(string time, int minutes, string down, string up)
        {
            Assert.Equal(At(down), At(time).RoundDownToMinutes(minutes));
            Assert.Equal(At(up), At(time).RoundUpToMinutes(minutes));
        }

        // Notices: a push message's title and body.
        [Fact]
        public void PushMessageText()
        {
            var notice = App.GetTextFromData(new Dictionary<string, string> { ["from"] = "x", ["body_loc_args"] = "Your parking ends soon", ["title_loc_args"] = "Parking" });
            Assert.Equal(("Parking", "Your parking ends soon"), (notice.Title, notice.Message));
        }

        // A message without one of the keys throws; App.ShowAlert and SendLocalNotification catch
        // only TargetInvocationException, so it reaches their caller.
        [Theory]
        [InlineData("title_loc_args")]
        [InlineData("body_loc_args")]
        public void PushMessageWithoutAKey(string missing)
        {
            var data = new Dictionary<string, string> { ["title_loc_args"] = "Parking", ["body_loc_args"] = "Ends soon" };
            data.Remove(missing);
            Assert.Throws<InvalidOperationException>(() => App.GetTextFromData(data));
        }
    }
}
