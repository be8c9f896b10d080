/*
 * Builds a new WPF bitmap from the app.ico resource packed into the ObtaFen assembly, each time it
 * is called.
 */
using System;
using System.Windows.Media.Imaging;

namespace ObtaFen.Helpers
{
    public static class StiDesignerIconHelper
    {
        public static BitmapImage Get()
        {
            return new BitmapImage(new Uri("pack://application:,,,/ObtaFen;component/app.ico", UriKind.RelativeOrAbsolute));
        }
    }
}
