// Stand-in for Plugin.Geolocator (stubs/, see README): the GPS receiver. Fixes come from the
// host's `gps LAT LON` command through ReportPosition and are raised only while listening.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public interface IGeolocator
    {
        bool IsListening { get; }
        event EventHandler<PositionEventArgs> PositionChanged;
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false);
        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    public class Geolocator : IGeolocator
    {
        public bool IsListening { get; private set; }

        public event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// minimumTime, minimumDistance and includeHeading are ignored, so every fix reported while
        /// listening is raised; the real plugin hands them to the platform to space out its
        /// updates.
        /// </summary>
        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false)
        {
            IsListening = true;
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            IsListening = false;
            return Task.FromResult(true);
        }

        /// <summary>
        /// A fix from the receiver; dropped while nobody listens.
        /// </summary>
        public void ReportPosition(double latitude, double longitude)
        {
            if (IsListening)
                PositionChanged?.Invoke(this, new PositionEventArgs(new Position(latitude, longitude)));
        }
    }

    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new Geolocator();
    }
}
