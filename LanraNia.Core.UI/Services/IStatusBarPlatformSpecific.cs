/*
 * Declares a single operation that sets the status bar colour from a Xamarin.Forms Color.
 */
using Xamarin.Forms;

namespace LanraNia.Core.UI.Services
{
    public interface IStatusBarPlatformSpecific
    {
        void SetStatusBarColor(Color color);
    }
}
