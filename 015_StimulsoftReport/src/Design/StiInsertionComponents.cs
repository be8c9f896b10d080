/*
 * Places a group or a collection of components on the current page so that they start out being
 * dragged under the cursor. InsertGroups and InsertComponents make each component non-dockable,
 * add the components to the current page, and then call Insert. Insert switches the select tool
 * into drag mode with its insert flag set. It then finds the top-left corner of the selected
 * components, snapping each to the grid first if requested, and shifts them so that this corner
 * sits at the current cursor position in page coordinates. The overloads without alignToGrid pass
 * false.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Report.Dialogs.Design;

#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Defines the StiInsertionComponents class.
    /// </summary>
	public class StiInsertionComponents
	{
        #region Methods
        public static void InsertGroups(StiDesigner designer, StiGroup group)
	    {
            InsertGroups(designer, group, false);
        }

        public static void InsertGroups(StiDesigner designer, StiGroup group, bool alignToGrid)
	    {
			#region Flags
			foreach (StiComponent comp in group.Components)
			{
				comp.Dockable = false;
			}
			#endregion

			// Unlike InsertComponents, this path neither clears nor sets the selection. Insert
			// moves only components that are selected after InsertIntoPage runs.
			group.InsertIntoPage(designer.Report.GetCurrentPage());
			Insert(designer, alignToGrid);
        }

	    public static void InsertComponents(StiDesigner designer, StiComponentsCollection comps)
	    {
            InsertComponents(designer, comps, false);
        }
        
        public static void InsertComponents(StiDesigner designer, StiComponentsCollection comps, bool alignToGrid)
	    {
            // Clearing the page selection first leaves the new components as the only selected
            // ones, so Insert moves just them and not components already on the page.
            designer.Report.GetCurrentPage().ResetSelection();

			#region Flags
			foreach (StiComponent comp in comps)
			{
				comp.Select();
				comp.Dockable = false;
			}
			#endregion
			
			designer.Report.GetCurrentPage().Components.AddRange(comps);
			Insert(designer, alignToGrid);
        }

        public static void Insert(StiDesigner designer)
        {
            Insert(designer, false);
        }

        public static void Insert(StiDesigner designer, bool alignToGrid)
	    {
            // Without a select tool service nothing is moved or dragged; the components stay where
            // they were added.
            StiSelectToolService tool = StiSelectToolService.GetSelectToolService(designer);

            if (tool != null)
            {
                // These three settings tell the select tool that a drag of inserted components is
                // already in progress.
                designer.Report.Info.IsComponentsMoving = true;
                tool.Action = StiAction.Drag;
                tool.InsertComponents = true;

                PointD cursor = designer.PageView.GetCurrentCursorPos();
                double deltaX = 0d;
                double deltaY = 0d;
                StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();

                #region Prepare components
                // The minimum search starts from the largest value. An empty selection leaves both
                // deltas at zero and moves nothing.
                if (comps.Count > 0)
                {
                    deltaX = double.MaxValue;
                    deltaY = double.MaxValue;                    
                }
                foreach (StiComponent comp in comps)
                {
                    if (comp.IsSelected)
                    {
                        #region Align components to grid
                        if (alignToGrid)
                        {
                            comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(
                                designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);
                        }
                        #endregion

                        // Left and Top are read after any grid alignment, so the minimum reflects
                        // the snapped positions.
                        deltaX = Math.Min(comp.Left, deltaX);
                        deltaY = Math.Min(comp.Top, deltaY);
                    }
                }
                #endregion

                #region Move components for start position
                foreach (StiComponent comp in comps)
                {
                    if (comp.IsSelected)
                    {
                        // For example, components at (10,20) and (30,5) give deltaX 10 and deltaY
                        // 5. With the cursor at (100,50), they move to (100,65) and (120,50),
                        // keeping their layout with the top-left corner at the cursor.
                        comp.Left -= deltaX - cursor.X;
                        comp.Top -= deltaY - cursor.Y;
                    }
                }
                #endregion

                // StartPos takes screen coordinates from Cursor.Position, unlike the page-space
                // cursor used for the shift above.
                designer.PageView.StartPos = new Point(Cursor.Position.X, Cursor.Position.Y);

                StiSelectToolService stool = StiSelectToolService.GetSelectToolService(designer);
                stool.RedrawAll = true;
                // AltKeyMode is seeded from the Alt key state at the moment the insert drag
                // begins.
                stool.AltKeyMode = stool.AltKey;
            }
	    }
	    #endregion

        /// <summary>
        /// The private constructor prevents instances, since every member is static.
        /// </summary>
        private StiInsertionComponents()
        {
        }
    }
}
