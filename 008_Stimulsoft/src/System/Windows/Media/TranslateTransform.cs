/*
 * The constructor accepts offsetX and offsetY but stores neither, and the class declares no
 * properties, so new TranslateTransform(10, 20) yields an object with no recoverable offset.
 */
using System.ComponentModel.Design.Serialization;
using Stimulsoft.System.Windows.Media;
using Stimulsoft.System.Windows.Media.Animation;

namespace Stimulsoft.System.Windows.Media
{
    public class TranslateTransform : Transform
    {
        public TranslateTransform(double offsetX, double offsetY)
        {
            
        }
    }
}
