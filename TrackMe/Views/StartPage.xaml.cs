/*
 * Start screen with two tap handlers, each giving long-press haptic feedback and then opening a
 * TrackingPage modally without animation. Quick tracking passes true to the TrackingPage
 * constructor, normal tracking passes false.
 */
using System;
using TrackMe.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackMe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartPage : ContentPage
    {
        public StartPage()
        {
            InitializeComponent();
        }

        private async void QuickTrack_Tapped(object sender, EventArgs e)
        {
            VibrationHelper.HapticFeedback(Xamarin.Essentials.HapticFeedbackType.LongPress);
            // The modal is pushed on the application's current main page navigation, not this
            // page's own, and false turns off the transition animation.
            await Application.Current.MainPage.Navigation.PushModalAsync(new TrackingPage(true), false);
        }

        private async void Track_Tapped(object sender, EventArgs e)
        {
            VibrationHelper.HapticFeedback(Xamarin.Essentials.HapticFeedbackType.LongPress);
            await Application.Current.MainPage.Navigation.PushModalAsync(new TrackingPage(false), false);
        }
    }
}
