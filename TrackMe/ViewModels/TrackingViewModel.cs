/*
 * Drives the tracking page through its steps. In the normal mode the user types a description and
 * picks an activity, which enables Start. In quick mode Start is enabled at once. Start opens an
 * outing in TrackingService, subscribes to GPS fixes and starts listening, and each fix is
 * recorded as a Default marker and shown as text. Stop unsubscribes and stops the GPS, then saves;
 * if saving throws, a message is shown and the page stays in tracking state.
 */
using System;
using System.Windows.Input;
using LanraNia.Core.UI.Services;
using LanraNia.Core.UI.ViewModels;
using Plugin.Geolocator.Abstractions;
using TrackMe.Models;
using TrackMe.Services;
using TrackMe.Views;
using Xamarin.Forms;

namespace TrackMe.ViewModels
{
    /// <summary>
    /// The tracking page: description and activity first (skipped in quick-track mode), then
    /// start, markers, map and stop.
    /// </summary>
    public class TrackingViewModel : CoreViewModel
    {
        private readonly TrackingService _Tracking = TrackingService.Current;
        private string _TrackingDescription;
        private string _LocationData;
        private MarkerType _Activity;
        private bool _ShowTrackingDescriptionField;
        private bool _ShowDescriptionLabel;
        private bool _EnableActivityButtons;
        private bool _EnableTracking;
        private bool _IsTracking;

        /// <summary>
        /// Quick mode hides the description field and allows tracking without picking an activity.
        /// </summary>
        public TrackingViewModel(bool isQuickTrack)
        {
            ShowTrackingDescriptionField = !isQuickTrack;
            EnableTracking = isQuickTrack;
        }

        #region Bound state
        public string TrackingDescription
        {
            get { return _TrackingDescription; }
            set { SetProperty(ref _TrackingDescription, value); }
        }

        public string LocationData
        {
            get { return _LocationData; }
            set { SetProperty(ref _LocationData, value); }
        }

        public bool ShowTrackingDescriptionField
        {
            get { return _ShowTrackingDescriptionField; }
            set { SetProperty(ref _ShowTrackingDescriptionField, value); }
        }

        public bool ShowDescriptionLabel
        {
            get { return _ShowDescriptionLabel; }
            set { SetProperty(ref _ShowDescriptionLabel, value); }
        }

        public bool EnableActivityButtons
        {
            get { return _EnableActivityButtons; }
            set { SetProperty(ref _EnableActivityButtons, value); }
        }

        public bool EnableTracking
        {
            get { return _EnableTracking; }
            set { SetProperty(ref _EnableTracking, value); }
        }

        public bool IsTracking
        {
            get { return _IsTracking; }
            set
            {
                SetProperty(ref _IsTracking, value);
                OnPropertyChanged(nameof(NotTracking));
            }
        }

        public bool NotTracking => !IsTracking;

        public MarkerType Activity
        {
            get { return _Activity; }
            set
            {
                // The four flags below are derived from Activity, so each is raised here for the
                // buttons to update.
                SetProperty(ref _Activity, value);
                OnPropertyChanged(nameof(WalkActive));
                OnPropertyChanged(nameof(CarActive));
                OnPropertyChanged(nameof(BikeActive));
                OnPropertyChanged(nameof(BoatActive));
            }
        }

        public bool WalkActive => Activity == MarkerType.Walk;
        public bool CarActive => Activity == MarkerType.Car;
        public bool BikeActive => Activity == MarkerType.Bike;
        public bool BoatActive => Activity == MarkerType.Boat;
        #endregion

        #region Commands
        public ICommand TrackingActivityCommand => new Command<string>(activity =>
        {
            // The command parameter must be a MarkerType name such as "Walk"; Enum.Parse throws on
            // any other string.
            Activity = (MarkerType)Enum.Parse(typeof(MarkerType), activity);
            EnableTracking = true;
        });

        public ICommand StartTrackingCommand => new Command(async () =>
        {
            // The session is opened before fixes are subscribed to, so AddMarker has a session for
            // the very first fix.
            _Tracking.Start(TrackingDescription, Activity);
            _Tracking.GPS.PositionChanged += GPS_PositionChanged;
            ShowTrackingDescriptionField = false;
            // The description label is shown only when a description was typed; whitespace alone
            // counts as none.
            ShowDescriptionLabel = !string.IsNullOrWhiteSpace(TrackingDescription);
            EnableActivityButtons = false;
            IsTracking = true;
            // Listening starts last, after the handler is attached, so no early fix is missed.
            await _Tracking.GPS.StartListening();
        });

        public ICommand StopTrackingCommand => new Command(async () =>
        {
            // GPS stops before saving, so no marker is added to the outing while it is written.
            _Tracking.GPS.PositionChanged -= GPS_PositionChanged;
            await _Tracking.GPS.StopListening();
            try
            {
                _Tracking.Stop();
            }
            catch (Exception)
            {
                // Not saved: the outing stays open, so Stop can be tapped again.
                await PopUpMessages.Exception();
                return;
            }
            // Reached only after a successful save.
            IsTracking = false;
        });

        /// <summary>
        /// Passes no callback, since this page has no map to refresh.
        /// </summary>
        public ICommand SetMarkerCommand => new Command<string>(async marker => await _Tracking.SetMarker(marker, null));

        public ICommand ShowMapCommand => new Command(async () =>
            await Application.Current.MainPage.Navigation.PushModalAsync(new MapPage(_Tracking.GPS), false));
        #endregion

        private void GPS_PositionChanged(object sender, PositionEventArgs e)
        {
            // Value is safe to read here because GPSService sets CurrentPosition before raising
            // the event.
            var position = _Tracking.GPS.CurrentPosition.Value;
            _Tracking.AddMarker(MarkerType.Default, position);
            // Shows six decimals, for example "52.500000, 13.400000".
            LocationData = $"{position.Latitude:0.000000}, {position.Longitude:0.000000}";
        }
    }
}
