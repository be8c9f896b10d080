/*
 * Wraps a pair of offsets in a new TranslateTransform, setting X and Y in one call.
 */
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.SL
{
    public static class StiTranslateTransformHelper
    {
        public static TranslateTransform Get(double x, double y)
        {
            return new TranslateTransform { X = x, Y = y };
        }        
    }
}
