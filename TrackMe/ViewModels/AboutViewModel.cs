using LanraNia.Core.UI.ViewModels;
using TrackMe.Resources;

namespace TrackMe.ViewModels
{
    /// <summary>
    /// The About page shows AppName and Version from CoreViewModel.
    /// </summary>
    public class AboutViewModel : CoreViewModel
    {
        public AboutViewModel()
        {
            Title = OutingTracker.AboutPage_Title;
        }
    }
}
