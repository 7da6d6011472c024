/*
 * Calls library pieces that the app itself doesn't call, and reads the results from the phone's
 * screen or from the objects. Most tests start the phone and trigger a popup through Show. Show
 * pumps the phone's loop so the queued UI work runs before the screen is read. The test then
 * closes the popup with a tap and checks that StartPage is back on top. The rest check the theme
 * slot, view-model properties, settings storage and image resources directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanraNia.Core.Helpers;
using LanraNia.Core.UI.Extenisons;
using LanraNia.Core.UI.Helpers;
using LanraNia.Core.UI.Models;
using LanraNia.Core.UI.Popup.___Example___;
using LanraNia.Core.UI.Popup.Services;
using LanraNia.Core.UI.Popup.Views;
using LanraNia.Core.UI.Services;
using LanraNia.Core.UI.Themes;
using LanraNia.Core.UI.ViewModels;
using TrackMe.Host;
using Xamarin.Forms;
using Xunit;

namespace TrackMe.Tests
{
    /// <summary>
    /// The library calls that the app itself doesn't make, as a caller makes them after the start.
    /// </summary>
    public class LibraryCallTests
    {
        /// <summary>
        /// The task from call is not awaited. Loop.Pump runs the queued work, so the next screen
        /// read already shows what the call put up.
        /// </summary>
        private static string Show(Phone phone, Func<Task> call)
        {
            call();
            phone.Loop.Pump();
            return phone.Screen();
        }

        [Theory]
        [InlineData(Themes.Lite, null, typeof(LightTheme), "#FF2196F3")]
        [InlineData(Themes.Dark, null, typeof(DarkTheme), "#FF444444")]
        [InlineData(Themes.OsTheme, "Dark", typeof(DarkTheme), "#FF444444")]
        [InlineData(Themes.OsTheme, null, typeof(LightTheme), "#FF2196F3")]
        [InlineData(null, "Dark", typeof(DarkTheme), "#FF444444")]
        [InlineData(null, "Light", typeof(LightTheme), "#FF2196F3")]
        public void ThemeLoaderFillsTheThemeSlot(Themes? theme, string phoneTheme, Type expected, string statusBar)
        {
            // Lite starts on a Dark phone and every other case starts on Light, so Lite can't pass
            // by keeping the starting theme. TRACKME_THEME is set only after start, so it is the
            // phone theme that OsTheme and null read at load time; OsTheme with no value ends on
            // the light theme.
            TestPhone.Start(theme == Themes.Lite ? "Dark" : "Light");
            Environment.SetEnvironmentVariable("TRACKME_THEME", phoneTheme);

            // The task isn't awaited, and the checks below expect the slot to be filled when the
            // call returns.
            ThemeLoader.LoadThemeAsync(theme);

            var slot = Application.Current.Resources.MergedDictionaries.First().MergedDictionaries;
            // Single shows that the new theme replaced the old one in the slot instead of being
            // added beside it.
            Assert.IsType(expected, Assert.Single(slot));
            Assert.Equal(statusBar, ColorHelper.FromMergedResourceDictionary("StatusBarColor").ToHex());
            // The status bar takes the same StatusBarColor that the merged resources now hold.
            Assert.Equal(statusBar, StatusBar.Color.ToHex());
        }

        [Fact]
        public void PopUpMessagesShowTheirResourceTextsAndOkClosesThem()
        {
            var phone = TestPhone.Start();
            // Lists each PopUpMessages shortcut with the title and message its resources give.
            var messages = new (Func<Task> Show, string Title, string Message)[]
            {
                (PopUpMessages.BillingSuccessful, "Credit Card Charged", "Purchase of the entered Credit Card was successful!"),
                (PopUpMessages.BillingUnsuccessful, "Purchase unsuccessful", "Purchase of the entered Credit Card has failed!"),
                (PopUpMessages.Exception, "Unhandled General Exception", "There was an Application Exception, please try your action again."),
                (PopUpMessages.NoInternet, "This device is not connected to the internet!", "Please make sure the device is connected to the internet and try again."),
                (PopUpMessages.MissingInfo, "Missing Information!", "Feedback or Description information missing..."),
                (PopUpMessages.FeedbackSent, "Feedback sent!", "Feedback has been sent successfully!"),
                (PopUpMessages.FeedbackFailed, "Unhandled General Exception", "There was an Application Exception, please try sending your feedback again."),
                (() => PopUpMessages.TestMessage("Test title", "Test message"), "Test title", "Test message"),
            };

            foreach (var message in messages)
            {
                var screen = Show(phone, message.Show);
                Assert.Contains("=== StandardPopup", screen);
                // Title and message sit on consecutive lines indented ten spaces, followed by OK
                // as element 1.
                Assert.Contains($"\n          {message.Title}\n          {message.Message}\n          [1] button: OK\n", screen);
                Assert.Contains("=== StartPage", phone.Run("tap 1"));
            }

            var plain = Show(phone, () => LanraNia.Core.UI.Popup.Helpers.PopupMessage.ShowMessage("Just this"));
            // After the header line, a popup with only a message shows just the message and OK.
            // The empty last item comes from the trailing newline.
            Assert.Equal(new[] { "          Just this", "          [1] button: OK", "" }, plain.Split('\n').Skip(1));
        }

        [Fact]
        public void PickerPopupReturnsTheTappedItemOrNothing()
        {
            var phone = TestPhone.Start();
            var picker = new PickerPopup("Pick one", new List<string> { "Red", "Green" });
            var screen = Show(phone, () => PopupNavigation.Instance.PushAsync(picker));
            Assert.Contains("Pick one", screen);
            // Close is element 3 after the two items, so Red is element 1 and Green is element 2.
            Assert.Contains("[3] button: Close", screen);

            phone.Run("tap 2");
            // Tapping an item sets Result and closes the popup.
            Assert.Equal("Green", picker.Result);
            Assert.False(picker.IsShowing);
            Assert.Contains("=== StartPage", phone.Screen());

            // With no title and a custom close text, no title line is shown, and closing leaves
            // Result unset.
            var untitled = new PickerPopup(null, new List<string> { "Red" }, "Never mind");
            screen = Show(phone, () => PopupNavigation.Instance.PushAsync(untitled));
            Assert.DoesNotContain("Pick one", screen);
            phone.Do("tap", "button: Never mind");
            Assert.Null(untitled.Result);
            Assert.Contains("=== StartPage", phone.Screen());
        }

        [Fact]
        public void CoreViewModelDrivesPopupsAdsAndBusyState()
        {
            var phone = TestPhone.Start();
            var model = new CoreViewModel();

            model.Busy("Saving track");
            var busy = Show(phone, () => { model.ShowBusyPopup(); return Task.CompletedTask; });
            Assert.Contains("=== BusyPopup", busy);
            // The busy popup shows the message from Busy followed by a busy indicator line.
            Assert.Contains("\n        Saving track\n        (busy)\n", busy);
            Assert.Contains("=== StartPage", Show(phone, () => { model.CloseBusyPopup(); return Task.CompletedTask; }));

            var test = Show(phone, () => { model.TestPopupCommand.Execute(null); return Task.CompletedTask; });
            Assert.Contains("This is a test popup message", test);
            Assert.Contains("=== StartPage", phone.Do("tap", "button: OK"));

            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.True(model.ShowAds);
            Assert.Equal(80, model.AdsHeight);
            Assert.Equal(new Thickness(0, 10), model.AdsMargin);
            model.ShowAds = false;
            // A fresh model also reads false, so the setting is not held per instance.
            Assert.False(new CoreViewModel().ShowAds);
            Assert.Equal(0, model.AdsHeight);
            Assert.Equal(new Thickness(0), model.AdsMargin);
            // One set raises three notifications, ShowAds first and then its two derived values.
            // These are 80 and (0, 10) while ads are shown, and 0 and 0 while they are hidden.
            Assert.Equal(new[] { "ShowAds", "AdsHeight", "AdsMargin" }, changed);

            var running = new TaskCompletionSource<bool>();
            // IsBusy stays true while the given task is pending and is cleared once it completes.
            var run = model.RunMethod(running.Task);
            Assert.True(model.IsBusy);
            running.SetResult(true);
            run.Wait();
            Assert.False(model.IsBusy);

            model.Busy("Loading");
            Assert.Equal("Loading", model.BusyMessage);
            model.NotBusy();
            Assert.False(model.IsBusy);
            // NotBusy resets the message to an empty string, not null.
            Assert.Equal("", model.BusyMessage);
        }

        [Fact]
        public void SwitchTakesItsOffColourFromABinding()
        {
            var control = new LanraNia.Core.UI.Controls.Switch { BindingContext = new { Colour = Color.Red } };
            control.SetBinding(LanraNia.Core.UI.Controls.Switch.OffColorProperty, "Colour");
            Assert.Equal(Color.Red, control.OffColor);
        }

        [Fact]
        public void EachExamplePopupOpensAndCloses()
        {
            var phone = TestPhone.Start();
            var calls = new (Action Call, string Page)[]
            {
                (ExamplePopupCall.ShowFirstPopup, "FirstPopupPage"),
                (ExamplePopupCall.ShowListViewPopup, "ListViewPage"),
                (ExamplePopupCall.ShowLoadingPopup, "LoadingPopupPage"),
                (ExamplePopupCall.ShowLoginPopup, "LoginPopupPage"),
                (ExamplePopupCall.ShowLoginSuccessPopup, "LoginSuccessPopupPage"),
                (ExamplePopupCall.ShowSystemOffsetPopup, "SystemOffsetPage"),
                (ExamplePopupCall.ShowUserAnimationPopup, "UserAnimationPage"),
            };

            foreach (var call in calls)
            {
                Assert.Contains($"=== {call.Page} ===", Show(phone, () => { call.Call(); return Task.CompletedTask; }));
                Assert.Contains("=== StartPage", phone.Do("tap", "button: Close"));
            }

            Show(phone, () => { ExamplePopupCall.ShowLoginPopup(); return Task.CompletedTask; });
            // The login popup's Login button opens the login success page.
            Assert.Contains("=== LoginSuccessPopupPage", phone.Do("tap", "button: Login"));
        }

        public class MySettings
        {
            public string Units { get; set; } = "m";
        }

        [Fact]
        public void SettingsStoreOneObject()
        {
            TestPhone.Start();
            // With nothing saved, GetData returns a default MySettings, so Units is "m".
            Assert.Equal("m", Settings.GetData<MySettings>().Units);

            Settings.SaveData(new MySettings { Units = "km" });
            Assert.Equal("km", Settings.GetData<MySettings>().Units);
            // The whole object is stored under the single Settings.SettingsKey in Preferences.
            Assert.True(Xamarin.Essentials.Preferences.ContainsKey(Settings.SettingsKey));

            Settings.SaveDataAsync(new MySettings { Units = "mi" }).Wait();
            Assert.Equal("mi", Settings.GetDataAsync<MySettings>().Result.Units);
        }

        [Fact]
        public void ImagesComeFromTheAppsResources()
        {
            var phone = TestPhone.Start();
            // 0x89 is the first byte of the PNG signature, so the stream holds the embedded
            // image's bytes.
            using (var stream = SharedImage.Current.GetStream("FishMarker.png"))
                Assert.Equal(0x89, stream.ReadByte());
            Assert.NotNull(Stream(SharedImage.Current.GetImageSource("InfoMarker.png")));

            phone.Run("open 2");
            var page = (ContentPage)phone.Top;
            // The History page's background is the first Image in the first Grid of its content.
            var background = page.Content.LogicalChildren.OfType<Grid>().First().Children.OfType<Image>().First();
            Assert.NotNull(Stream(background.Source));
            // With no source set and no service provider, the extension gives null.
            Assert.Null(new ImageResourceExtension().ProvideValue(null));
        }

        /// <summary>
        /// Casts to StreamImageSource and blocks on the stream task; any other source kind throws
        /// InvalidCastException.
        /// </summary>
        private static Stream Stream(ImageSource source) => ((StreamImageSource)source).Stream(CancellationToken.None).Result;
    }
}
