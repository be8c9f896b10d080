/*
 * A Label whose constructor zeroes the default padding, so the content sits flush with the label's
 * bounds.
 */
#region Using directives
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Stimulsoft.Report.Wpf
{
    public class TextLabel: Label
    {
        public TextLabel()
        {
            this.Padding = new Thickness(0);

        }

    }
}
