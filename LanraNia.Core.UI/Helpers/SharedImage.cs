/*
 * Process-wide singleton that records the assembly calling Init and that assembly's embedded
 * resource names, then finds images or raw streams by matching the end of a resource name. Init
 * must run before Current is used, since Current throws until then; repeat Init calls change
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Xamarin.Forms;

namespace LanraNia.Core.UI.Helpers
{
    public class SharedImage
    {
        private static SharedImage _SharedImage;
        private string _ImageFolderPath;
        private Assembly _Assembly;
        private List<string> _ResourceNames;

        public static SharedImage Current => GetCurrent();

        private static SharedImage GetCurrent()
        {
            if (_SharedImage == null)
            {
                throw new NotImplementedException("Must call SharedImage.Init() from the assembly with the shared resource before any other SharedImage call.");
            }

            return _SharedImage;
        }

        public static void Init()
        {
            if (_SharedImage == null)
            {
                _SharedImage = new SharedImage();
                // GetCallingAssembly gives the assembly of the code that called Init, so Init
                // belongs in the project that embeds the images.
                _SharedImage._Assembly = Assembly.GetCallingAssembly();
                _SharedImage._ResourceNames = _SharedImage._Assembly.GetManifestResourceNames()
                    .ToList();
            }
        }

        public ImageSource GetImageSource(string fileName)
        {
            // The first name ending with fileName wins, so 'logo.png' also matches a resource
            // ending in 'applogo.png'.
            return ImageSource.FromResource(
                _ResourceNames.FirstOrDefault(x => x.EndsWith(fileName)),
                _Assembly
            );
        }

        public Stream GetStream(string fileName)
        {
            var resourceName = _ResourceNames.FirstOrDefault(x => x.EndsWith(fileName));
            return _Assembly.GetManifestResourceStream(resourceName);
        }
    }
}
