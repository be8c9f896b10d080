/*
 * Overrides ImageSource's Width and Height to return 0 for every instance, including BitmapImage.
 * Layout maths such as width / height for an aspect ratio therefore gets 0.0 / 0.0, which is NaN.
 */
using Stimulsoft.Drawing;
using Stimulsoft.System.Windows;
using Stimulsoft.System.Windows.Media;
using Stimulsoft.System.Windows.Media.Animation;

namespace Stimulsoft.System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource 
    {
        public override double Height => 0;

        public override double Width => 0;
    }
}
