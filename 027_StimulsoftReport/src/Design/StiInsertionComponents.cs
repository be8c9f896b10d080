/*
 * Places components on the designer's current page and starts a move-resize drag so that they
 * follow the cursor. The group and collection overloads first put their components onto the page,
 * then all paths end in Insert. Insert switches the select tool into an inserting move-resize
 * mode, optionally snaps each selected component to the grid, and shifts the selection so that its
 * top-left corner lands on the cursor. Insert moves only the page's selected components, so they
 * must be on the page and selected before it runs.
 */
#region Using directives

using System;
using System.Windows.Forms;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.Design.Tools;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Only static helpers; the private constructor blocks instances.
    /// </summary>
    public class StiInsertionComponents
    {
        public static void InsertGroups(StiDesignerControl designer, StiGroup group)
        {
            InsertGroups(designer, group, false);
        }
        
        public static void InsertGroups(StiDesignerControl designer, StiGroup group, bool alignToGrid)
        {
            InsertGroups(designer.Report.GetCurrentPage(), group);
            Insert(designer, alignToGrid);
        }

        /// <summary>
        /// Puts the group on the page (the components that the page type can hold, as the page's own).
        /// </summary>
        public static void InsertGroups(StiPage page, StiGroup group)
        {
            // A copy is taken because the group's own collection is cleared and refilled below.
            var components = group.Components.ToList();
            components = StiComponentsByPageTypeFiltrator.Filter(page, components);
            // The group keeps only the components the filter returned, in the filter's order.
            group.Components.Clear();
            foreach (StiComponent supported in components)
            {
                group.Components.Add(supported);
            }

            foreach (StiComponent component in components)
            {
                // Undocks each component, so the Left and Top that Insert sets are what place it.
                component.Dockable = false;

                // Inherited components become the page's own; for a container, each component
                // returned by its GetComponents is also cleared.
                if (component.Inherited)
                {
                    component.Inherited = false;

                    if (component is StiContainer) 
                    {
                        foreach (StiComponent comp in (component as StiContainer).GetComponents())
                        {
                            comp.Inherited = false;
                        }
                    }
                }
            }

            group.InsertIntoPage(page);
        }

        public static void InsertComponents(StiDesignerControl designer, StiComponentsCollection comps)
        {
            InsertComponents(designer, comps, false);
        }

        /// <summary>
        /// Resetting the selection first means that only the newly added components are selected
        /// and so moved by Insert.
        /// </summary>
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

        public static void Insert(StiDesignerControl designer)
        {
            Insert(designer, false);
        }

        public static void Insert(StiDesignerControl designer, bool alignToGrid)
        {
            var selectToolService = StiSelectToolService.GetSelectToolService(designer);
            // Without a select tool service nothing is moved, and the components stay where they
            // were added.
            if (selectToolService == null) return;

            designer.Report.Info.IsComponentsMoving = true;

            selectToolService.Action =  StiAction.MoveResize;
            selectToolService.InsertComponents = true;
            var cipoint = designer.PageView.GetCurrentCursorPos();

            double Left = 0;
            double Top = 0;

            // The minimum starts from the largest value, so the result is the real top-left
            // corner of the snapped positions and not the page origin.
            var comps = ((StiContainer)designer.Report.GetCurrentPage()).GetSelectedComponents();
            // With no selected components, Left and Top stay 0 and the loops below do nothing.
            if (comps.Count > 0)
            {
                Left = double.MaxValue;
                Top = double.MaxValue;
            }
                                              
            foreach (StiComponent comp in (StiComponentsCollection)comps)
            {
                if (comp.IsSelected)
                {
                    if (alignToGrid)
                    {
                        comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);
                    }

                    Left = Math.Min(comp.Left, Left);
                    Top = Math.Min(comp.Top, Top);
                }
            }
            
            foreach (StiComponent comp in (StiComponentsCollection) comps)
            {
                if (comp.IsSelected)
                {
                    // Example: the selection's corner is (50,30) and the cursor is (10,20); a
                    // component at (60,40) moves by 40 and 10 to (20,30), and the corner moves to
                    // (10,20).
                    comp.Left -= Left - cipoint.X;
                    comp.Top -= Top - cipoint.Y;
                }
            }

            // The screen cursor position becomes the drag's starting point for the moves that
            // follow.
            designer.PageView.StartPos = Cursor.Position;
            StiSelectToolService toolService = StiSelectToolService.GetSelectToolService(designer);
            toolService.RedrawAll = true;           
            // Alt mode for the drag is taken from the Alt key's state at this moment.
            toolService.AltKeyMode = toolService.AltKey;


        }

        private StiInsertionComponents()
        {
        }

    }

}
