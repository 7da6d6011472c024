/*
 * Animates a popup's appearing and disappearing. Appearing sets the content's starting scale, and
 * the page's opacity when fading is on, then runs the scale and the fade together. Disappearing
 * runs them from wherever they are. Both return one task that ends when every part has finished,
 * so the navigation can await the whole animation.
 */
using System.Threading.Tasks;

using LanraNia.Core.UI.Popup.Enums;
using LanraNia.Core.UI.Popup.Pages;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Popup.Animations
{
    /// <summary>
    /// Scales the popup's content in from ScaleIn and out to ScaleOut; with HasBackgroundAnimation
    /// the whole page fades in and out with it.
    /// </summary>
    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Center;
        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Center;
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.SinOut;
        public Easing EasingOut { get; set; } = Easing.SinIn;
        public bool HasBackgroundAnimation { get; set; } = true;

        public Task Appearing(PopupPage page)
        {
            // Setting the start values before animating avoids a visible jump. With the defaults,
            // the content grows from 0.8 to 1 over 200 ms while the page fades from 0 to 1.
            page.Content.Scale = ScaleIn;
            if (HasBackgroundAnimation)
                page.Opacity = 0;

            // Task.CompletedTask stands in for the fade when it is off, so WhenAll still waits
            // only on the scale.
            return Task.WhenAll(
                page.Content.ScaleTo(1, DurationIn, EasingIn),
                HasBackgroundAnimation ? page.FadeTo(1, DurationIn, EasingIn) : Task.CompletedTask);
        }

        public Task Disappearing(PopupPage page)
        {
            // Nothing resets the content's scale here; it stays at ScaleOut until the next
            // Appearing sets it back to ScaleIn.
            return Task.WhenAll(
                page.Content.ScaleTo(ScaleOut, DurationOut, EasingOut),
                HasBackgroundAnimation ? page.FadeTo(0, DurationOut, EasingOut) : Task.CompletedTask);
        }
    }
}
