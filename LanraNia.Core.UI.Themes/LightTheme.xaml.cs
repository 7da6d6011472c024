/*
 * Compiled XAML resource dictionary whose constructor loads the resources declared in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanraNia.Core.UI.Themes
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LightTheme : ResourceDictionary
	{
		public LightTheme()
		{
			InitializeComponent();
		}
	}
}
