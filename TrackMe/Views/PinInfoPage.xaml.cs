/*
 * Shows one marker's details by binding the compiled XAML page to a view model built from that
 * marker.
 */
using TrackMe.Services;
using TrackMe.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackMe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinInfoPage : ContentPage
    {
        private PinInfoViewModel m_ViewModel = null;

        public PinInfoPage(Marker marker)
        {
            InitializeComponent();
            // The field and the binding context hold the same view model instance.
            BindingContext = m_ViewModel = new PinInfoViewModel(marker);
        }
    }
}
