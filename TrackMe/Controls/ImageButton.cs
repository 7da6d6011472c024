/*
 * Extends the Forms image button with long-press haptic feedback on each click and with a bindable
 * Active flag. While Active is true, the border shows ActiveColor; otherwise it is transparent.
 * Each property-changed callback recomputes BorderColor from the current pair of values, so
 * setting Active and ActiveColor in either order gives the same final border.
 */
using System;
using TrackMe.Helpers;
using Xamarin.Forms;
using XF = Xamarin.Forms;

namespace TrackMe.Controls
{
    public class ImageButton : XF.ImageButton
    {
        public ImageButton()
        {
            Clicked += ImageButton_Clicked;
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            VibrationHelper.HapticFeedback(Xamarin.Essentials.HapticFeedbackType.LongPress);
        }

        /// <summary>
        /// Defaults to Transparent, so an active button with no color set still shows no visible
        /// border.
        /// </summary>
        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(
                                                                      propertyName: "ActiveColor",
                                                                      returnType: typeof(Color),
                                                                      declaringType: typeof(ImageButton),
                                                                      defaultValue: Color.Transparent,
                                                                      propertyChanged: OnActiveColorChanged);

        /// <summary>
        /// Defaults to false, and the default does not count as a change, so OnActiveChanged does
        /// not run at construction and BorderColor stays as set elsewhere until Active first
        /// changes.
        /// </summary>
        public static readonly BindableProperty ActiveProperty = BindableProperty.Create(
                                                                      propertyName: "Active",
                                                                      returnType: typeof(bool),
                                                                      declaringType: typeof(ImageButton),
                                                                      defaultValue: false,
                                                                      propertyChanged: OnActiveChanged);

        public Color ActiveColor
        {
            get { return (Color)GetValue(ActiveColorProperty); }
            set { SetValue(ActiveColorProperty, value); }
        }

        public bool Active
        {
            get { return (bool)GetValue(ActiveProperty); }
            set { SetValue(ActiveProperty, value); }
        }

        private static void OnActiveColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (ImageButton)bindable;

            if (newValue != null)
            {
                // Reads Active rather than trusting the color change alone, so an inactive button
                // keeps a transparent border: setting ActiveColor to Red while Active is false
                // gives Transparent, and a later Active=true gives Red.
                if (button.Active)
                {
                    button.BorderColor = (Color)newValue;
                }
                else
                {
                    button.BorderColor = Color.Transparent;
                }
            }
        }

        private static void OnActiveChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (ImageButton)bindable;

            if (newValue != null)
            {
                // Active already holds newValue when this callback runs, so the border follows the
                // flag just set.
                if (button.Active)
                {
                    button.BorderColor = button.ActiveColor;
                }
                else
                {
                    button.BorderColor = Color.Transparent;
                }
            }
        }
    }
}
