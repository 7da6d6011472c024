// Part of the stand-in phone (stubs/TrackMe.Host, see README): it starts the app as the Android
// head does, prints the top screen and acts on the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Plugin.Geolocator;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using PopupPicker = LanraNia.Core.UI.Popup.Controls.Picker;

namespace TrackMe.Host
{
    public class Phone
    {
        private readonly List<(string Kind, object Target)> _Actions = new List<(string, object)>();
        private Page _LastTop;

        public MainLoop Loop { get; }

        public App App { get; }

        private Phone()
        {
            Loop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(Loop);
            Device.PlatformServices = new PlatformServices(Loop);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();

            App = new App();
            ShowTop();
        }

        /// <summary>
        /// Starts the app and runs it until it is idle.
        /// </summary>
        public static Phone Start() => new Phone();

        private Shell Shell => (Shell)App.MainPage;

        public Page Top
        {
            get
            {
                var modals = Shell.Navigation.ModalStack;
                return modals.Count > 0 ? modals[modals.Count - 1] : Shell.CurrentPage;
            }
        }

        /// <summary>
        /// Creates the current flyout page where needed, and sends Appearing to a new top page.
        /// </summary>
        private void ShowTop()
        {
            // With no renderers, the current ShellContent's page is built here by hand, and a page
            // that becomes top gets Appearing only from this method; the page it replaces gets no
            // Disappearing, unlike on a device.
            var content = Shell.CurrentItem?.CurrentItem?.CurrentItem;
            if (content != null)
                ((IShellContentController)content).GetOrCreateContent();

            // Queued work runs only inside Pump, at start and after each command, so timer ticks
            // and posted callbacks that arrive between commands wait for the next command, where a
            // device's main loop runs them as they come.
            Loop.Pump();
            if (Top != _LastTop)
            {
                _LastTop = Top;
                Top?.SendAppearing();
                Loop.Pump();
            }
        }

        /// <summary>
        /// Acts on one command line; returns what it printed besides the screen, or null to quit.
        /// </summary>
        public string Execute(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";

            string output = "";
            switch (words[0])
            {
                case "quit":
                    return null;
                case "menu":
                    output = string.Join(Environment.NewLine, Shell.Items.Select((item, i) => $"{i + 1}. {MenuTitle(item)}"));
                    break;
                case "open":
                    Shell.CurrentItem = Shell.Items[Number(words, 1) - 1];
                    break;
                case "tap":
                    Tap(Action(words));
                    break;
                case "type":
                    var field = (InputView)Action(words).Target;
                    field.Text = words.Length > 2 ? words[2] : "";
                    break;
                case "swipe":
                    ((SwipeItem)Action(words).Target).OnInvoked();
                    break;
                case "back":
                    if (Top.SendBackButtonPressed())
                        break;
                    if (Shell.Navigation.ModalStack.Count > 0)
                        Shell.Navigation.PopModalAsync(false);
                    else
                        Shell.Navigation.PopAsync(false);
                    break;
                case "pin":
                    var map = Find<Map>(Top).First();
                    map.SendPinClicked(map.Pins[Number(words, 1) - 1]);
                    break;
                case "gps":
                    var fix = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    ((Geolocator)CrossGeolocator.Current).ReportPosition(
                        double.Parse(fix[1], CultureInfo.InvariantCulture), double.Parse(fix[2], CultureInfo.InvariantCulture));
                    break;
                default:
                    return $"unknown command: {words[0]}";
            }

            ShowTop();
            return output;
        }

        private static int Number(string[] words, int index) => int.Parse(words[index], CultureInfo.InvariantCulture);

        private (string Kind, object Target) Action(string[] words) => _Actions[Number(words, 1) - 1];

        private static string MenuTitle(ShellItem item) => item.Title ?? item.CurrentItem?.CurrentItem?.Title;

