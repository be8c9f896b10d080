/*
 * Declares an empty public class whose parameterless constructor does no work.
 */
using System.Windows;

namespace Stimulsoft.Report.Wpf.Office2007BlackTheme
{
    public class StiTheme
    {
        #region Constructors

        public StiTheme()
        {
        }

        #endregion
    }
}
