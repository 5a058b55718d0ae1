/*
 * Opens XAML files packed into the DomRes assembly as streams through WPF resource lookup.
 */
using System;
using System.IO;
using System.Windows;

namespace DomRes
{
    public static class Resources
    {
        public static Stream GetResource(string resourceName)
        {
            // Callers pass a name without extension, e.g. "Main" opens Resources/Main.xaml.
            return Application.GetResourceStream(new Uri("DomRes;component/Resources/" + resourceName + ".xaml", UriKind.Relative)).Stream;
        }
    }
}
