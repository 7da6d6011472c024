using System;
using System.IO;
using System.Threading.Tasks;
using LanraNia.Core.Net.Utils;
using TrackMe.Models;
using TrackMe.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace TrackMe.Services
{
    /// <summary>
    /// Holds the outing being tracked, adds its markers and saves it to the history folder.
    /// </summary>
    public class TrackingService
    {
        public static TrackingService Current { get; } = new TrackingService();

        public static string HistoryFolder => Path.Combine(FileSystem.AppDataDirectory, "History");

        public TrackingSession TrackingSession { get; private set; }

        public GPSService GPS { get; } = new GPSService();

        public void Start(string description, MarkerType activity)
        {
            TrackingSession = new TrackingSession { Description = description, Activity = activity };
        }

        /// <summary>
        /// Saves the outing as a JSON file in the history folder and returns its path.
        /// </summary>
        public string Stop()
        {
            Directory.CreateDirectory(HistoryFolder);
            var path = Path.Combine(HistoryFolder, $"{TrackingSession.StartTime:yyyyMMdd-HHmmss-fff}.json");
            JsonFile.Create<TrackingSession>(path, TrackingSession);
            TrackingSession = null;
            return path;
        }

        public void AddMarker(MarkerType markerType, Position position, string info = null, string imagePath = null)
        {
            TrackingSession?.Markers.Add(new Marker { MarkerType = markerType, Position = position, Info = info, ImagePath = imagePath });
        }

        /// <summary>
        /// Adds an "Info", "Camera" or "Fish" marker at the current position and calls added
        /// once it is there; Info asks for its text first, Camera for a photo.
        /// </summary>
        public async Task SetMarker(string markerName, Action added)
        {
            if (TrackingSession == null || GPS.CurrentPosition == null)
                return;

            var position = GPS.CurrentPosition.Value;
            switch (markerName)
            {
                case "Info":
                    await Application.Current.MainPage.Navigation.PushModalAsync(new InfoMarkerPage(position, added), false);
                    return;

                case "Camera":
                    var photo = await MediaPicker.CapturePhotoAsync();
                    if (photo == null)
                        return;
                    AddMarker(MarkerType.Camera, position, imagePath: photo.FullPath);
                    break;

                case "Fish":
                    AddMarker(MarkerType.Fish, position);
                    break;

                default:
                    return;
            }

            added?.Invoke();
        }
    }
}
