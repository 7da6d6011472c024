using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanraNia.Core.UI.Popup.Pages;
using LanraNia.Core.UI.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanraNia.Core.UI.Popup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickerPopup : PopupPage
    {
        // The exposed object that is set when an item is selected.
        object _Result { get; set; }
        /// <summary>
        /// Set true at construction, before the popup is pushed, and false only after a pop
        /// completes.
        /// </summary>
        public bool IsShowing;

        /// <summary>
        /// Create a Popup picker with the specified title and options and optionally a different text for the close button.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="itemSource"></param>
        /// <param name="buttonText"></param>
        public PickerPopup(string title, IList itemSource, string buttonText = null)
        {
            InitializeComponent();

            // A null or empty title hides the whole title area, separator line included, instead
            // of leaving a blank header.
            if (!string.IsNullOrEmpty(title))
            {
                popupTitle.Text = title;
                popupTitleArea.IsVisible = true;
            }
            else
                popupTitleArea.IsVisible = false;

            // A null or empty buttonText falls back to "Close".
            if (!string.IsNullOrEmpty(buttonText))
                popupButton.Text = buttonText;
            else
                popupButton.Text = "Close";

            // Items render through a Label bound to "{Binding .}", so each entry shows its own
            // ToString() text.
            popupListView.ItemsSource = itemSource;
            IsShowing = true;
        }

        /// <summary>
        /// Create a Popup picker with the specified title and options taken from any enumerable source.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="itemSource"></param>
        /// <param name="buttonText"></param>
        public PickerPopup(string title, IEnumerable itemSource, string buttonText = null)
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(title))
            {
                popupTitle.Text = title;
                popupTitleArea.IsVisible = true;
            }
            else
                popupTitleArea.IsVisible = false;

            if (!string.IsNullOrEmpty(buttonText))
                popupButton.Text = buttonText;
            else
                popupButton.Text = "Close";

            popupListView.ItemsSource = itemSource;
            IsShowing = true;
        }

        /// <summary>
        /// Returns the item that has been selected as an object.
        /// </summary>
        public object Result
        {
            get { return _Result; }
        }

        /// <summary>
        /// Simple close button on the popup if the user selects no option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnClose(object sender, EventArgs e)
        {
            // Awaits the pop before clearing IsShowing, so a caller polling the flag sees false
            // only after the popup is off the stack, not while it is still animating out.
            await PopupNavigation.Instance.PopAsync(true);
            IsShowing = false;
        }

        /// <summary>
        /// Fades the popup content to full opacity when the appearing animation ends.
        /// </summary>
        /// <returns></returns>
        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1, 250);
        }

        /// <summary>
        /// Animation example as the popup disappears.
        /// </summary>
        /// <returns></returns>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            // Fades to full opacity, the same target as on appearing, so content opacity does not
            // change as the popup leaves; the scale animation in the XAML still runs.
            return Content.FadeTo(1, 250);
        }

        /// <summary>
        /// Select an item from the list which will dismiss the popup and return the object as the "Result" object
        /// allowing the observer of this popup to read it on dismissal.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void popupListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Stores the tapped item before the pop, so Result is already set when the popup's
            // dismissal is observed; closing through OnClose leaves Result null.
            _Result = e.Item;
            ((ListView)sender).SelectedItem = null;
            await PopupNavigation.Instance.PopAsync(true);
            IsShowing = false;
        }
    }

}
