using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackMe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackingPage : ContentPage
    {
        public TrackingPage()
        {
            // Builds the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
