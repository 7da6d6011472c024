using Xamarin.Forms;

namespace LanraNia.Core.UI.Controls
{
    /// <summary>
    /// Image with a bindable tint colour for platform renderers to read.
    /// </summary>
    public class TintedImage : Image
    {
        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintedImage), Color.Default);

        public Color TintColor
        {
            set { SetValue(TintColorProperty, value); }
            get { return (Color)GetValue(TintColorProperty); }
        }
    }
}
