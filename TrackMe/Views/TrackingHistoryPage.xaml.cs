/*
 * Page that makes its own history view model its binding context and asks it to reload the history
 * each time the page appears.
 */
using TrackMe.ViewModels;
using TrackMe.Models;
using System.ComponentModel.Design;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackMe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackingHistoryPage : ContentPage
    {
        private TrackingHistoryViewModel m_ViewModel;
        public TrackingHistoryPage()
        {
            InitializeComponent();
            BindingContext = m_ViewModel = new TrackingHistoryViewModel();
        }

        protected override void OnAppearing()
        {
            // Called on every appearance rather than once in the constructor, so returning to the
            // page reloads the history.
            m_ViewModel.LoadHistory();

            base.OnAppearing();
        }
    }
}
