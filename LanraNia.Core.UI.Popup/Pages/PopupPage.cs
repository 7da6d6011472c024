using System.Threading.Tasks;

using LanraNia.Core.UI.Popup.Animations;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Popup.Pages
{
    /// <summary>
    /// A page shown over the current one by PopupNavigation, with an optional animation.
    /// </summary>
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }

        /// <summary>
        /// Kept for the XAML that sets it.
        /// </summary>
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        public PopupPage()
        {
            BackgroundColor = Color.FromHex("#80000000");
        }

        /// <summary>
        /// Called by the navigation after the appearing animation.
        /// </summary>
        protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;

        /// <summary>
        /// Called by the navigation before the disappearing animation.
        /// </summary>
        protected virtual Task OnDisappearingAnimationBeginAsync() => Task.CompletedTask;

        internal Task AppearingAnimationEndAsync() => OnAppearingAnimationEndAsync();

        internal Task DisappearingAnimationBeginAsync() => OnDisappearingAnimationBeginAsync();
    }
}
