// Stand-in for Xamarin.Forms.GoogleMaps (stubs/, see README): the package is not served here. The
// Map draws nothing; it keeps its pins and region for the host to print, and the host raises
// PinClicked.
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Xamarin.Forms.GoogleMaps
{
    public enum MapType { Street, Satellite, Hybrid, None }

    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public override string ToString() => $"{Latitude}, {Longitude}";
    }

    public struct Distance
    {
        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public class BitmapDescriptor
    {
        internal BitmapDescriptor()
        {
        }
    }

    public static class BitmapDescriptorFactory
    {
        /// <summary>
        /// Each factory ignores its argument and returns an empty descriptor, so no pin has an
        /// image.
        /// </summary>
        public static BitmapDescriptor DefaultMarker(Color color) => new BitmapDescriptor();

        public static BitmapDescriptor FromBundle(string bundleName) => new BitmapDescriptor();

        public static BitmapDescriptor FromStream(Stream stream) => new BitmapDescriptor();
    }

    public class Pin
    {
        public string Label { get; set; }
        public Position Position { get; set; }
        public BitmapDescriptor Icon { get; set; }
        public int ZIndex { get; set; }
    }

    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }
    }

    public class MapClickedEventArgs : EventArgs
    {
    }

    public class MapLongClickedEventArgs : EventArgs
    {
    }

    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty = BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

        public MapType MapType
        {
            get { return (MapType)GetValue(MapTypeProperty); }
            set { SetValue(MapTypeProperty, value); }
        }

        public bool IsShowingUser { get; set; }

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public MapSpan VisibleRegion { get; private set; }

        /// <summary>
        /// No code here raises MapClicked or MapLongClicked.
        /// </summary>
        public event EventHandler<MapClickedEventArgs> MapClicked;
        public event EventHandler<MapLongClickedEventArgs> MapLongClicked;
        public event EventHandler<PinClickedEventArgs> PinClicked;

        /// <summary>
        /// The region changes at once and only here; animate is ignored, and VisibleRegion stays
        /// null until the first call.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            VisibleRegion = mapSpan;
        }

        public void SendPinClicked(Pin pin) => PinClicked?.Invoke(this, new PinClickedEventArgs(pin));
    }
}
