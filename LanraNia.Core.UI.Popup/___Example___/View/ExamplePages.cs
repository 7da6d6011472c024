
/*
 * Defines sample popup pages that share one base layout: a bold title, the views each subclass
 * passes in, and a Close button that pops the top popup. Most samples differ only in their body.
 * SystemOffsetPage adds top padding, and UserAnimationPage sets its own ScaleAnimation. The other
 * samples leave Animation unset, so PopupNavigation shows them without running an animation.
 */
using LanraNia.Core.UI.Popup.Animations;
using LanraNia.Core.UI.Popup.Pages;
using LanraNia.Core.UI.Popup.Services;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Popup.___Example___.View
{
    /// <summary>
    /// The sample popups that ExamplePopupCall opens: each shows what its name says above a Close
    /// button.
    /// </summary>
    public class ExamplePopupPage : PopupPage
    {
        /// <summary>
        /// Protected, so only the subclasses build it. Body views appear in the order they are
        /// given, between the title and Close.
        /// </summary>
        protected ExamplePopupPage(string title, params Xamarin.Forms.View[] body)
        {
            var layout = new StackLayout { Padding = 20 };
            layout.Children.Add(new Label { Text = title, FontAttributes = FontAttributes.Bold });
            foreach (var view in body)
                layout.Children.Add(view);
            // PopAsync removes whatever popup is on top, which is this page while it is shown.
            layout.Children.Add(new Button { Text = "Close", Command = new Command(async () => await PopupNavigation.Instance.PopAsync(true)) });

            // The Frame is centred vertically with a 20 margin, so the half-transparent page
            // background stays visible around it.
            Content = new Frame { Margin = 20, VerticalOptions = LayoutOptions.Center, Content = layout };
        }
    }

    public class FirstPopupPage : ExamplePopupPage
    {
        public FirstPopupPage() : base("First popup", new Label { Text = "This is the first popup page." }) { }
    }

    public class ListViewPage : ExamplePopupPage
    {
        public ListViewPage() : base("List view", new ListView { ItemsSource = new[] { "Item 1", "Item 2", "Item 3" } }) { }
    }

    public class LoadingPopupPage : ExamplePopupPage
    {
        public LoadingPopupPage() : base("Loading", new ActivityIndicator { IsRunning = true }) { }
    }

    public class LoginPopupPage : ExamplePopupPage
    {
        public LoginPopupPage() : base("Login",
            new Entry { Placeholder = "User name" },
            new Entry { Placeholder = "Password", IsPassword = true },
            new Button { Text = "Login", Command = new Command(Login) })
        { }

        /// <summary>
        /// Pops the login popup first, then pushes the success popup. Pushing first would put the
        /// success page on top, and the pop would then remove it instead.
        /// </summary>
        private static async void Login()
        {
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new LoginSuccessPopupPage(), true);
        }
    }

    public class LoginSuccessPopupPage : ExamplePopupPage
    {
        public LoginSuccessPopupPage() : base("Login successful", new Label { Text = "You are logged in." }) { }
    }

    public class SystemOffsetPage : ExamplePopupPage
    {
        public SystemOffsetPage() : base("System offset", new Label { Text = "This popup keeps clear of the system bars." })
        {
            // 24 units at the top keep the content below the top bar.
            Padding = new Thickness(0, 24, 0, 0);
        }
    }

    public class UserAnimationPage : ExamplePopupPage
    {
        public UserAnimationPage() : base("User animation", new Label { Text = "This popup scales in from a custom size." })
        {
            // The content grows from 0.5 to 1 on opening and swells to 1.5 while fading out on
            // closing, each over 600 ms.
            Animation = new ScaleAnimation { ScaleIn = 0.5, ScaleOut = 1.5, DurationIn = 600, DurationOut = 600 };
        }
    }
}
