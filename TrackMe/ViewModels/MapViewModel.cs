/*
 * Backs the map for either the outing being tracked or a saved one, depending on the constructor.
 * Session resolves to the saved outing if one was given and otherwise to the live one in
 * TrackingService, so pin lookups work in both modes. Markers set from this map go through
 * TrackingService, and RefreshAfterCustomMarker tells the view to redraw after one is added.
 */
using System;
using System.Linq;
using System.Windows.Input;
using LanraNia.Core.UI.ViewModels;
using TrackMe.Services;
using TrackMe.Views;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace TrackMe.ViewModels
{
    /// <summary>
    /// The map of the outing being tracked (live GPS) or of a saved one.
    /// </summary>
    public class MapViewModel : CoreViewModel
    {
        private readonly TrackingSession _HistorySession;
        private bool _Follow;
        private MapType _MapType = MapType.Street;

        public event EventHandler RefreshAfterCustomMarker;

        /// <summary>
        /// Live mode copies only the last known position; later fixes do not update CurrentPosition
        /// here.
        /// </summary>
        public MapViewModel(GPSService gps)
        {
            CurrentPosition = gps.CurrentPosition;
        }

        public MapViewModel(TrackingSession trackingSession)
        {
            _HistorySession = trackingSession;
        }

        /// <summary>
        /// Read at each use rather than stored, so the live mode sees whatever outing is current,
        /// or null after it stops.
        /// </summary>
        private TrackingSession Session => _HistorySession ?? TrackingService.Current.TrackingSession;

        public Position? CurrentPosition { get; set; }

        public MapType MapType
        {
            get { return _MapType; }
            set { SetProperty(ref _MapType, value); }
        }

        public bool Follow
        {
            get { return _Follow; }
            set
            {
                // NotFollow is raised after every set, even when the value is unchanged.
                SetProperty(ref _Follow, value);
                OnPropertyChanged(nameof(NotFollow));
            }
        }

        public bool NotFollow => !Follow;

        public ICommand ToggleFollowCommand => new Command(() => Follow = !Follow);

        /// <summary>
        /// Raises RefreshAfterCustomMarker only once a marker is actually added. For an Info
        /// marker, that happens when its page's Done runs.
        /// </summary>
        public ICommand SetMarkerCommand => new Command<string>(async marker =>
            await TrackingService.Current.SetMarker(marker, () => RefreshAfterCustomMarker?.Invoke(this, EventArgs.Empty)));

        public ICommand BackCommand => new Command(async () => await Application.Current.MainPage.Navigation.PopModalAsync(false));

        /// <summary>
        /// Opens the details of the marker that the pin stands for.
        /// </summary>
        public async void ShowPinDetails(Pin pin)
        {
            // A pin is matched by its label equal to the marker type's name, such as "Fish", and
            // by exact position. When several markers match, the last recorded one is used.
            var marker = Session?.Markers.LastOrDefault(m => m.MarkerType.ToString() == pin.Label && m.Position.Equals(pin.Position));
            if (marker != null)
                await Application.Current.MainPage.Navigation.PushModalAsync(new PinInfoPage(marker), false);
        }
    }
}
