/*
 * Each test starts the app afresh through the host's text phone. One reads the start page,
 * compares the menu and opens History, Feedback and About by number. The other starts with no
 * phone theme and then with a dark one, and checks the status bar colour that results.
 */
using System.Linq;
using TrackMe.Host;
using Xunit;

namespace TrackMe.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartsOnTheStartPageWithTheMenuAndEveryPageOpens()
        {
            var phone = TestPhone.Start();

            var screen = phone.Screen();
            Assert.Contains("[1] tap: Quick Track", screen);
            Assert.Contains("[2] tap: Track", screen);
            // Carriage returns are dropped before comparing, so the check holds with either line
            // ending.
            Assert.Equal("1. Tracking\n2. History\n3. About\n4. Feedback", phone.Execute("menu").Replace("\r", ""));

            Assert.Contains("=== History ===", phone.Run("open 2"));
            Assert.Contains("[4] button: Send feedback", phone.Run("open 4"));
            var about = phone.Run("open 3");
            Assert.Contains("=== About ===", about);
            Assert.Contains(Xamarin.Essentials.AppInfo.Name + " v" + Xamarin.Essentials.AppInfo.VersionString, about);
        }

        [Theory]
        [InlineData(null, "#FF2196F3")]
        [InlineData("Dark", "#FF444444")]
        public void StatusBarTakesTheThemeColour(string theme, string colour)
        {
            TestPhone.Start(theme);

            Assert.Equal(colour, StatusBar.Color.ToHex());
        }
    }
}
