using System.Linq;
using Xamarin.Forms;
namespace LanraNia.Core.Helpers
{
    /// <summary>
    /// Color helper.
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// Froms the merged resource dictionary.
        /// </summary>
        /// <returns>The merged resource dictionary.</returns>
        /// <param name="key">Key.</param>
        public static Color FromMergedResourceDictionary(string key)
        {
            // Searches only the first dictionary nested in the first merged dictionary. A missing
            // key gives a default pair with a null Value.
            var color = Application.Current.Resources?.MergedDictionaries?.FirstOrDefault()?.MergedDictionaries?.FirstOrDefault()?.FirstOrDefault(x => x.Key == key).Value;

            // Unboxing null throws, so the key must exist and hold a Color.
            return (Color)color;
        }
    }
}
