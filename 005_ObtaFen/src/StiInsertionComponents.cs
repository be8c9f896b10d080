/*
 * Places newly inserted components on the current page and switches the designer's select tool
 * into move mode so they follow the cursor. InsertGroups and InsertComponents each turn off
 * docking on their components and add them to the current page, then call Insert. Insert can snap
 * each selected component to the grid, finds the smallest Left and Top among the selected ones,
 * and shifts them all so that corner lands on the cursor while their relative layout stays the
 * same.
 */
extern alias StiReportDesign;
using Stimulsoft.Base.Drawing;
using ObtaFen.Tools;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using System;
using System.Windows;

namespace ObtaFen
{
    internal static class StiInsertionComponents
    {
        public static void InsertGroups(StiDesignerControl designer, StiReportDesign::Stimulsoft.Report.Design.StiGroup group, bool alignToGrid)
        {
            // Docking is turned off for every component before the group reaches the page.
            foreach (StiComponent comp in group.Components) comp.Dockable = false;
            group.InsertIntoPage(designer.Report.GetCurrentPage());

            Insert(designer, alignToGrid);
        }

        public static void InsertComponents(StiDesignerControl designer, StiComponentsCollection comps, bool alignToGrid)
        {
            ((StiContainer)designer.Report.GetCurrentPage()).ResetSelection();
            // Only the new components end up selected, because the old selection was just cleared,
            // so Insert moves only these.
            foreach (StiComponent comp in comps)
            {
                comp.Select();
                comp.Dockable = false;
            }
            ((StiContainer)designer.Report.GetCurrentPage()).Components.AddRange(comps);

            Insert(designer, alignToGrid);
        }

        public static void Insert(StiDesignerControl designer, bool alignToGrid)
        {
            var selectTool = designer.SelectToolService;

            // Marks the report as having components in motion while the select tool drags the new
            // items.
            designer.Report.Info.IsComponentsMoving = true;

            selectTool.Action = StiAction.Move;
            selectTool.InsertComponents = true;

            Point cursorPosition = designer.PageView.GetCurrentCursorPos();

            double maxLeft = 0;
            double maxTop = 0;

            StiPage page = designer.Report.GetCurrentPage();

            var selectedComponents = ((StiContainer)page).GetSelectedComponents();

            // The minimums start from the largest value so they don't stay at 0 for positive
            // coordinates; with no selection both stay 0.
            if (selectedComponents.Count > 0)
            {
                maxLeft = double.MaxValue;
                maxTop = double.MaxValue;
            }

            foreach (StiComponent comp in selectedComponents)
            {
                if (comp.IsSelected)
                {
                    if (alignToGrid)
                    {
                        // Snapping runs before the minimum is taken, so the offsets below are
                        // computed from the grid-aligned positions.
                        comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(page.GridSize, designer.Report.Info.AlignToGrid);
                    }

                    maxLeft = Math.Min(comp.Left, maxLeft);
                    maxTop = Math.Min(comp.Top, maxTop);
                }
            }

            foreach (StiComponent comp in selectedComponents)
            {
                if (comp.IsSelected)
                {
                    // Example: selected components at Left 30 and 50 with the cursor at X 10 give
                    // maxLeft 30, so each moves left by 20, to 10 and 30.
                    comp.Left -= maxLeft - cursorPosition.X;
                    comp.Top -= maxTop - cursorPosition.Y;
                }
            }

            // The move start is recorded at the current cursor position, so the drag that follows
            // is measured from this point.
            designer.PageView.StartPos = StiCursor.Position;
            selectTool.RedrawAll = true;
            // The select tool's Alt mode is set from the Alt key state at the moment of insertion.
            selectTool.AltKeyMode = selectTool.AltKey;
        }
    }
}
