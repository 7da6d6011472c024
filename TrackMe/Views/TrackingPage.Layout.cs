/*
 * Builds the tracking page's view tree in code: sections stacked inside a scroll view, each shown
 * or hidden by a binding to a boolean path. Text, commands and visibility resolve against whatever
 * BindingContext the page gets, and colors come from dynamic resources, so theme changes restyle
 * it live. Helper methods build the repeated frames and buttons, and each activity or marker
 * button passes its own fixed string to one shared command.
 */
using TrackMe.Resources;
using Xamarin.Forms;
using CoreControls = LanraNia.Core.UI.Controls;

namespace TrackMe.Views
{
    public partial class TrackingPage : ContentPage
    {
        /// <summary>
        /// Platform flags set the entry layout. On Android the padding is (5,0) and only the
        /// Android entry frame shows. On iOS only the iOS entry frame shows. On any other platform
        /// both flags are false, so both frames show. The empty FillAndExpand layout takes the
        /// spare height, which pushes the tracking controls toward the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            Style = (Style)Application.Current.Resources["PageStyle"];

            bool isAndroid = Device.RuntimePlatform == Device.Android;
            bool isIos = Device.RuntimePlatform == Device.iOS;
            Thickness framePadding = isAndroid ? new Thickness(5, 0) : new Thickness(0);

            var root = new StackLayout();
            root.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");

            // Description input
            var descriptionSection = new StackLayout
            {
                Padding = new Thickness(10),
                Margin = new Thickness(0, 20, 0, 0),
                Spacing = 20
            };
            descriptionSection.SetBinding(VisualElement.IsVisibleProperty, "ShowTrackingDescriptionField");

            var startHintLabel = new Label
            {
                Text = OutingTracker.TrackingPage_ToStartTracking,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            startHintLabel.SetDynamicResource(Label.TextColorProperty, "ForegroundColor");
            descriptionSection.Children.Add(startHintLabel);

            var entryContainer = new StackLayout();

            var iosEntry = new CoreControls.Entry
            {
                Placeholder = OutingTracker.TrackingPage_Placeholder_Description,
                IsVisible = !isAndroid
            };
            iosEntry.SetBinding(Entry.TextProperty, "TrackingDescription");
            iosEntry.SetDynamicResource(Entry.TextColorProperty, "ForegroundColor");
            iosEntry.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");
            iosEntry.TextChanged += Entry_TextChanged;
            iosEntry.SetDynamicResource(CoreControls.Entry.CursorColorProperty, "Accent");
            iosEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "UnselectedColor");
            entryContainer.Children.Add(CreateEntryFrame(!isAndroid, framePadding, iosEntry));

            var androidEntry = new CoreControls.Entry
            {
                Placeholder = OutingTracker.TrackingPage_Placeholder_Description,
                BackgroundColor = Color.Transparent,
                IsVisible = !isIos
            };
            androidEntry.SetBinding(Entry.TextProperty, "TrackingDescription");
            androidEntry.SetDynamicResource(Entry.TextColorProperty, "ForegroundColor");
            androidEntry.TextChanged += Entry_TextChanged;
            androidEntry.SetDynamicResource(CoreControls.Entry.CursorColorProperty, "Accent");
            androidEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "UnselectedColor");
            entryContainer.Children.Add(CreateEntryFrame(!isIos, framePadding, androidEntry));

            descriptionSection.Children.Add(entryContainer);
            root.Children.Add(descriptionSection);

            // Description display
            var descriptionLabelSection = new StackLayout
            {
                Padding = new Thickness(10),
                Margin = new Thickness(20),
                Spacing = 20
            };
            descriptionLabelSection.SetBinding(VisualElement.IsVisibleProperty, "ShowDescriptionLabel");

