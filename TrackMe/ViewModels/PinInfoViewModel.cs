/*
 * Exposes one marker's details for display. The icon is derived from its type, and the info text
 * and photo come with flags the view can use to hide missing parts. The location is formatted to
 * six decimal places.
 */
using System.Windows.Input;
using LanraNia.Core.UI.Helpers;
using LanraNia.Core.UI.ViewModels;
using TrackMe.Models;
using TrackMe.Services;
using Xamarin.Forms;

namespace TrackMe.ViewModels
{
    /// <summary>
    /// The details of one marker: its icon, info text, photo and position.
    /// </summary>
    public class PinInfoViewModel : CoreViewModel
    {
        private readonly Marker _Marker;

        public PinInfoViewModel(Marker marker)
        {
            _Marker = marker;
        }

        /// <summary>
        /// The image name is built from the type, so a Camera marker loads "CameraMarker.png".
        /// </summary>
        public ImageSource MarkerIcon => SharedImage.Current.GetImageSource(_Marker.MarkerType + "Marker.png");

        public bool HasInfoText => !string.IsNullOrEmpty(_Marker.Info);

        public string InfoText => _Marker.Info;

        public bool HasPhoto => !string.IsNullOrEmpty(_Marker.ImagePath);

        /// <summary>
        /// Null when there is no path, matching HasPhoto being false.
        /// </summary>
        public ImageSource Photo => HasPhoto ? ImageSource.FromFile(_Marker.ImagePath) : null;

        /// <summary>
        /// For example, latitude 52.5 and longitude 13.4 give "52.500000, 13.400000".
        /// </summary>
        public string Location => $"{_Marker.Position.Latitude:0.000000}, {_Marker.Position.Longitude:0.000000}";

        public ICommand CloseCommand => new Command(async () => await Application.Current.MainPage.Navigation.PopModalAsync(false));
    }
}
