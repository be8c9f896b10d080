/*
 * Places components onto the designer's current page and switches the select tool into a
 * move-and-insert state so they follow the cursor. Groups are added through the group's own page
 * insertion, while loose collections are selected and appended to the page's components; both
 * paths turn off Dockable and then call Insert. Insert works only on the page's selected
 * components: it optionally snaps them to the grid, finds the top-left corner of the whole
 * selection and shifts every selected component so that corner lands at the current cursor
 * position.
 */
extern alias StiReportDesign;
using System.Windows;
using Stimulsoft.Base.Drawing;
using ObtaFen.Tools;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;

namespace ObtaFen
{
    internal static class StiCloudInsertionComponents
    {
        public static void InsertGroups(StiDesignerControl designer, StiReportDesign::Stimulsoft.Report.Design.StiGroup group, bool alignToGrid)
        {
            foreach (StiComponent comp in group.Components)
                comp.Dockable = false;

            group.InsertIntoPage(designer.Report.GetCurrentPage());
            Insert(designer, alignToGrid);
        }

        public static void InsertComponents(StiDesignerControl designer, StiComponentsCollection comps, bool alignToGrid)
        {
            ((StiContainer)designer.Report.GetCurrentPage()).ResetSelection();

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
            var selectService = designer.SelectToolService;

            designer.Report.Info.IsComponentsMoving = true;
            selectService.Action = StiAction.Move;

            selectService.InsertComponents = true;
            // The cursor position is already in page units, measured from the margins, so it can
            // be compared directly with component Left and Top.
            var curPos = designer.PageView.GetCurrentCursorPos();

            double left = 0, top = 0;
            var page = designer.Report.GetCurrentPage();
            var selection = ((StiContainer)page).GetSelectedComponents();
            // Left and top start from the largest value so the minimums below are taken
            // over real positions, not the page origin.
            if (selection.Count > 0)
            {
                left = double.MaxValue;
                top = double.MaxValue;
            }
            foreach (StiComponent comp in selection)
            {
                if (comp.IsSelected)
                {
                    if (alignToGrid)
                    {
                        comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(page.GridSize, designer.Report.Info.AlignToGrid);
                    }
                    left = System.Math.Min(comp.Left, left);
                    top = System.Math.Min(comp.Top, top);
                }
            }

            foreach (StiComponent comp in selection)
            {
                if (comp.IsSelected)
                {
                    // Each component keeps its offset from the group's corner. For example, with
                    // the leftmost edge at 10 and the cursor at 30, Left drops by 10 - 30, so it
                    // grows by 20 and the leftmost component lands at 30.
                    comp.Left -= left - curPos.X;
                    comp.Top -= top - curPos.Y;
                }
            }

            // The raw screen cursor position is stored as the start point for the move that
            // follows.
            designer.PageView.StartPos = StiCursor.Position;

            selectService.RedrawAll = true;
            selectService.AltKeyMode = selectService.AltKey;
        }
    }
}
