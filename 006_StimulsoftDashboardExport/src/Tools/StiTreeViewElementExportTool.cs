/*
 * Exports a tree-view element as a list-box style list in which each row has an expander triangle
 * and a check mark. RenderItems fetches the element's cached data and builds the tree items. It
 * then computes each row's text, check style and expanded flag, and passes these three lists to
 * the base RenderItems. The base then draws each row through the overridden RenderItem, which
 * places the expander and shifts the rest of the row to the right.
 */
using System.Linq;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class StiTreeViewElementExportTool : StiListBoxElementExportTool
    {
        #region Methods.Render
        public override void Render(IStiElement element, StiPanel destination, Stimulsoft.Base.Drawing.RectangleD rect, Settings.StiDashboardExportSettings settings)
        {
            base.Render(element, destination, rect, settings);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Maps the element's user filters onto a check style. With no filters every item is
        /// checked, and a "Nothing" filter leaves every item unchecked. A parent combines its
        /// children's styles recursively: for example, child A checked and child B unchecked gives
        /// DotRectangle. A parent with an empty child list also counts as checked, because All is
        /// true on an empty list. A leaf is checked only when an EqualTo filter's value equals
        /// item.ToString().
        /// </summary>
        private StiCheckStyle GetCheckStyle(IStiElement element, StiTreeItem item)
        {
            // This direct cast throws InvalidCastException if the element does not implement
            // IStiUserFilters.
            var filterElement = (Data.Engine.IStiUserFilters)element;
            if (!filterElement.UserFilters.Any()) return StiCheckStyle.CheckRectangle;

            if (filterElement.UserFilters.Any(f => f.Condition == Data.Engine.StiDataFilterCondition.Nothing)) return StiCheckStyle.NoneRectangle;

            if (item.Items != null)
            {
                var checkStyles = item.Items.Select(i => GetCheckStyle(element, i)).ToList();
                if (checkStyles.All(c => c == StiCheckStyle.CheckRectangle)) return StiCheckStyle.CheckRectangle;
                if (checkStyles.All(c => c == StiCheckStyle.NoneRectangle)) return StiCheckStyle.NoneRectangle;

                return StiCheckStyle.DotRectangle;
            }

            var result = filterElement.UserFilters.Any(f => f.Condition == Data.Engine.StiDataFilterCondition.EqualTo && f.Value == item.ToString());
            return result ? StiCheckStyle.CheckRectangle : StiCheckStyle.NoneRectangle;
        }
        #endregion

        #region Methods.RenderItems
        protected override void RenderItems(StiPanel destination, Stimulsoft.Base.Drawing.RectangleD rect, IStiElement element, bool allowOpacity, double scaleFactor)
        {
            var dataTable = Report.Dashboard.StiElementDataCache.TryToGetOrCreate(element, Data.Engine.StiDataRequestOption.All);
            if (dataTable == null) return;

            var treeViewElement = element as IStiTreeViewElement;

            bool expandFirstItem = false;
            var items = StiTreeViewHelper.FetchItems(dataTable, treeViewElement.ShowBlanks);

            // A single root with children is shown opened: its children are appended after it. For
            // example, root R with children X and Y gives rows R, X, Y with expanded flags true,
            // false, false. Deeper levels are not added.
            if (items?.Count == 1)
            {
                if (items[0].Items?.Count > 0)
                {
                    items = items.Concat(items[0].Items).ToList();
                    expandFirstItem = true;
                }
            }

            // Null items become empty strings. If FetchItems returns null, all three lists passed
            // on are null.
            var values = items?.Select(i => i == null ? string.Empty : i.ToString()).ToList();
            var checkStyles = items?.Select(i => GetCheckStyle(element, i)).ToList();
            // Compares by reference against the first row, so only the root can be marked
            // expanded, and only when expandFirstItem is set.
            var expandedItems = items?.Select(i => expandFirstItem && i == items.First()).ToList();
            RenderItems(destination, rect, element, values, checkStyles, expandedItems, allowOpacity, scaleFactor);
        }

        protected override void RenderItem(StiPanel destination, Stimulsoft.Base.Drawing.RectangleD rect, IStiElement element, string value, StiCheckStyle checkStyle, Stimulsoft.Base.Drawing.StiBorderSides lineSide, bool drawCheckBox, bool drawRadioButton, bool expandItem, bool allowOpacity, double scaleFactor)
        {
            // The localized "All" row gets no expander and no indent. Every other row gets its
            // triangle drawn first, and its check box and text are then moved right by half a
            // check-box width.
            if (value != Drawing.Helpers.StiLocHelper.LocAll)
            {
                RenderExpander(destination, rect, element, expandItem);

                rect.X += Base.Dashboard.StiElementConsts.ListBox.CheckBoxWidth / 2;
                rect.Width -= Base.Dashboard.StiElementConsts.ListBox.CheckBoxWidth / 2;
            }

            base.RenderItem(destination, rect, element, value, checkStyle, lineSide, drawCheckBox, drawRadioButton, expandItem, allowOpacity, scaleFactor); 
        }

        private static void RenderExpander(StiPanel destination, Stimulsoft.Base.Drawing.RectangleD rect, IStiElement element, bool expandItem)
        {
            // Worked example for a row 40 high: the triangle's top is Y + 20 - 5 = Y + 15 and its
            // height is 10, so it is centred on the row. Its width is a third of the check-box
            // width.
            rect = new Stimulsoft.Base.Drawing.RectangleD(rect.X, rect.Y + rect.Height / 2 - rect.Height / 8, Base.Dashboard.StiElementConsts.ListBox.CheckBoxWidth / 3, rect.Height / 4);

            var components = destination.Components;

            // The triangle points Left when the row is expanded and Right otherwise. It is filled
            // dim gray, and StiPenStyle.None gives it no outline.
            var shape = new StiShape(rect)
            {
                Name = element.Name + "_ItemExpander",
                ShapeType = new Report.Components.ShapeTypes.StiTriangleShapeType(expandItem ? Report.Components.ShapeTypes.StiShapeDirection.Left : Report.Components.ShapeTypes.StiShapeDirection.Right),
                Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.DimGray),
                Style = Base.Drawing.StiPenStyle.None
            };

            components.Add(shape);
        }
        #endregion
    }
}
