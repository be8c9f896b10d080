#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Hit-testing for a vertical line. Only the X edge of the client rectangle counts as the line,
	/// and resizing is allowed only at the top and bottom.
	/// </summary>
	public class StiVerticalLinePrimitiveDesigner : StiComponentDesigner
	{
        #region Methods
        /// <summary>
        /// Gets an action from a point.
        /// Returns the designer action which will be perfomed, when user click by left button of a mouse on this component
        /// </summary>
        /// <param name="x">An X coordinate of a point.</param>
        /// <param name="y">An Y coordinate of a point.</param>
        /// <param name="component">Component in which a point is located.</param>
        /// <param name="forGetDesigner">Get action for GetDesigner(). False - its using in PointInRect(). True - its using in GetDesigner().</param>
        /// <returns>Designer action.</returns>
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component, bool forGetDesigner = false)
        {
            var line = component as StiVerticalLinePrimitive;
            // The grab band is the line size plus 3 hundredths of an inch on each side, converted
            // to page units. For example, a line of size 1 gives 4 hundredths of an inch each way.
            double sensitivity = component.Page.Unit.ConvertFromHInches((double)(3f + line.Size));            

            RectangleD rect = component.ClientRectangle;
            StiAction action = StiAction.None;

            // Área clickable (activa) del mouse de la línea vertical.
            if (rect.Y + sensitivity < y && 
                rect.Bottom - sensitivity > y && 
                rect.X - sensitivity < x && 
                rect.X + sensitivity > x)
            {
                action = StiAction.Move;
            }
            else
            {
                // Outside the grab band the shared handle logic decides. Locked, inherited or
                // position-restricted components are passed as unable to change position.
                action = StiActionUtils.PointInRect(
                    component.Page.Unit.ConvertFromHInches(4d),
                    x, 
                    y,
                    component.ClientRectangle,
                    component.SelectRectangle,
                    component.IsSelected,
                    component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
            }

            if (action == StiAction.Move)
            {
                // Restrictions on moving are ignored when the action is wanted for GetDesigner, so
                // a designer can still be found for an immovable line.
                if (!StiRestrictionsHelper.IsAllowMove(component) && !forGetDesigner) return StiAction.None;
                return action;                
            }
            else if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(component)) return StiAction.None;
                return action;
            }
            else
            {
                // Every action other than Move and Select, including None, is checked against the
                // resize restriction.
                if (!StiRestrictionsHelper.IsAllowResize(component)) return StiAction.None;
                return action;
            }
        }

        /// <summary>
        /// Gets an action from a point.
        /// Returns the designer action which will be perfomed, when user click by left button of a mouse on this component
        /// </summary>
        /// <param name="designer">Designer which manages this component.</param>
        /// <param name="comp">Component in which a point is located.</param>
        /// <param name="x">An X coordinate of a point.</param>
        /// <param name="y">An Y coordinate of a point.</param>
        /// <returns>Designer action.</returns>
        public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
        {
            var line = comp as StiVerticalLinePrimitive;
            double sensitivity = comp.Page.Unit.ConvertFromHInches((double)(3f + line.Size));

            var pageX = designer.XToPage(x);
            var pageY = designer.YToPage(y);

            var action = StiAction.None;
            // The client rectangle is converted to page coordinates so it can be compared with the
            // mouse point, which is also in page space.
            var clientRect = comp.ComponentToPage(comp.ClientRectangle);
            
            if (clientRect.Y + sensitivity < pageY && 
                clientRect.Bottom - sensitivity > pageY && 
                clientRect.X - sensitivity < pageX && 
                clientRect.X + sensitivity > pageX)
            {
                action = StiAction.Move;
            }
            else
            {
                action = base.PointInRect(designer, comp, x, y);
                switch (action)
                {
                    // A vertical line has no width to resize. Corner handles turn into plain top
                    // or bottom resizing.
                    case StiAction.SizeLeftTop:
                    case StiAction.SizeRightTop:                        
                        action = StiAction.SizeTop;
                        break;

                    case StiAction.SizeLeftBottom:
                    case StiAction.SizeRightBottom:                        
                        action = StiAction.SizeBottom;
                        break;

                    // Side handles move the line, because its width cannot be changed.
                    case StiAction.SizeLeft:
                    case StiAction.SizeRight:
                        action = StiAction.Move;
                        break;

                    default:                        
                        break;
                }
            }

            if (action == StiAction.Move)
            {
                if (!StiRestrictionsHelper.IsAllowMove(comp)) return StiAction.None;
                return action;
            }
            else if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(comp)) return StiAction.None;
                return action;
            }
            else
            {
                if (!StiRestrictionsHelper.IsAllowResize(comp)) return StiAction.None;
                return action;
            }
        }
        #endregion


        public StiVerticalLinePrimitiveDesigner(IStiDesignerBase designer):base (designer)
		{
		}
	}
}
