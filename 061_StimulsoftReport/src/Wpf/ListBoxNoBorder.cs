/*
 * Subclasses the WPF ListBox without adding any members or behavior.
 */
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf
{
    public class ListBoxNoBorder : ListBox
    {
        /// <summary>
        /// Only runs the base ListBox constructor.
        /// </summary>
        public ListBoxNoBorder()
        {
        }
    }
}