        private void Tap((string Kind, object Target) action)
        {
            switch (action.Target)
            {
                case IButtonController button:
                    button.SendClicked();
                    break;
                case (ListView list, Cell cell, int index):
                    list.NotifyRowTapped(index, cell);
                    break;
                case View view:
                    // Each tap recognizer fires once, whatever its NumberOfTapsRequired, where a
                    // device fires it only after that many taps.
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(view);
                    break;
            }
        }

        private static IEnumerable<T> Find<T>(Element element)
        {
            if (element is T found)
                yield return found;
            foreach (var child in Children(element))
                foreach (var inner in Find<T>(child))
                    yield return inner;
        }

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ContentPage page:
                    return new[] { page.Content };
                case Layout<View> layout:
                    return layout.Children;
                case ScrollView scroll:
                    return new[] { scroll.Content };
                case ContentView view:
                    return new[] { view.Content };
                default:
                    return Array.Empty<Element>();
            }
        }

        /// <summary>
        /// The top screen: a header, then each visible element, the ones to act on numbered.
        /// </summary>
        public string Screen()
        {
            _Actions.Clear();
            var page = Top;
            var text = new StringBuilder();
            text.AppendLine($"=== {page?.Title ?? page?.GetType().Name} === status bar {StatusBar.Color.ToHex()}");
            Write(page, text, "");
            return text.ToString();
        }

        private string Number(string kind, object target)
        {
            _Actions.Add((kind, target));
            return $"[{_Actions.Count}]";
        }

        private void Write(Element element, StringBuilder text, string indent)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;

            switch (element)
            {
                case PopupPicker picker:
                    text.AppendLine($"{indent}{Number("tap", picker)} picker {picker.Title}: {picker.SelectedItem}");
                    return;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    text.AppendLine($"{indent}{Number("tap", view)} tap: {Texts(view).FirstOrDefault()}");
                    return;
                case Label label:
                    var labelText = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrEmpty(labelText))
                        text.AppendLine($"{indent}{labelText}");
                    return;
                case InputView input:
                    var placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder;
                    text.AppendLine($"{indent}{Number("type", input)} {input.GetType().Name.ToLowerInvariant()} ({placeholder}): {input.Text}");
                    return;
                case Button button:
                    text.AppendLine($"{indent}{Number("tap", button)} button: {button.Text}");
                    return;
                case ImageButton imageButton:
                    var active = imageButton is Controls.ImageButton own && own.Active ? " active" : "";
                    text.AppendLine($"{indent}{Number("tap", imageButton)} image button: {imageButton.CommandParameter ?? Describe(imageButton.Source)}{active}");
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        text.AppendLine($"{indent}(busy)");
                    return;
                case Image image:
                    text.AppendLine($"{indent}image: {Describe(image.Source)}");
                    return;
                case Map map:
                    text.AppendLine($"{indent}map centre: {map.VisibleRegion?.Center.ToString() ?? "none"}");
                    for (int i = 0; i < map.Pins.Count; i++)
                        text.AppendLine($"{indent}  pin {i + 1}: {map.Pins[i].Label} at {map.Pins[i].Position}");
                    return;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        var cell = cells[i];
                        var itemText = cell is ViewCell viewCell ? Texts(viewCell.View).FirstOrDefault() : (cell as TextCell)?.Text;
                        text.AppendLine($"{indent}{Number("tap", (list, cell, i))} item: {itemText ?? cell.BindingContext?.ToString()}");
                    }
                    return;
                case SwipeView swipe:
                    foreach (var item in swipe.LeftItems.Concat(swipe.RightItems).OfType<SwipeItem>())
                        text.AppendLine($"{indent}{Number("swipe", item)} swipe: {item.Text}");
                    break;
            }

            foreach (var child in Children(element))
                Write(child, text, indent + "  ");
        }

        private static IEnumerable<string> Texts(Element element) => Find<Label>(element)
            .Select(l => l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text)
            .Where(t => !string.IsNullOrEmpty(t));

        private static string Describe(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case FontImageSource font:
                    return "glyph " + font.Color.ToHex();
                case null:
                    return "none";
                default:
                    return source.GetType().Name;
            }
        }
    }
}
