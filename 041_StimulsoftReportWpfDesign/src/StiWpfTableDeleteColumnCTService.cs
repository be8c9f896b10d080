/*
 * Provides the delete-column command of the table submenu. The two-argument CreateMenuItem keeps
 * the designer and table for the click handler, and it enables the item only while the table has
 * more than one column. On click, the handler maps each selected cell to its column. It then
 * deletes the span from the lowest to the highest of those columns and refreshes the components
 * that the table reports as deleted.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableDeleteColumnCTService : StiWpfCTService
    {
        #region Fields
        /// <summary>
        /// Table the item was built for; set by CreateMenuItem and read by the click handler.
        /// </summary>
        private StiTable table;
        #endregion

        #region Properties
        public override StiPageType PageType => StiPageType.Dashboard;

        public override string GroupCategory => "object";

        public override int Position => 40;
        #endregion

        public override Type GetInterfaceType()
        {
            return null;
        }

        #region Methods.static
        public static StiWpfTableDeleteColumnCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableDeleteColumnCTService)) as StiWpfTableDeleteColumnCTService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds no item from the designer alone; the entry is made by the overload that also
        /// takes the table.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            return null;
        }

        public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;

            // Disabled at a single column, so the last column cannot be deleted.
            StiMenuItem mi = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuDeleteColumn").Replace("&", "_"),
                IsEnabled = table.ColumnCount > 1,
                Icon = StiDesignerWpfImages.Actions.DeleteColumn().ToImage()
            };

            mi.Click += miDeleteColumn_Click;

            return mi;
        }

        private void miDeleteColumn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuDeleteColumn"));

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            // The stack only gathers column indices; popping order does not matter, since only the
            // minimum and maximum are kept.
            Stack<int> cells = new Stack<int>();
            for (int index = 0; index < comps.Count; index++)
            {
                int posFrom = ((StiContainer)table).Components.IndexOf(comps[index]);

                int line = posFrom / table.ColumnCount;
                cells.Push(posFrom - line * table.ColumnCount);
            }
            // The first popped column seeds both bounds; Pop throws InvalidOperationException on
            // an empty stack, so at least one component must be selected.
            int backPos = cells.Pop();
            int fromPos = backPos;
            while (cells.Count > 0)
            {
                int index = cells.Pop();
                if (backPos < index) backPos = index;
                if (fromPos > index) fromPos = index;
            }

            // Columns between the bounds are included even if none of their cells was selected:
            // columns 1 and 3 give the range 1 to 3.
            var deletedComps = table.DeleteColumns(fromPos, backPos);
            // The refresh happens only when the table returns a non-null list, which becomes the
            // set of components to update.
            if (deletedComps != null)
            {
                designer.ComponentsToUpdate = deletedComps;
                designer.Refresh();
            }
        }
        #endregion
    }
}
