using System;
using LanraNia.Core.UI.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackMe
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            // TrackMe holds the marker images that SharedImage serves.
            SharedImage.Init();

            InitializeComponent();

            // FeedbackViewModel sends this id with every feedback.
            if (string.IsNullOrEmpty(Preferences.Get("GeneratedDeviceId", string.Empty)))
                Preferences.Set("GeneratedDeviceId", Guid.NewGuid().ToString());

            MainPage = new AppShell();
        }
    }
}
