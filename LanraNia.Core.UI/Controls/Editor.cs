/*
 * Adds a two-way bindable CursorColor property to the Forms Editor; it only stores the colour in
 * the bindable-property system and draws nothing itself.
 */
using Xamarin.Forms;
using Xamarin.Essentials;

namespace LanraNia.Core.UI.Controls
{
    public class Editor : Xamarin.Forms.Editor
    {
        public static readonly BindableProperty CursorColorProperty = BindableProperty.Create(nameof(CursorColor), typeof(Color), typeof(Editor), null, BindingMode.TwoWay);

        public Color CursorColor
        {
            set { SetValue(CursorColorProperty, value); }
            get { return (Color)GetValue(CursorColorProperty); }
        }
    }
}
