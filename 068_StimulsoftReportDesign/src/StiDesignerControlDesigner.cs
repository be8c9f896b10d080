using System.Windows.Forms.Design;

namespace Stimulsoft.Report.Design
{
    #region StiDesignerControlDesigner
    /// <summary>
    /// Design-time designer for the designer control; it can host child controls and turns off the
    /// editor's grid.
    /// </summary>
    internal class StiDesignerControlDesigner : ParentControlDesigner
    {
        #region Properties
        /// <summary>
        /// Gets whether to draw the grid.
        /// </summary>
        protected override bool DrawGrid => false;
        #endregion

        /// <summary>
        /// Creates a new instance of StiDesignerControlDesigner.
        /// </summary>
        public StiDesignerControlDesigner()
        {
        }
    }
    #endregion
}