            var descriptionLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label))
            };
            descriptionLabel.SetBinding(Label.TextProperty, "TrackingDescription");
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "ForegroundColor");
            descriptionLabelSection.Children.Add(descriptionLabel);
            root.Children.Add(descriptionLabelSection);

            // Activity selection
            var activitySection = new StackLayout();
            activitySection.SetBinding(VisualElement.IsVisibleProperty, "EnableActivityButtons");

            var activityLabel = new Label
            {
                Text = OutingTracker.TrackingPage_TapOnActivity,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            activityLabel.SetDynamicResource(Label.TextColorProperty, "ForegroundColor");
            activitySection.Children.Add(activityLabel);

            var activityButtons = new FlexLayout
            {
                JustifyContent = FlexJustify.SpaceEvenly,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            activityButtons.Children.Add(CreateActivityButton("\uDB81\uDD83", "WalkActive", "Walk"));
            activityButtons.Children.Add(CreateActivityButton("\uDB81\uDFAB", "CarActive", "Car"));
            activityButtons.Children.Add(CreateActivityButton("\uDB80\uDCA3", "BikeActive", "Bike"));
            activityButtons.Children.Add(CreateActivityButton("\uDB83\uDEC8", "BoatActive", "Boat"));
            activitySection.Children.Add(activityButtons);
            root.Children.Add(activitySection);

            // Markers
            var markerSection = new StackLayout
            {
                Padding = new Thickness(20),
                Margin = new Thickness(0, 20)
            };
            markerSection.SetBinding(VisualElement.IsVisibleProperty, "IsTracking");

            var markerLabel = new Label
            {
                Text = OutingTracker.TrackingPage_TapOnMarker,
                HorizontalTextAlignment = TextAlignment.Center
            };
            markerLabel.SetDynamicResource(Label.TextColorProperty, "ForegroundColor");
            markerSection.Children.Add(markerLabel);

            var markerButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 80,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            markerButtons.Children.Add(CreateMarkerButton("\uDB80\uDF6A", "Info"));
            markerButtons.Children.Add(CreateMarkerButton("\uDB83\uDD5D", "Camera"));
            markerButtons.Children.Add(CreateMarkerButton("\uDB80\uDE3A", "Fish"));
            markerSection.Children.Add(markerButtons);
            root.Children.Add(markerSection);

            root.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand });

            // Tracking controls
            var trackingSection = new StackLayout();
            trackingSection.SetBinding(VisualElement.IsVisibleProperty, "EnableTracking");

            var mapSection = new StackLayout { Padding = new Thickness(0, 30) };
            mapSection.SetBinding(VisualElement.IsVisibleProperty, "IsTracking");

            var mapFrame = new Frame
            {
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                BorderColor = Color.RoyalBlue,
                CornerRadius = 15,
                HorizontalOptions = LayoutOptions.Center
            };
            var showMapTap = new TapGestureRecognizer();
            showMapTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowMapCommand");
            mapFrame.GestureRecognizers.Add(showMapTap);

            var mapContent = new StackLayout();
            mapContent.Children.Add(new Image
            {
                Source = new FontImageSource
                {
                    FontFamily = "FontAwesome",
                    Glyph = "\uDB82\uDD82",
                    Color = Color.Cyan,
                    Size = 80
                }
            });
            mapContent.Children.Add(new Label
            {
                Text = OutingTracker.TrackingPage_Button_ViewMap,
                TextColor = Color.RoyalBlue,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            });
            mapFrame.Content = mapContent;
            mapSection.Children.Add(mapFrame);
            trackingSection.Children.Add(mapSection);

            var locationSection = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            locationSection.SetBinding(VisualElement.IsVisibleProperty, "IsTracking");

            var locationLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            locationLabel.SetBinding(Label.TextProperty, "LocationData");
            locationLabel.SetDynamicResource(Label.TextColorProperty, "ForegroundColor");
            locationSection.Children.Add(locationLabel);
            trackingSection.Children.Add(locationSection);

            var buttonSection = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10),
                Margin = new Thickness(0, 0, 0, 100)
            };
            buttonSection.Children.Add(CreateTrackingButton(OutingTracker.TrackingPage_Button_StartTracking, Color.Green, "StartTrackingCommand", "NotTracking"));
            buttonSection.Children.Add(CreateTrackingButton(OutingTracker.TrackingPage_Button_StopTracking, Color.Red, "StopTrackingCommand", "IsTracking"));
            trackingSection.Children.Add(buttonSection);
            root.Children.Add(trackingSection);

            Content = new ScrollView { Content = root };
        }

        /// <summary>
        /// Both description entries are always created and bound to the same "TrackingDescription" path; the
        /// frame's IsVisible picks which one shows, so the two visibility flags must stay
        /// complementary per platform.
        /// </summary>
        private static Frame CreateEntryFrame(bool visible, Thickness padding, View content)
        {
            // The padding comes from the caller and is (5,0) on Android and zero elsewhere.
            var frame = new Frame
            {
                IsVisible = visible,
                HasShadow = false,
                CornerRadius = 5,
                Padding = padding,
                BackgroundColor = Color.Transparent,
                Content = content
            };
            // A dynamic resource, so the border follows a runtime theme change.
            frame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryDark");
            return frame;
        }

        /// <summary>
        /// Glyphs are drawn black and no Size is set, unlike the map image, which sets Size to 80.
        /// </summary>
        private static FontImageSource CreateGlyph(string glyph)
        {
            return new FontImageSource
            {
                FontFamily = "FontAwesome",
                Glyph = glyph,
                Color = Color.Black
            };
        }

        /// <summary>
        /// Each activity button runs the shared TrackingActivityCommand with its activity name. Its
        /// own flag, such as "WalkActive", drives Active, which highlights it with
        /// ButtonHighlightColor.
        /// </summary>
        private static Controls.ImageButton CreateActivityButton(string glyph, string activeBinding, string activity)
        {
            var button = new Controls.ImageButton
            {
                Source = CreateGlyph(glyph),
                Padding = new Thickness(10),
                BorderWidth = 3,
                CornerRadius = 6,
                CommandParameter = activity,
                WidthRequest = 80,
                HeightRequest = 80
            };
            button.SetBinding(Controls.ImageButton.ActiveProperty, activeBinding);
            button.SetDynamicResource(Controls.ImageButton.ActiveColorProperty, "ButtonHighlightColor");
            button.SetDynamicResource(VisualElement.BackgroundColorProperty, "ImageButtonBackgroundColor");
            button.SetBinding(ImageButton.CommandProperty, "TrackingActivityCommand");
            return button;
        }

        /// <summary>
        /// Marker buttons share SetMarkerCommand and differ only in glyph and the marker name
        /// passed as parameter.
        /// </summary>
        private static Controls.ImageButton CreateMarkerButton(string glyph, string marker)
        {
            var button = new Controls.ImageButton
            {
                Source = CreateGlyph(glyph),
                CommandParameter = marker,
                Padding = new Thickness(10),
                WidthRequest = 80,
                HeightRequest = 80
            };
            button.SetBinding(ImageButton.CommandProperty, "SetMarkerCommand");
            button.SetDynamicResource(VisualElement.BackgroundColorProperty, "ImageButtonBackgroundColor");
            return button;
        }

        /// <summary>
        /// The visibility path picks when the button shows: Start binds to "NotTracking" and Stop
        /// to "IsTracking", so the two should not show together.
        /// </summary>
        private static Controls.Button CreateTrackingButton(string text, Color color, string command, string visibleBinding)
        {
            var button = new Controls.Button
            {
                Text = text,
                BorderColor = color,
                BorderWidth = 2,
                BackgroundColor = Color.Transparent,
                HeightRequest = 50,
                CornerRadius = 25,
                Padding = new Thickness(30, 0),
                TextColor = color,
                FontAttributes = FontAttributes.Bold
            };
            button.SetBinding(Button.CommandProperty, command);
            button.SetBinding(VisualElement.IsVisibleProperty, visibleBinding);
            return button;
        }
    }
}
