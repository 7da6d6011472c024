/*
 * Shows tracking markers on a Google map in one of two modes picked by the constructor: live
 * tracking from a GPS service, or replay of a saved tracking session. In live mode, GPS position
 * updates feed the view model and recenter the map while Follow is set, and the pins of the
 * current session are rebuilt whenever the view model signals a custom marker was added. In replay
 * mode, the marker and location buttons are hidden and every stored marker is drawn. In both
 * modes, clicking a labelled non-default pin asks the view model to show its details.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using TrackMe.Models;
using TrackMe.Services;
using TrackMe.ViewModels;

namespace TrackMe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : ContentPage
    {
        private MapViewModel m_ViewModel;

        /// <summary>
        /// Assigned only by the live-tracking constructor, so it stays null in replay mode.
        /// </summary>
        private GPSService m_GPS;

        public MapPage(GPSService gps)
        {
            InitializeComponent();

            BindingContext = m_ViewModel = new MapViewModel(gps);

            m_GPS = gps;

            // Subscribing before Follow is set means updates arriving in between move the view
            // model's position but not the map.
            m_GPS.PositionChanged += GPS_PositionChanged;

            LoadExistingPins();

            m_ViewModel.Follow = true;

            m_ViewModel.RefreshAfterCustomMarker += RefreshAfterCustomMarker;
        }

        public MapPage(TrackingSession trackingSession)
        {
            InitializeComponent();

            BindingContext = m_ViewModel = new MapViewModel(trackingSession);

            // Replay is read-only, so the controls for adding markers and for following the live
            // location are hidden.
            MarkerButtons.IsVisible = false;
            ActiveLocationButtons.IsVisible = false;
            LoadHistoryPins(trackingSession);
        }

        private void RefreshAfterCustomMarker(object sender, EventArgs e)
        {
            map.Pins.Clear();
            // LoadExistingPins subscribes again, so removing the handler first keeps one click
            // from running it twice.
            map.PinClicked -= Map_PinClicked;
            LoadExistingPins();
        }

        private void LoadHistoryPins(TrackingSession trackingSession)
        {
            // The pin work is queued on the UI thread, so the pins appear only after the
            // constructor has returned.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (trackingSession?.Markers.Count > 0)
                {
                    foreach (var marker in trackingSession.Markers)
                    {
                        // Unlike live mode, default markers are drawn too; a ZIndex of 100 keeps
                        // the typed markers above them.
                        map.Pins.Add(
                            new Pin()
                            {
                                Label = marker.MarkerType.ToString(),
                                Position = marker.Position,
                                Icon = marker.Icon,
                                ZIndex = marker.MarkerType == MarkerType.Default ? 0 : 100
                            }
                        );
                    }
                    // The ?. makes the result nullable, which is why it is null-checked, although
                    // the count test already guarantees a first marker.
                    var firstPosition = trackingSession?.Markers.FirstOrDefault().Position;
                    if (firstPosition != null)
                    {
                        map.MoveToRegion(
                            MapSpan.FromCenterAndRadius(
                                firstPosition.Value,
                                Distance.FromMeters(100)
                            )
                        );
                    }
                    map.PinClicked += Map_PinClicked;
                }
            });
        }

        private void LoadExistingPins()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var markers = TrackingService.Current?.TrackingSession?.Markers;
                if (markers?.Count > 0)
                {
                    foreach (var marker in markers)
                    {
                        // Live mode skips default markers, so only typed markers become pins.
                        if (marker.MarkerType != MarkerType.Default)
                        {
                            map.Pins.Add(
                                new Pin()
                                {
                                    Label = marker.MarkerType == MarkerType.Default ? "" : marker.MarkerType.ToString(),
                                    Position = marker.Position,
                                    Icon = marker.Icon,
                                    ZIndex = marker.MarkerType == MarkerType.Default ? 0 : 100
                                }
                            );
                        }
                    }
                    // The view centres on the newest marker with a 100 m radius, while replay
                    // centres on the first one.
                    var lastPosition = markers.LastOrDefault().Position;
                    map.MoveToRegion(
                        MapSpan.FromCenterAndRadius(
                            lastPosition,
                            Distance.FromMeters(100)
                        )
                    );
                    map.PinClicked += Map_PinClicked;
                }
            });
        }

        private void Map_PinClicked(object sender, Xamarin.Forms.GoogleMaps.PinClickedEventArgs e)
        {
            // Default pins in replay carry the label "Default"; clicking one blanks its label, so
            // later clicks on it also land in the else branch.
            if (e.Pin.Label != "" && e.Pin.Label != "Default")
            {
                m_ViewModel.ShowPinDetails(e.Pin);
            }
            else
            {
                e.Pin.Label = "";
            }
        }

        private void map_MapClicked(object sender, Xamarin.Forms.GoogleMaps.MapClickedEventArgs e)
        {
        }

        private void GPS_PositionChanged(object sender, Plugin.Geolocator.Abstractions.PositionEventArgs e)
        {
            // Converts the geolocator plugin's position into the map library's Position type.
            var position = new Position(e.Position.Latitude, e.Position.Longitude);

            m_ViewModel.CurrentPosition = position;

            if (m_ViewModel.Follow)
            {
                map.MoveToRegion(MapSpan.FromCenterAndRadius(position, Distance.FromMeters(100)));
            }
        }

        private void map_MapLongClicked(object sender, Xamarin.Forms.GoogleMaps.MapLongClickedEventArgs e)
        {
        }

        async void Fish_Clicked(object sender, EventArgs e)
        {
        }

        void Camera_Clicked(object sender, System.EventArgs e)
        {
        }

        void Info_Clicked(object sender, System.EventArgs e)
        {
        }
    }
}
