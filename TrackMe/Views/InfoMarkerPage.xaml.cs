/*
 * Builds an InfoMarkerViewModel from a map position and callback, binds it to the page, and routes
 * back-button presses to its Close.
 */
using System;
using TrackMe.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace TrackMe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoMarkerPage : ContentPage
    {
        private InfoMarkerViewModel m_ViewModel;

        /*************************************************************/
        public InfoMarkerPage(Xamarin.Forms.GoogleMaps.Position pos, Action actionResult)
        {
            InitializeComponent();
            // Kept in a field as well, so OnBackButtonPressed can reach it without casting
            // BindingContext.
            BindingContext = m_ViewModel = new InfoMarkerViewModel(pos, actionResult);
        }

        /*************************************************************/
        protected override bool OnBackButtonPressed()
        {
            m_ViewModel.Close();
            // True marks the press as handled, so default back navigation is skipped.
            return true;
        }
    }
}
