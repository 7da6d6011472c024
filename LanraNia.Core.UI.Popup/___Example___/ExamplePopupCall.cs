/*
 * Provides static helpers that each create a new example popup page and hand it to the shared
 * PopupNavigation.Instance through PushAsync, passing true as the second argument in every call.
 */
using System;

using LanraNia.Core.UI.Popup.___Example___.View;
using LanraNia.Core.UI.Popup.Services;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Popup.___Example___
{
    public class ExamplePopupCall
    {
        /// <summary>
        /// Because these methods are async void, callers cannot await them or learn when the push
        /// finishes, and an exception from PushAsync is not returned to the caller but raised on
        /// the captured context.
        /// </summary>
        public static async void ShowFirstPopup()
        {
            // A fresh page is built on every call, since the class keeps no state between calls.
            var popup = new FirstPopupPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static async void ShowListViewPopup()
        {
            var popup = new ListViewPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static async void ShowLoadingPopup()
        {
            var popup = new LoadingPopupPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static async void ShowLoginPopup()
        {
            var popup = new LoginPopupPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static async void ShowLoginSuccessPopup()
        {
            var popup = new LoginSuccessPopupPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static async void ShowSystemOffsetPopup()
        {
            var popup = new SystemOffsetPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }

        public static async void ShowUserAnimationPopup()
        {
            var popup = new UserAnimationPage();
            await PopupNavigation.Instance.PushAsync(popup, true);
        }
    }
}
