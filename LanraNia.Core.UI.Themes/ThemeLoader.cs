/*
 * Switches the app between light and dark colour themes, then updates the status bar to match. It
 * swaps the theme resource dictionary in the application's merged resources and afterwards passes
 * the new "StatusBarColor" resource to a platform status-bar service. Application.Current and its
 * resources must already be set up before the call.
 */
using LanraNia.Core.Helpers;
using LanraNia.Core.UI.Services;
using System.Linq;
using Xamarin.Forms;

namespace LanraNia.Core.UI.Themes
{
    public class ThemeLoader
	{
        public static void LoadThemeAsync(Models.Themes? theme = null)
		{
			// Theme dictionaries sit one level down, inside the first merged dictionary of the
			// application resources, not at the top level.
			var mergedDictionaries = Application.Current.Resources.MergedDictionaries.FirstOrDefault().MergedDictionaries;
            if (mergedDictionaries != null)
            {
                // Clearing first removes the previous theme, so only the newly added dictionary
                // supplies theme keys.
                mergedDictionaries.Clear();
                if (theme != null)
                {
                    switch (theme)
                    {
                        case Models.Themes.Lite:
                            mergedDictionaries.Add(new LightTheme());
                            break;

                        case Models.Themes.Dark:
                            mergedDictionaries.Add(new DarkTheme());
                            break;

                        case Models.Themes.OsTheme:
                            {
                                switch (Xamarin.Essentials.AppInfo.RequestedTheme)
                                {
                                    // An unspecified OS theme falls back to light.
                                    case Xamarin.Essentials.AppTheme.Unspecified:
                                    case Xamarin.Essentials.AppTheme.Light:
                                        mergedDictionaries.Add(new LightTheme());
                                        break;

                                    case Xamarin.Essentials.AppTheme.Dark:
                                        mergedDictionaries.Add(new DarkTheme());
                                        break;
                                }

                                break;
                            }
                    }
                }
                else
                {
                    // A null theme behaves the same as OsTheme.
                    switch (Xamarin.Essentials.AppInfo.RequestedTheme)
                    {
                        case Xamarin.Essentials.AppTheme.Unspecified:
                        case Xamarin.Essentials.AppTheme.Light:
                            mergedDictionaries.Add(new LightTheme());
                            break;

                        case Xamarin.Essentials.AppTheme.Dark:
                            mergedDictionaries.Add(new DarkTheme());
                            break;
                    }
                }

                // This runs after the new dictionary is added, so the colour lookup reads the new
                // theme's values.
                SetStatusBarColor();
            }
        }

        private static void SetStatusBarColor()
        {
            // If no implementation resolves, the service is registered and resolved again. If it
            // is still null, the status bar is left unchanged.
            var platformSpecific = DependencyService.Get<IStatusBarPlatformSpecific>();
            if (platformSpecific == null)
            {
                DependencyService.Register<IStatusBarPlatformSpecific>();
                platformSpecific = DependencyService.Get<IStatusBarPlatformSpecific>();
            }
            if (platformSpecific != null)
            {
                // The colour is looked up by key across the merged resource dictionaries.
                platformSpecific.SetStatusBarColor(ColorHelper.FromMergedResourceDictionary("StatusBarColor"));
            }
        }
    }
}
