/*
 * Adds a two-way bindable OffColor property to the Forms Switch; it only stores the colour in the
 * bindable-property system and draws nothing itself.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Controls
{
    public class Switch : Xamarin.Forms.Switch
    {
        public static readonly BindableProperty OffColorProperty = BindableProperty.Create(nameof(OffColor), typeof(Color), typeof(Switch), null, BindingMode.TwoWay);

        public Color OffColor
        {
            set { SetValue(OffColorProperty, value); }
            get { return (Color)GetValue(OffColorProperty); }
        }
    }
}
