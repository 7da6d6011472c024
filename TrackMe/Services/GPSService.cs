/*
 * Wraps the Geolocator plugin's position stream for the app. StartListening subscribes and starts
 * the device listener once. Each fix is first stored as CurrentPosition and then forwarded through
 * PositionChanged, so subscribers can read CurrentPosition inside their handler. StopListening
 * undoes both steps.
 */
using System;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

namespace TrackMe.Services
{
    /// <summary>
    /// Listens to the device's GPS and passes each fix on.
    /// </summary>
    public class GPSService
    {
        public event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// Stays null until the first fix arrives, and keeps the last fix after listening stops.
        /// </summary>
        public Xamarin.Forms.GoogleMaps.Position? CurrentPosition { get; private set; }

        public bool IsListening => CrossGeolocator.Current.IsListening;

        public async Task StartListening()
        {
            // Returning early while listening prevents the handler from being attached twice.
            if (IsListening)
                return;

            CrossGeolocator.Current.PositionChanged += Geolocator_PositionChanged;
            // Reports at most one fix per 5 seconds and per 10 metres of movement, without
            // heading.
            await CrossGeolocator.Current.StartListeningAsync(TimeSpan.FromSeconds(5), 10, false);
        }

        public async Task StopListening()
        {
            CrossGeolocator.Current.PositionChanged -= Geolocator_PositionChanged;
            await CrossGeolocator.Current.StopListeningAsync();
        }

        private void Geolocator_PositionChanged(object sender, PositionEventArgs e)
        {
            // Set before the event is raised, so handlers never see a position older than the fix
            // that triggered them.
            CurrentPosition = new Xamarin.Forms.GoogleMaps.Position(e.Position.Latitude, e.Position.Longitude);
            PositionChanged?.Invoke(this, e);
        }
    }
}
