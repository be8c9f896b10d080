/*
 * Builds a context menu of sort choices for a dashboard element and applies the chosen one to the
 * element's user sort list. CreateItems first loads the manually entered data table when a chart
 * is in manual-entry mode. It then calls a chain of creators: key items for arguments, values, X
 * and Y values, series and sort-by, then a variation item, a none item, and finally ascending and
 * descending items. Meters come from the manual table when it is loaded, otherwise from the chart,
 * indicator, progress or gauge element. Each click closes the menu, changes the sort and redraws
 * the element's area in the designer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design.Dashboard.Chart
{
    /// <summary>
    /// Sort lives on the element, not here, so reopening the menu after a click shows checks that
    /// match the latest choice.
    /// </summary>
    public class StiSortMenu
    {
        #region Methods
        /// <summary>
        /// Redraws only the element's screen area. The client rectangle is converted to screen
        /// coordinates against the designer control, then grown by 2 pixels on each side, so a 100
        /// by 50 rectangle becomes 104 by 54 starting 2 pixels up and left, which takes in a thin
        /// border around the component.
        /// </summary>
        private void Invalidate()
        {
            var component = Element as Stimulsoft.Report.Components.StiComponent;
            var designerControl = (component.Report.Designer.DesignerControl as StiDesignerControl);
            var rect = StiConvert.RectangleToScreen(designerControl, component.ClientRectangle);
            rect.Inflate(2, 2);

            designerControl.Builder.Redraw(rect);
        }

        /// <summary>
        /// The parameter is used only to pick dark mode; every item is built from the Element given
        /// to the constructor.
        /// </summary>
        public virtual void CreateItems(IStiElement element)
        {
            // This must run before the creators, because every fetch helper checks ManualDataTable
            // to choose between the manual table and the element's own meters.
            FetchManualDataTable();

            Menu.IsDarkMode = Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(element);

            // Every creator only appends, so clearing first keeps items from an earlier opening
            // from piling up.
            Menu.Items.Clear();

            // The order of these calls is the order of items in the menu; a key creator that finds
            // no meter or no non-blank label adds nothing.
            CreateSortByArguments();
            CreateSortByValues();
            CreateSortByXValues();
            CreateSortByYValues();
            CreateSortBySeries();
            CreateSortBySortBy();
            CreateSortByVariation();
            CreateSortByNone();

            // The separator and both direction items appear only when a sort rule exists; the
            // direction creators check the same condition themselves.
            if (Sort != null && Sort.Count > 0)
                Menu.Items.Add(new StiSeparatorContextMenuItem());

            CreateSortAscending();
            CreateSortDescending();
        }

        private void FetchManualDataTable()
        {
            // Only chart elements are read for manual data; outside manual-entry mode
            // ManualDataTable is not assigned here.
            if (Element is IStiChartElement)
            {
                var manuallyEnteredDataElement = Element as IStiManuallyEnteredData;
                if (manuallyEnteredDataElement != null && manuallyEnteredDataElement.DataMode == StiDataMode.ManuallyEnteringData)
                    ManualDataTable = manuallyEnteredDataElement.GetManuallyEnteredDataTable();
            }
        }

        /// <summary>
        /// For a chart with a loaded manual table, the Value column must hold more than one
        /// distinct cell value, otherwise null is returned and no value items are built. Indicator,
        /// progress and gauge elements give their single value meter only when they also have a
        /// series meter.
        /// </summary>
        private List<IStiMeter> FetchAllValues()
        {
            if (ChartElement != null)
            {
                if (ManualDataTable != null)
                {
                    if (!IsValuePresentedInManualData())
                        return null;

                    return ManualDataTable?.Meters?.Where(m => m.Key == "Value")?.ToList();
                }
                return ChartElement.FetchAllValues();
            }

            if (IndicatorElement?.GetSeries() != null)
            {
                if (IndicatorElement?.GetValue() != null)
                    return new List<IStiMeter> { IndicatorElement?.GetValue() };
            }

            if (ProgressElement?.GetSeries() != null)
            {
                if (ProgressElement?.GetValue() != null)
                    return new List<IStiMeter> { ProgressElement?.GetValue() };
            }

            if (GaugeElement?.GetSeries() != null)
            {
                if (GaugeElement?.GetValue() != null)
                    return new List<IStiMeter> { GaugeElement?.GetValue() };
            }

            return null;
        }

        /// <summary>
        /// X values come only from charts; with a manual table the gate is the same Value column
        /// check used by FetchAllValues, and the result is the meters keyed "XValue".
        /// </summary>
        private List<IStiMeter> FetchAllXValues()
        {
            if (ChartElement != null)
            {
                if (ManualDataTable != null)
                {
                    if (!IsValuePresentedInManualData())
                        return null;

                    return ManualDataTable?.Meters?.Where(m => m.Key == "XValue")?.ToList();
                }
                return ChartElement.FetchAllXValues();
            }

            return null;
        }

        /// <summary>
        /// Works like FetchAllXValues, returning the meters keyed "YValue" from a manual table or
        /// the chart's own Y values.
        /// </summary>
        private List<IStiMeter> FetchAllYValues()
        {
            if (ChartElement != null)
            {
                if (ManualDataTable != null)
                {
                    if (!IsValuePresentedInManualData())
                        return null;

                    return ManualDataTable?.Meters?.Where(m => m.Key == "YValue")?.ToList();
                }
                return ChartElement.FetchAllYValues();
            }

            return null;
        }

        /// <summary>
        /// For indicator, progress and gauge elements the target meter is returned in the argument
        /// slot, again only when a series meter exists.
        /// </summary>
        private List<IStiMeter> FetchAllArguments()
        {
            if (ChartElement != null)
            {
                if (ManualDataTable != null)
                {
                    if (!IsArgumentPresentedInManualData())
                        return null;

                    return ManualDataTable?.Meters?.Where(m => m.Key == "Argument")?.ToList();
                }
                return ChartElement.FetchAllArguments();
            }

            if (IndicatorElement?.GetSeries() != null)
            {
                if (IndicatorElement?.GetTarget() != null)
                    return new List<IStiMeter> { IndicatorElement?.GetTarget() };
            }

            if (ProgressElement?.GetSeries() != null)
            {
                if (ProgressElement?.GetTarget() != null)
                    return new List<IStiMeter> { ProgressElement?.GetTarget() };
            }

            if (GaugeElement?.GetSeries() != null)
            {
                if (GaugeElement?.GetTarget() != null)
                    return new List<IStiMeter> { GaugeElement?.GetTarget() };
            }

            return null;
        }

        /// <summary>
        /// Returns a single meter, and the else-if chain lets the first matching element type win.
        /// With a manual table the Series column must hold more than one distinct value, and then
        /// the first meter keyed "Series" is taken.
        /// </summary>
        private IStiMeter GetSeries()
        {
            if (ChartElement != null)
            {
                if (ManualDataTable != null)
                {
                    if (!IsSeriesPresentedInManualData())
                        return null;

                    return ManualDataTable?.Meters?.Where(m => m.Key == "Series")?.FirstOrDefault();
                }
                return ChartElement.GetSeries();
            }
            else if (IndicatorElement?.GetSeries() != null)
                return IndicatorElement?.GetSeries();
            else if (ProgressElement?.GetSeries() != null)
                return ProgressElement?.GetSeries();
            else if (GaugeElement?.GetSeries() != null)
                return GaugeElement?.GetSeries();

            return null;
        }

        /// <summary>
        /// Only charts give a sort-by meter; with a manual table it is gated by the Series column
        /// check, then the first meter keyed "SortBy" is taken.
        /// </summary>
        private IStiMeter GetSortBy()
        {
            if (ChartElement != null)
            {
                if (ManualDataTable != null)
                {
                    if (!IsSeriesPresentedInManualData())
                        return null;

                    return ManualDataTable?.Meters?.Where(m => m.Key == "SortBy")?.FirstOrDefault();
                }
                return ChartElement.GetSortBy();
            }

            return null;
        }

        /// <summary>
        /// The Value meter's index in Meters is used as the column index in every row, and the
        /// distinct cells in that column are counted. Cells 5, 5, 5 give one distinct value and
        /// false; cells 5, 7 give two and true. A missing Value meter also gives false.
        /// </summary>
        private bool IsValuePresentedInManualData()
        {
            var meter = ManualDataTable.Meters.FirstOrDefault(m => m.Key == "Value");
            if (meter == null)
                return false;

            int meterIndex = ManualDataTable.Meters.IndexOf(meter);

            return ManualDataTable.Rows.Select(r => r[meterIndex]).Distinct().Count() > 1;
        }

        /// <summary>
        /// Same distinct-value test as the Value check, applied to the Argument column.
        /// </summary>
        private bool IsArgumentPresentedInManualData()
        {
            var meter = ManualDataTable.Meters.FirstOrDefault(m => m.Key == "Argument");
            if (meter == null)
                return false;

            int meterIndex = ManualDataTable.Meters.IndexOf(meter);

            return ManualDataTable.Rows.Select(r => r[meterIndex]).Distinct().Count() > 1;
        }

        /// <summary>
        /// Same distinct-value test applied to the Series column; GetSeries and GetSortBy both rely
        /// on it.
        /// </summary>
        private bool IsSeriesPresentedInManualData()
        {
            var meter = ManualDataTable.Meters.FirstOrDefault(m => m.Key == "Series");
            if (meter == null)
                return false;

            int meterIndex = ManualDataTable.Meters.IndexOf(meter);

            return ManualDataTable.Rows.Select(r => r[meterIndex]).Distinct().Count() > 1;
        }

        /// <summary>
        /// Builds one combined item for all arguments by joining their non-blank labels with
        /// commas. Labels Region and City give the localized SortBy text followed by "Region,
        /// City". The item is tagged and checked by the first argument meter alone, so a click
        /// sorts by that meter's key.
        /// </summary>
        protected virtual void CreateSortByArguments()
        {
            if (FetchAllArguments() == null) return;

            var args = FetchAllArguments().Select(a => StiLabelHelper.GetLabel(a)).Where(a => !String.IsNullOrWhiteSpace(a));
            if (!args.Any())
                return;

            var title = string.Join(", ", args);
            var argument = FetchAllArguments().FirstOrDefault();
            var item = new StiContextMenuItem
            {
                Text = Loc.GetMain("SortBy") + " " + title,
                Checked = Sort != null && Sort.Any(r => r.Key == argument.Key),
                Tag = argument
            };

            // The key is read from the clicked item's Tag, and the current direction is kept, so
            // switching keys from a descending sort stays descending. The new list replaces the
            // old one, so earlier rules are dropped.
            item.Click += (sender, args) =>
            {
                Menu.Close();
                Sort = new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()).ToList();
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// Adds one item per value meter, tagged with its meter so a click sorts by that key; an
        /// item is checked when any existing rule uses that meter's key.
        /// </summary>
        protected virtual void CreateSortByValues()
        {
            if (FetchAllValues() == null) return;

            foreach (var value in FetchAllValues())
            {
                var title = StiLabelHelper.GetLabel(value);

                // A value with a blank label gets no item.
                if (String.IsNullOrWhiteSpace(title))
                    continue;

                var item = new StiContextMenuItem
                {
                    Text = Loc.GetMain("SortBy") + " " + title,
                    Checked = Sort != null && Sort.Any(r => r.Key == value.Key),
                    Tag = value
                };

                item.Click += (sender, args) =>
                {
                    Menu.Close();
                    Sort = new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()).ToList();
                    Invalidate();
                };

                Menu.Items.Add(item);
            }
        }

        /// <summary>
        /// Same item shape as the value items, built from the X value meters.
        /// </summary>
        protected virtual void CreateSortByXValues()
        {
            if (FetchAllXValues() == null) return;

            foreach (var value in FetchAllXValues())
            {
                var title = StiLabelHelper.GetLabel(value);

                if (String.IsNullOrWhiteSpace(title))
                    return;

                var item = new StiContextMenuItem
                {
                    Text = Loc.GetMain("SortBy") + " " + title,
                    Checked = Sort != null && Sort.Any(r => r.Key == value.Key),
                    Tag = value
                };

                item.Click += (sender, args) =>
                {
                    Menu.Close();
                    Sort = new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()).ToList();
                    Invalidate();
                };

                Menu.Items.Add(item);
            }
        }

        /// <summary>
        /// Same item shape as the value items, built from the Y value meters.
        /// </summary>
        protected virtual void CreateSortByYValues()
        {
            if (FetchAllYValues() == null) return;

            foreach (var value in FetchAllYValues())
            {
                var title = StiLabelHelper.GetLabel(value);

                if (String.IsNullOrWhiteSpace(title))
                    return;

                var item = new StiContextMenuItem
                {
                    Text = Loc.GetMain("SortBy") + " " + title,
                    Checked = Sort != null && Sort.Any(r => r.Key == value.Key),
                    Tag = value
                };

                item.Click += (sender, args) =>
                {
                    Menu.Close();
                    Sort = new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()).ToList();
                    Invalidate();
                };

                Menu.Items.Add(item);
            }
        }

        /// <summary>
        /// A single item for the series meter; it is checked when any rule's key matches the series
        /// key, and a click sorts by that key.
        /// </summary>
        protected virtual void CreateSortBySeries()
        {
            if (GetSeries() == null) return;

            string title = StiLabelHelper.GetLabel(GetSeries());
            if (String.IsNullOrWhiteSpace(title))
                return;

            var item = new StiContextMenuItem
            {
                Text = Loc.GetMain("SortBy") + " " + title,
                Checked = Sort != null && Sort.Any(r => r.Key == GetSeries().Key),
                Tag = GetSeries()
            };

            item.Click += (sender, args) =>
            {
                Menu.Close();
                Sort = new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()).ToList();
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// A single item for the chart's sort-by meter, checked and applied by its key just like
        /// the series item.
        /// </summary>
        protected virtual void CreateSortBySortBy()
        {
            if (GetSortBy() == null) return;

            string title = StiLabelHelper.GetLabel(GetSortBy());
            if (String.IsNullOrWhiteSpace(title))
                return;

            var item = new StiContextMenuItem
            {
                Text = Loc.GetMain("SortBy") + " " + title,
                Checked = Sort != null && Sort.Any(r => r.Key == GetSortBy().Key),
                Tag = GetSortBy()
            };

            item.Click += (sender, args) =>
            {
                Menu.Close();
                Sort = new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()).ToList();
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// Offered only when the element implements IStiAllowSortByVariation and both value and
        /// argument meters are found. Its Tag is the variation ident rather than a meter, so
        /// checking and clicking go through StiDataSortVariation instead of a key, and the current
        /// direction is kept.
        /// </summary>
        protected virtual void CreateSortByVariation()
        {
            if (!(Element is IStiAllowSortByVariation))
                return;

            var values = FetchAllValues();
            if (values == null)
                return;

            var arguments = FetchAllArguments();
            if (arguments == null)
                return;

            var item = new StiContextMenuItem
            {
                Text = Loc.GetMain("SortBy") + " " + Loc.GetEnum("StiTargetModeVariation"),
                Checked = StiDataSortVariation.IsVariationSort(Sort),
                Tag = StiDataSortVariation.Ident
            };

            item.Click += (sender, args) =>
            {
                Menu.Close();
                Sort = StiDataSortVariation.CreateVariationSort(GetSortDirection());
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// Always added, and checked when the sort list is null or empty. A click stores an empty
        /// list rather than null, so the direction items stay hidden on the next build.
        /// </summary>
        protected virtual void CreateSortByNone()
        {
            var item = new StiContextMenuItem
            {
                Text = Loc.GetEnum("StiSeriesSortTypeNone"),
                Checked = Sort == null || Sort.Count == 0
            };

            item.Click += (sender, args) =>
            {
                Menu.Close();
                Sort = new List<StiDataSortRule>();
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// Checked by the first rule's direction. A click changes that rule's Direction in place
        /// without assigning Sort, so any later rules keep their own directions.
        /// </summary>
        protected virtual void CreateSortAscending()
        {
            if (Sort == null || Sort.Count == 0)
                return;

            var item = new StiContextMenuItem
            {
                Text = Loc.GetEnum("StiSeriesSortDirectionAscending"),
                Checked = Sort.FirstOrDefault() != null && Sort.FirstOrDefault().Direction == StiDataSortDirection.Ascending
            };

            item.Click += (sender, args) =>
            {
                Menu.Close();
                if (Sort.FirstOrDefault() != null)
                {
                    Sort.FirstOrDefault().Direction = StiDataSortDirection.Ascending;
                }
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// Mirrors CreateSortAscending: it appears only with a sort and sets the first rule to
        /// Descending in place.
        /// </summary>
        protected virtual void CreateSortDescending()
        {
            if (Sort == null || Sort.Count == 0)
                return;

            var item = new StiContextMenuItem
            {
                Text = Loc.GetEnum("StiSeriesSortDirectionDescending"),
                Checked = Sort.FirstOrDefault() != null && Sort.FirstOrDefault().Direction == StiDataSortDirection.Descending
            };

            item.Click += (sender, args) =>
            {
                Menu.Close();
                if (Sort.FirstOrDefault() != null)
                {
                    Sort.FirstOrDefault().Direction = StiDataSortDirection.Descending;
                }
                Invalidate();
            };

            Menu.Items.Add(item);
        }

        /// <summary>
        /// Returns the key of the meter stored in the clicked item's Tag, or null when the sender
        /// is not a menu item or its Tag is not a meter.
        /// </summary>
        private string GetKeyFromMenuItem(object sender)
        {
            var menuItem = sender as StiContextMenuItem;
            var meter = menuItem?.Tag as IStiMeter;

            if (meter == null)
                return null;

            return meter.Key;
        }

        /// <summary>
        /// Gives the direction for a newly chosen key: Ascending when there is no sort, otherwise
        /// the first rule's direction. A sort whose first rule is Descending keeps new picks
        /// Descending.
        /// </summary>
        private StiDataSortDirection GetSortDirection()
        {
            if (Sort == null || Sort.Count == 0)
                return StiDataSortDirection.Ascending;

            return Sort.FirstOrDefault().Direction;
        }
        #endregion

        #region Properties
        protected IStiElement Element { get; }

        /// <summary>
        /// Set by FetchManualDataTable; while it is not null, every fetch helper reads meters from
        /// it instead of asking the chart.
        /// </summary>
        private StiDataTable ManualDataTable { get; set; }

        /// <summary>
        /// Each of these casts gives null for other element types; the fetch helpers test them in
        /// the order chart, indicator, progress, gauge.
        /// </summary>
        private IStiChartElement ChartElement => Element as IStiChartElement;

        private IStiIndicatorElement IndicatorElement => Element as IStiIndicatorElement;

        private IStiProgressElement ProgressElement => Element as IStiProgressElement;

        private IStiGaugeElement GaugeElement => Element as IStiGaugeElement;

        /// <summary>
        /// Nothing is stored in this class: every read and write goes through the element's
        /// IStiUserSorts.UserSorts.
        /// </summary>
        protected List<StiDataSortRule> Sort
        {
            get => (Element as IStiUserSorts).UserSorts;
            set { (Element as IStiUserSorts).UserSorts = value; }
        }

        protected Control Control { get; }

        protected StiContextMenu Menu { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// The given context menu becomes Menu, which CreateItems fills and each click closes; the
        /// element is fixed for the life of this object.
        /// </summary>
        public StiSortMenu(StiContextMenu expressionMenu, Control control, IStiElement element)
        {
            Menu = expressionMenu;
            Element = element;
            Control = control;
        }

        #endregion
    }
}
