/*
 * Xamarin.Forms page code-behind that loads its compiled XAML, then binds its controls to a newly
 * created FeedbackViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanraNia.Core.UI.ViewModels;
using LanraNia.Core.UI.Popup.Controls;

namespace LanraNia.Core.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : ContentPage
    {
        private FeedbackViewModel _viewModel;

        public FeedbackPage()
        {
            InitializeComponent();

            // The same view model instance is the binding source for the XAML and stays reachable
            // through the field.
            BindingContext = _viewModel = new FeedbackViewModel();
        }
    }
}
