using Xamarin.Essentials;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Controls
{
    /// <summary>
    /// Switch with an OffColor property.
    /// </summary>
    public class Switch : Xamarin.Forms.Switch
    {
        public static readonly BindableProperty OffColorProperty = BindableProperty.Create(nameof(OffColor), typeof(Color), typeof(Switch), null, BindingMode.TwoWay);

        /// <summary>
        /// This is an auto-property, so values set here are not written to OffColorProperty.
        /// </summary>
        public Color OffColor { set; get; }
    }
}
