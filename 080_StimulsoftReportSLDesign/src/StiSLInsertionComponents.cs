/*
 * Places new components on the current report page and starts a designer move so the user can drag
 * them into place. InsertGroups and InsertComponents add their components to the page with docking
 * turned off, and InsertComponents also makes them the page's only selection. Both then call
 * Insert, which acts on whatever components the page reports as selected. Insert shifts those
 * components together so their top-left corner sits at the select tool's cursor position, and
 * switches the select tool into move mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using System.Windows;

namespace Stimulsoft.Report.SLDesign
{
    internal static class StiSLInsertionComponents
    {
        #region Methods

        /// <summary>
        /// Inserts groups of components in the form.
        /// </summary>
        /// <param name="designer">Main class for all designer.</param>
        /// <param name="alignToGrid">Specifies whether align to grid</param>
        /// <param name="group">Group of components.</param>
        public static void InsertGroups(StiSLDesignerControl designer, StiGroup group, bool alignToGrid = false)
        {
            // Docking is cleared for each component so that Insert can set their Left and Top
            // directly.
            foreach (StiComponent comp in group.Components)
                comp.Dockable = false;

            group.InsertIntoPage(designer.Report.GetCurrentPage());
            Insert(designer, alignToGrid);
        }

        /// <summary>
        /// Inserts components in the form.
        /// </summary>
        /// <param name="designer">Main class for all designer.</param>
        /// <param name="alignToGrid">Specifies whether align to grid</param>
        /// <param name="comps">Components.</param>
        public static void InsertComponents(StiSLDesignerControl designer, StiComponentsCollection comps, bool alignToGrid = false)
        {
            ((StiContainer)designer.Report.GetCurrentPage()).ResetSelection();
            // The old selection was cleared first, so only the newly added components are selected
            // and moved by Insert.
            foreach (StiComponent comp in comps)
            {
                comp.Select();
                comp.Dockable = false;
            }
            ((StiContainer)designer.Report.GetCurrentPage()).Components.AddRange(comps);
            Insert(designer, alignToGrid);
        }

        public static void Insert(StiSLDesignerControl designer, bool alignToGrid = false)
        {
            var selectTool = designer.SelectTool;
            if (selectTool != null)
            {
                // These settings turn the insertion into a move already in progress, so the select
                // tool carries the new components with the cursor.
                designer.Report.Info.IsComponentsMoving = true;
                selectTool.Action = StiAction.Move;
                selectTool.InsertComponents = true;

                StiPage page = designer.Report.GetCurrentPage();
                var unit = page.Unit;
                // The cursor position is divided by zoom to get unzoomed hundredths of an inch,
                // then converted to the page unit; for example, X 200 at zoom 2 gives 100
                // hundredths, which is one inch.
                var pos = new Point(designer.SelectTool.position.X / page.Zoom, designer.SelectTool.position.Y / page.Zoom);
                var startPos = new Point(unit.ConvertFromHInches(pos.X), unit.ConvertFromHInches(pos.Y));

                double minLeft = 0;
                double minTop = 0;

                StiComponentsCollection comps = ((StiContainer)page).GetSelectedComponents();

                // With no selection both minimums stay 0 and nothing is shifted; otherwise they
                // start at MaxValue so the first Math.Min takes a real component edge.
                if (comps.Count > 0)
                {
                    minLeft = double.MaxValue;
                    minTop = double.MaxValue;
                }

                foreach (StiComponent comp in comps)
                {
                    if (comp.IsSelected)
                    {
                        //aligning to grid
                        if (alignToGrid)
                        {
                            comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(page.GridSize, designer.Report.Info.AlignToGrid);
                        }

                        // The minimums are taken after grid alignment, so they match the aligned
                        // rectangles.
                        minLeft = Math.Min(comp.Left, minLeft);
                        minTop = Math.Min(comp.Top, minTop);
                    }
                }

                foreach (StiComponent comp in comps)
                {
                    if (comp.IsSelected)
                    {
                        // Every selected component moves by the same amount, which keeps their
                        // relative layout; with minLeft 3 and startPos.X 1, Lefts of 3 and 5
                        // become 1 and 3.
                        comp.Left -= minLeft - startPos.X;
                        comp.Top -= minTop - startPos.Y;
                    }
                }

                designer.PageView.StartPos = pos;               
                selectTool.AltKeyMode = selectTool.AltKey;
            }
        }

        #endregion
    }
}
