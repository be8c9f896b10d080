/*
 * Puts components on the current page and hands them to the select tool in move mode. Each entry
 * point first turns off docking on the incoming components. A group is placed through
 * InsertIntoPage; a collection is added as the new selection. Both then call Insert, which can
 * snap the selected components to the grid and shifts them so their shared top-left corner lands
 * on the cursor.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfInsertionComponents
    {
        #region Methods
        public static void InsertGroups(StiWpfDesignerControl designer, Stimulsoft.Report.Design.StiGroup group)
        {
            InsertGroups(designer, group, false);
        }

        public static void InsertGroups(StiWpfDesignerControl designer, Stimulsoft.Report.Design.StiGroup group, bool alignToGrid)
        {
            foreach (StiComponent comp in group.Components)
            {
                comp.Dockable = false;
            }
            group.InsertIntoPage(designer.Report.GetCurrentPage());

            Insert(designer, alignToGrid);
        }

        public static void InsertComponents(StiWpfDesignerControl designer, StiComponentsCollection comps)
        {
            InsertComponents(designer, comps, false);
        }

        public static void InsertComponents(StiWpfDesignerControl designer, StiComponentsCollection comps, bool alignToGrid)
        {
            // The old selection is cleared first so that Insert moves only the components added
            // here.
            designer.Report.GetCurrentPage().ResetSelection();
            foreach (StiComponent comp in comps)
            {
                comp.Select();
                comp.Dockable = false;
            }
            designer.Report.GetCurrentPage().Components.AddRange(comps);

            Insert(designer, alignToGrid);
        }

        public static void Insert(StiWpfDesignerControl designer)
        {
            Insert(designer, false);
        }

        public static void Insert(StiWpfDesignerControl designer, bool alignToGrid)
        {
            // Without a select tool service, nothing is flagged or moved.
            var selectService = StiWpfSelectToolService.GetSelectToolService(designer);
            if (selectService != null)
            {
                // Flags the report as moving components and switches the select tool to a move
                // that inserts components.
                designer.Report.Info.IsComponentsMoving = true;
                selectService.Action = StiAction.Move;
                selectService.InsertComponents = true;

                var curPos = designer.PageView.GetCurrentCursorPos();
                double left = 0;
                double top = 0;

                var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                // Starts from the largest value, not from zero, so the minimum is the real
                // top-left corner of the snapped positions even when every coordinate is
                // positive. With no selection nothing is moved.
                if (comps.Count > 0)
                {
                    left = double.MaxValue;
                    top = double.MaxValue;
                }

                // Snapping happens before the minimum is taken, so the corner is measured on the
                // grid-aligned rectangles.
                foreach (StiComponent comp in comps)
                {
                    if (comp.IsSelected)
                    {
                        if (alignToGrid)
                            comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);

                        left = System.Math.Min(comp.Left, left);
                        top = System.Math.Min(comp.Top, top);
                    }
                }

                foreach (StiComponent comp in comps)
                {
                    if (comp.IsSelected)
                    {
                        // Example: selected components at (10,20) and (30,5) give left 10 and top
                        // 5. With the cursor at (100,50), the first moves to (100,65) and the
                        // second to (120,50), so the group's corner sits on the cursor.
                        comp.Left -= (left - curPos.X);
                        comp.Top -= (top - curPos.Y);
                    }
                }

                // Records the cursor position as the start point of the move that follows.
                designer.PageView.StartPos = StiCursor.Position;

                var service = StiWpfSelectToolService.GetSelectToolService(designer);
                service.RedrawAll = true;
                // Copies the current Alt key state into the mode the tool uses during the move.
                service.AltKeyMode = service.AltKey;
            }
        }
        #endregion

        private StiWpfInsertionComponents()
        {
        }
    }
}
