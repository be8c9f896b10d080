/*
 * Subclass whose type alone makes the base EditValue open the dashboard expression dialog before
 * any other branch is tried.
 */
#region Using directives

using System.Drawing.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Summary description for StiDashboardExpressionEditor.
    /// </summary>
    public class StiDashboardExpressionEditor : StiExpressionEditor
    {		
        #region Methods
        public StiDashboardExpressionEditor() : base()
        {
        }
        #endregion
    }
}
