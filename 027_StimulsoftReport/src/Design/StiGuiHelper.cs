using Stimulsoft.Controls.Win.DotNetBar;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Gives the bars of the designer's window their look: buttons take the bar style of the
    /// designer, bars and splitters the Office 2010 style, and the bars' global style becomes
    /// Metro the first time a window is styled.
    /// </summary>
    public static class StiGuiHelper
    {
        #region Fields
        private static bool isGlobalStyleApplied;
        #endregion

        #region Methods
        /// <summary>
        /// Styles the control and all the controls it holds.
        /// </summary>
        public static void ApplyStyle(Control parentControl)
        {
            if (parentControl == null) return;

            InternalApplyStyle(parentControl);

            if (!isGlobalStyleApplied)
            {
                StyleManager.Style = eStyle.Metro;
                isGlobalStyleApplied = true;
            }
        }

        private static void InternalApplyStyle(Control parentControl)
        {
            if (parentControl is ButtonX buttonX)
                buttonX.Style = eDotNetBarStyle.Office2019;

            if (parentControl is ExpandableSplitter expandableSplitter)
                expandableSplitter.Style = eSplitterStyle.Office2010;

            if (parentControl is Bar bar)
                bar.Style = eDotNetBarStyle.Office2010;

            foreach (Control control in parentControl.Controls)
            {
                InternalApplyStyle(control);
            }
        }
        #endregion
    }
}
