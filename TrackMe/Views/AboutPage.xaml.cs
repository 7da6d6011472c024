/*
 * Xamarin.Forms page code-behind; its constructor only loads the layout declared in XAML.
 */
using System.ComponentModel;
using Xamarin.Forms;
using TrackMe.ViewModels;

namespace TrackMe.Views
{
    [DesignTimeVisible(false)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
