/*
 * Adds no members to Control, so its look comes entirely from an applied style or template.
 */
#region Using directives
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Stimulsoft.Report.Wpf
{
    public class RibbonWindowTitle : Control
    {
        public RibbonWindowTitle()
            : base()
        {

        }

    }
}
