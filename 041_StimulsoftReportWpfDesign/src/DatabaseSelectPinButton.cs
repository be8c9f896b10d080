/*
 * Plain WPF Button subclass with no added behavior, hidden from design-time component lists by its
 * attribute.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class DatabaseSelectPinButton : Button
    {
        #region Constructors
        public DatabaseSelectPinButton()
        {
        }
        #endregion
    }
}
