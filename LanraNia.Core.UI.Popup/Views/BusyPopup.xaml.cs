/*
 * A popup page that builds its compiled XAML layout and, through Close, asks the shared popup
 * navigation instance to pop with animation enabled.
 */
using LanraNia.Core.UI.Popup.Enums;
using LanraNia.Core.UI.Popup.Pages;
using LanraNia.Core.UI.Popup.Services;

using Xamarin.Forms.Xaml;

namespace LanraNia.Core.UI.Popup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusyPopup : PopupPage
    {
        public BusyPopup()
        {
            InitializeComponent();
        }

        public void Close()
        {
            PopupNavigation.Instance
                .PopAsync(true);
        }
    }
}
