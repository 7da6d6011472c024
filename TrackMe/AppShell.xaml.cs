/*
 * Builds the app shell from its compiled XAML markup, then starts loading the theme.
 */
using LanraNia.Core.UI.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackMe
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            // Not awaited, since a constructor cannot await, so construction returns without
            // waiting for the theme load.
            ThemeLoader.LoadThemeAsync(null);
        }
    }
}
