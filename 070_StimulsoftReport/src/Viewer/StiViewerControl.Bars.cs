using System;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The viewer control's bars and its look as a program that holds the control sets them (the reports browser
    /// rounds the bars' corners, goes to the first page of a report it shows and gives the control its style).
    /// </summary>
    public partial class StiViewerControl
    {
        #region Properties
        /// <summary>
        /// Gets the tool bar of the viewer (its buttons of print, open, save, pages and zoom).
        /// </summary>
        public Bar ToolBar => tbTool;

        /// <summary>
        /// Gets the status bar of the viewer (the page numbers and the zoom).
        /// </summary>
        public Bar StatusBar => tbStatusBar;

        /// <summary>
        /// Gets the find bar of the viewer.
        /// </summary>
        public Bar FindBar => tbFindBar;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the visual theme of the program changes, so that the program that holds the viewer gives its
        /// own windows the new look.
        /// </summary>
        public event EventHandler GlobalGuiStyleChanged;

        private void OnGlobalGuiStyleChanged()
        {
            GlobalGuiStyleChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Goes to the first page of the report.
        /// </summary>
        public void FirstPage()
        {
            ButtonFirstPage_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gives the viewer its look. The viewer of this version has one look (the Metro bars), themed by the
        /// visual theme, whatever style is asked.
        /// </summary>
        public void ApplyStyle(StiGlobalGuiStyle style)
        {
            ApplyStyle();
        }
        #endregion
    }
}
