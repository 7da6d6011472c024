/*
 * Hosts a Xamarin.Forms page bound to a TrackingViewModel, enables or disables the view model's
 * activity buttons as an entry's text turns blank or non-blank, and blocks back navigation while
 * tracking is active.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TrackMe.ViewModels;
using LanraNia.Core.UI;
using LanraNia.Core.UI.Services;

namespace TrackMe.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TrackingPage : ContentPage
    {
		private TrackingViewModel m_ViewModel;

		public TrackingPage (bool isQuickTrack = false)
        {
            InitializeComponent();

            // The same instance is kept in the field so that the event handlers below can reach
            // it.
            BindingContext = m_ViewModel = new TrackingViewModel(isQuickTrack);
        }

		void Entry_TextChanged(object sender, TextChangedEventArgs e)
		{
            // Whitespace-only text such as "  " counts as blank, so the buttons stay disabled.
            if(!m_ViewModel.EnableActivityButtons && !string.IsNullOrEmpty(e.NewTextValue) && !string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                m_ViewModel.EnableActivityButtons = true;
            }
            else if(m_ViewModel.EnableActivityButtons)
            {
                if(string.IsNullOrEmpty(e.NewTextValue) || string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    m_ViewModel.EnableActivityButtons = false;
                }
            }
		}

        protected override bool OnBackButtonPressed()
        {
            if (!m_ViewModel.IsTracking)
            {
                Application.Current.MainPage.Navigation.PopAsync(false);
            }

            // Returning true always consumes the back press. The page pops itself, without
            // animation, only when not tracking.
            return true;
        }
	}
}
