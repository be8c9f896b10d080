/*
 * StreamSource is a plain settable property. BeginInit and EndInit have empty bodies, so calling
 * them in any order, or not at all, changes nothing.
 */
using System.IO;

namespace Stimulsoft.System.Windows.Media.Imaging
{
    public class BitmapImage : BitmapSource
    {
        public Stream StreamSource { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
