/*
 * Shows a popup with a message, an optional title area and one button whose close handler removes
 * the top popup from the popup navigation stack.
 */
using System.Threading.Tasks;

using LanraNia.Core.UI.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanraNia.Core.UI.Popup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandardPopup : Pages.PopupPage
    {
        public StandardPopup(string message, string title = null, string buttonText = null)
        {
            InitializeComponent();

            // A null or empty title hides the whole title area instead of showing an empty
            // heading.
            if (!string.IsNullOrEmpty(title))
            {
                popupTitle.Text = title;
                popupTitleArea.IsVisible = true;
            }
            else
            {
                popupTitleArea.IsVisible = false;
            }

            // Null or empty button text falls back to "OK".
            if(!string.IsNullOrEmpty(buttonText))
            {
                popupButton.Text = buttonText;
            }
            else
            {
                popupButton.Text = "OK";
            }

            popupMessage.Text = message;
        }

        async void OnClose(object sender, System.EventArgs e)
        {
            // Pops whichever popup is on top of the stack, with animation enabled.
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Fades the content to full opacity over FadeTo's default 250 ms.
        /// </summary>
        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1);
        }
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1);
        }
    }
}
