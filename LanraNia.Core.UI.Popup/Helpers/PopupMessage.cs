using System.Threading.Tasks;

using LanraNia.Core.UI.Popup.Services;
using LanraNia.Core.UI.Popup.Views;

namespace LanraNia.Core.UI.Popup.Helpers
{
    public static class PopupMessage
    {
        /// <summary>
        /// Shows a StandardPopup; returns once it is shown, not when it is closed.
        /// </summary>
        public static Task ShowMessage(string message, string title = null, string buttonText = null)
        {
            return PopupNavigation.Instance.PushAsync(new StandardPopup(message, title, buttonText), true);
        }
    }
}
