using System.Linq;
using System.Threading.Tasks;

using LanraNia.Core.UI.Popup.Pages;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Popup.Services
{
    /// <summary>
    /// Shows popups on the modal stack of the application's main page.
    /// </summary>
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            await Navigation.PushModalAsync(page, false);

            if (animate)
            {
                if (page.Animation != null)
                    await page.Animation.Appearing(page);

                await page.AppearingAnimationEndAsync();
            }
        }

        /// <summary>
        /// Takes the top popup off; does nothing when the top page is not a popup.
        /// </summary>
        public async Task PopAsync(bool animate = true)
        {
            if (!(Navigation.ModalStack.LastOrDefault() is PopupPage page))
                return;

            if (animate)
            {
                await page.DisappearingAnimationBeginAsync();

                if (page.Animation != null)
                    await page.Animation.Disappearing(page);
            }

            await Navigation.PopModalAsync(false);
        }
    }
}
