/*
 * Declares a public class holding no state, with an empty parameterless constructor.
 */
#region Using directives

using System.Windows;
using System.Windows.Markup;

#endregion

namespace Stimulsoft.Report.Wpf.Office2007SilverTheme
{
    public class StiTheme
    {
        public StiTheme()
        {

        }
    }
}
