// Stand-in for Lottie.Forms (stubs/, see README): the package is not served here. AnimationView
// is a View that holds the properties the XAML sets and plays nothing.
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum AnimationSource { AssetOrBundle, Url, Json, Stream, EmbeddedResource }

    public enum RepeatMode { Restart, Reverse }

    public class AnimationView : View
    {
        public object Animation { get; set; }
        public AnimationSource AnimationSource { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; }
        public bool CacheComposition { get; set; }
        public bool AutoPlay { get; set; }
    }
}
