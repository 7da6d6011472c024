/*
 * XAML markup extension that turns its Source text, which is also its content property, into an
 * ImageSource loaded from an embedded resource; a null Source yields null.
 */
using System;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanraNia.Core.UI.Extenisons
{
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;

            return ImageSource.FromResource(Source, Assembly.GetCallingAssembly());
        }
    }
}
