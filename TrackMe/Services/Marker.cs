/*
 * Describes a map marker with position, type, info text and image path, serialized with
 * Newtonsoft.Json. It also turns its MarkerType into a Google Maps icon. GetIcon chooses a loader
 * by platform: Android loads a bundled image by file name, iOS builds the icon from a stream, and
 * any other platform gets a red default pin. Only the Info, Camera and Fish types have their own
 * images; every other type falls back to that red pin.
 */
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using TrackMe.Models;
using Newtonsoft.Json;
using LanraNia.Core.UI.Helpers;

namespace TrackMe.Services
{
    public class Marker
    {
        public Position Position { get; set; }
        public MarkerType MarkerType { get; set; }
        public string Info { get; set; }
        public string ImagePath { get; set; }

        /// <summary>
        /// Left out of JSON because it is derived from MarkerType; each read calls GetIcon and
        /// builds a new descriptor.
        /// </summary>
        [JsonIgnore]
        public BitmapDescriptor Icon => GetIcon();

        public BitmapDescriptor GetIcon()
        {
            BitmapDescriptor bitmapDescriptor = null;

            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    bitmapDescriptor = GetAndroidIcon();
                    break;

                case Device.iOS:
                    bitmapDescriptor = GetiOSIcon();
                    break;
                default:
                    bitmapDescriptor = BitmapDescriptorFactory.DefaultMarker(Color.Red);
                    break;
            }

            return bitmapDescriptor;
        }

        public BitmapDescriptor GetAndroidIcon()
        {
            // Stays empty for types without an image, which the check below turns into the red
            // default pin.
            string image = string.Empty;
            switch (MarkerType)
            {
                case MarkerType.Info:
                    image = "InfoMarker.png";
                    break;
                case MarkerType.Camera:
                    image = "CameraMarker.png";
                    break;
                case MarkerType.Fish:
                    image = "FishMarker.png";
                    break;
                default:
                    break;
            }
            if (string.IsNullOrEmpty(image))
            {
                return BitmapDescriptorFactory.DefaultMarker(Color.Red);
            }

            return BitmapDescriptorFactory.FromBundle(image);
        }

        public BitmapDescriptor GetiOSIcon()
        {
            // Stays null for unlisted types, and a null stream returned by SharedImage.Current for
            // a listed type also ends in the red default pin.
            System.IO.Stream image = null;

            switch (MarkerType)
            {
                case MarkerType.Info:
                    image = SharedImage.Current.GetStream("InfoMarker.png");
                    break;
                case MarkerType.Camera:
                    image = SharedImage.Current.GetStream("CameraMarker.png");
                    break;
                case MarkerType.Fish:
                    image = SharedImage.Current.GetStream("FishMarker.png");
                    break;
                default:
                    break;
            }

            if (image == null)
            {
                return BitmapDescriptorFactory.DefaultMarker(Color.Red);
            }

            return BitmapDescriptorFactory.FromStream(image);
        }
    }
}
