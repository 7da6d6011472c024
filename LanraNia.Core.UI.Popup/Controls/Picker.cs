/*
 * A tappable label with an underline that opens a PickerPopup listing ItemSource. The label's text
 * and colours are recomputed by one static callback whenever the selection, title or a colour
 * changes. A tap pushes the popup and starts a 100 ms timer that waits for the popup to close,
 * then copies its Result into SelectedItem. Because SelectedItem binds two-way, the pick flows
 * back to the bound view model, and its change callback updates the label.
 */
using System;
using System.Collections;

using LanraNia.Core.UI.Popup.Services;
using LanraNia.Core.UI.Popup.Views;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Popup.Controls
{
    /// <summary>
    /// Shows the selected item, or the title while none is selected; a tap opens a PickerPopup and
    /// the item picked there becomes SelectedItem.
    /// </summary>
    public class Picker : ContentView
    {
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(IEnumerable), typeof(Picker));
        /// <summary>
        /// TwoWay, so a pick made in the popup is written back to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(Picker), null, BindingMode.TwoWay, propertyChanged: OnDisplayChanged);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Picker), null, propertyChanged: OnDisplayChanged);
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(Picker), Color.Default, propertyChanged: OnDisplayChanged);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Picker), Color.Default, propertyChanged: OnDisplayChanged);
        public static readonly BindableProperty UnderlineColorProperty = BindableProperty.Create(nameof(UnderlineColor), typeof(Color), typeof(Picker), Color.Default, propertyChanged: OnDisplayChanged);
        /// <summary>
        /// Has no change callback, because it is only read when the popup is built in Open.
        /// </summary>
        public static readonly BindableProperty CloseButtonTextProperty = BindableProperty.Create(nameof(CloseButtonText), typeof(string), typeof(Picker));

        /// <summary>
        /// The label shows either the selected item or the title. OnDisplayChanged writes its text
        /// and colour.
        /// </summary>
        private readonly Label _Label = new Label { Margin = new Thickness(5, 10) };
        private readonly BoxView _Underline = new BoxView { HeightRequest = 1 };

        public IEnumerable ItemSource
        {
            get { return (IEnumerable)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Color TitleColor
        {
            get { return (Color)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public Color UnderlineColor
        {
            get { return (Color)GetValue(UnderlineColorProperty); }
            set { SetValue(UnderlineColorProperty, value); }
        }

        public string CloseButtonText
        {
            get { return (string)GetValue(CloseButtonTextProperty); }
            set { SetValue(CloseButtonTextProperty, value); }
        }

        /// <summary>
        /// Both children are built once here. Later property changes only update them and never
        /// rebuild the layout.
        /// </summary>
        public Picker()
        {
            Content = new StackLayout { Spacing = 0, Children = { _Label, _Underline } };
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Open) });
        }

        /// <summary>
        /// Shared by every display property, so it recomputes the whole display each time rather
        /// than only the property that changed.
        /// </summary>
        private static void OnDisplayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (Picker)bindable;
            // An item whose ToString is null or empty counts as no selection. For example, an item
            // printing "" shows Title in TitleColor.
            var hasItem = !string.IsNullOrEmpty(picker.SelectedItem?.ToString());
            picker._Label.Text = hasItem ? picker.SelectedItem.ToString() : picker.Title;
            picker._Label.TextColor = hasItem ? picker.TextColor : picker.TitleColor;
            picker._Underline.Color = picker.UnderlineColor;
        }

        /// <summary>
        /// The title, items and close text are read at tap time, so later changes to them affect
        /// only the next popup.
        /// </summary>
        private async void Open()
        {
            // A new popup is built for each tap, so each tap starts its own timer, and each timer
            // reads only its own popup.
            var popup = new PickerPopup(Title, ItemSource, CloseButtonText);

            // Polls the popup's IsShowing flag, which it clears once it is off the stack.
            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                if (popup.IsShowing)
                    return true;

                // A null Result leaves the previous selection as it was, so closing without a pick
                // keeps the old value.
                if (popup.Result != null)
                    SelectedItem = popup.Result;

                // Returning false stops the timer after the popup has closed.
                return false;
            });

            await PopupNavigation.Instance.PushAsync(popup, true);
        }
    }
}
