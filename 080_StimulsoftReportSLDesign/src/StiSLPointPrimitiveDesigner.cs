/*
 * Gives point primitives a designer whose hit tests always answer StiAction.None, so no position
 * in component or screen coordinates ever yields a move, select or resize action for them.
 */
namespace Stimulsoft.Report.SLDesign
{
	using System.Windows.Browser;
	using Stimulsoft.Base.Drawing;

	using Stimulsoft.Base;
	using Stimulsoft.Base.Helpers;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Components.Design;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Units;
	using StiAction = Stimulsoft.Base.Drawing.StiAction;

    public class StiSLPointPrimitiveDesigner : StiComponentDesigner
    {
        #region Methods
        /// <summary>
        /// Ignores the coordinates and the component and returns None, so a pointer hit in
        /// component coordinates never starts an action.
        /// </summary>
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            return StiAction.None;
        }

		/// <summary>
		/// Screen-coordinate counterpart; it also returns None, without converting x and y to page
		/// units.
		/// </summary>
		public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
			return StiAction.None;
		}        
        #endregion

        #region ctor
		public StiSLPointPrimitiveDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
        #endregion


    }
}
