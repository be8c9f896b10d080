/*
 * Builds the sort options of a dashboard element's action menu and writes the user's choice back
 * into the element's user sorts. CreateItems first caches any manually entered chart data, then
 * clears the menu and adds items in a fixed order: one per sortable field, a None item, and, only
 * while a sort rule exists, a separator plus Ascending and Descending items. The field lookups
 * read either that cached table or the element itself. Checked states are computed from Sort when
 * the items are built, and every click handler replaces or edits Sort and then calls Invalidate so
 * the hosted element control refreshes.
 */
#region Import

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Chart
{
    public class StiWpfSortMenu
    {
        #region Properties
        /// <summary>
        /// The element whose fields are listed and whose user sorts are edited; the typed views
        /// below are cast from it.
        /// </summary>
        private IStiElement Element { get; }
        
        /// <summary>
        /// Assigned by FetchManualDataTable for charts in manual-entry mode; when set, the chart
        /// lookups read its meters instead of asking the chart element. Nothing in this class sets
        /// it back to null.
        /// </summary>
        private StiDataTable ManualDataTable { get; set; }

        /// <summary>
        /// Host whose child, when it is a StiWpfElementControl, is refreshed by Invalidate after a
        /// sort change.
        /// </summary>
        private StiWpfHolderElementControl Control { get; }

        /// <summary>
        /// The menu that CreateItems clears and fills; the variation item also closes its submenu
        /// on click.
        /// </summary>
        private StiActionMenuItem ActionButton { get; }

        /// <summary>
        /// Each of these four views is null when the element is not of that kind; the fetch methods
        /// test them in the order chart, indicator, progress, gauge.
        /// </summary>
        private IStiChartElement ChartElement => this.Element as IStiChartElement;

        private IStiIndicatorElement IndicatorElement => this.Element as IStiIndicatorElement;

        private IStiProgressElement ProgressElement => this.Element as IStiProgressElement;

        private IStiGaugeElement GaugeElement => this.Element as IStiGaugeElement;
        /// <summary>
        /// Reads and writes the element's user sort rules. The element must implement
        /// IStiUserSorts: otherwise the as cast gives null and both accessors throw.
        /// </summary>
        protected List<StiDataSortRule> Sort
        {
            get
            {
                return (this.Element as IStiUserSorts).UserSorts;
            }
            set
            {
                (this.Element as IStiUserSorts).UserSorts = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// FetchManualDataTable must run first, because the value, argument, series and sort-by
        /// lookups used by the item builders check ManualDataTable.
        /// </summary>
        public virtual void CreateItems(IStiElement element)
        {
            this.FetchManualDataTable();

            // Clearing first keeps repeated calls from stacking duplicate items.
            ActionButton.Items.Clear();

            this.CreateSortByArguments();

            this.CreateSortByValues();

            this.CreateSortBySeries();

            this.CreateSortBySortBy();

            this.CreateSortByVariation();

            this.CreateSortByNone();

            // The separator uses the same condition as the Ascending and Descending items, which
            // add nothing when no rule exists.
            if (this.Sort != null && this.Sort.Count > 0)
                ActionButton.Items.Add(new StiMenuItemSeparator());

            this.CreateSortAscending();

            this.CreateSortDescending();
        }

        /// <summary>
        /// Only a chart in manual-entry mode gets a table; other elements and chart modes leave
        /// ManualDataTable as it was.
        /// </summary>
        private void FetchManualDataTable()
        {
            if (this.Element is IStiChartElement)
            {
                var elm = this.Element as IStiManuallyEnteredData;

                if (elm != null && elm.DataMode == StiDataMode.ManuallyEnteringData)
                {
                    this.ManualDataTable = elm.GetManuallyEnteredDataTable();
                }
            }
        }

        /// <summary>
        /// Returns the value meters to offer as sort targets, or null. For a chart with manual data
        /// the Value column must hold more than one distinct value; otherwise the chart element
        /// supplies them. Indicator, progress and gauge elements must report a series, and their
        /// single value meter is wrapped in a one-item list.
        /// </summary>
        private List<IStiMeter> FetchAllValues()
        {
            if (this.ChartElement != null)
            {
                if (this.ManualDataTable != null)
                {
                    if (!this.IsValuePresentedInManualData())
                    {
                        return null;
                    }

                    return this.ManualDataTable?
                        .Meters?
                        .Where(m => m.Key == "Value")?
                        .ToList();
                }

                return this.ChartElement.FetchAllValues();
            }

            else if (this.IndicatorElement?.GetSeries() != null)
            {
                // The else-if chain stops at the first element kind that has a series; if that
                // kind's meter is null, control falls through to the final return null.
                if (this.IndicatorElement?.GetValue() != null)
                    return new List<IStiMeter>() { this.IndicatorElement?.GetValue() };
            }

            else if (this.ProgressElement?.GetSeries() != null)
            {
                if (this.ProgressElement?.GetValue() != null)
                    return new List<IStiMeter>() { this.ProgressElement?.GetValue() };
            }

            else if (this.GaugeElement?.GetSeries() != null)
            {
                if (this.GaugeElement?.GetValue() != null)
                    return new List<IStiMeter>() { this.GaugeElement?.GetValue() };
            }
            return null;
        }

        /// <summary>
        /// Mirrors FetchAllValues for argument meters, reading the Argument column of manual data;
        /// for indicator, progress and gauge elements the target meter stands in as the argument.
        /// </summary>
        private List<IStiMeter> FetchAllArguments()
        {
            if (this.ChartElement != null)
            {
                if (this.ManualDataTable != null)
                {
                    if (!this.IsArgumentPresentedInManualData())
                    {
                        return null;
                    }

                    return this.ManualDataTable?
                        .Meters?
                        .Where(m => m.Key == "Argument")?
                        .ToList();
                }
                
                return this.ChartElement.FetchAllArguments();
            }

            else if (this.IndicatorElement?.GetSeries() != null)
            {
                if (this.IndicatorElement?.GetTarget() != null)
                    return new List<IStiMeter>() { this.IndicatorElement?.GetTarget() };
            }

            else if (this.ProgressElement?.GetSeries() != null)
            {
                if (this.ProgressElement?.GetTarget() != null)
                    return new List<IStiMeter>() { this.ProgressElement?.GetTarget() };
            }

            else if (this.GaugeElement?.GetSeries() != null)
            {
                if (this.GaugeElement?.GetTarget() != null)
                    return new List<IStiMeter>() { this.GaugeElement?.GetTarget() };
            }

            return null;
        }

        /// <summary>
        /// Returns one series meter or null; for manual chart data it is the first Series meter,
        /// offered only when that column has more than one distinct value.
        /// </summary>
        private IStiMeter GetSeries()
        {
            if (this.ChartElement != null)
            {
                if (this.ManualDataTable != null)
                {
                    if (!this.IsSeriesPresentedInManualData())
                    {
                        return null;
                    }

                    return this.ManualDataTable?
                        .Meters?
                        .Where(m => m.Key == "Series")?
                        .FirstOrDefault();
                }
                return this.ChartElement.GetSeries();
            }

            else if (this.IndicatorElement?.GetSeries() != null) 
                return this.IndicatorElement?.GetSeries();

            else if (this.ProgressElement?.GetSeries() != null) 
                return this.ProgressElement?.GetSeries();

            else if (this.GaugeElement?.GetSeries() != null) 
                return this.GaugeElement?.GetSeries();

            return null;
        }

        /// <summary>
        /// Only charts have a sort-by meter; every other element gets null.
        /// </summary>
        private IStiMeter GetSortBy()
        {
            if (this.ChartElement != null)
            {
                if (this.ManualDataTable != null)
                {
                    if (!this.IsSeriesPresentedInManualData())
                    {
                        return null;
                    }

                    return this.ManualDataTable?
                        .Meters?
                        .Where(m => m.Key == "SortBy")?
                        .FirstOrDefault();
                }
                return this.ChartElement.GetSortBy();
            }

            return null;
        }

        /// <summary>
        /// True when the table has a Value meter and its column holds at least two distinct values.
        /// Example: rows 5, 5, 5 give one distinct value and false; rows 5, 7 give true; a table
        /// with no rows counts 0 and gives false. The column index is the meter's position in
        /// Meters, which must match the cell position in each row.
        /// </summary>
        private bool IsValuePresentedInManualData()
        {
            var meter = this.ManualDataTable
                .Meters
                .FirstOrDefault(m => m.Key == "Value");

            if (meter == null)
            {
                return false;
            }

            int meterIndex = this.ManualDataTable.Meters.IndexOf(meter);

            return this.ManualDataTable
                .Rows
                .Select(r => r[meterIndex])
                .Distinct()
                .Count() > 1;
        }

        /// <summary>
        /// Same distinct-value test as IsValuePresentedInManualData, applied to the Argument meter.
        /// </summary>
        private bool IsArgumentPresentedInManualData()
        {
            var meter = this.ManualDataTable
                .Meters
                .FirstOrDefault(m => m.Key == "Argument");

            if (meter == null)
            {
                return false;
            }

            int meterIndex = this.ManualDataTable.Meters.IndexOf(meter);

            return this.ManualDataTable
                .Rows
                .Select(r => r[meterIndex])
                .Distinct()
                .Count() > 1;
        }

        /// <summary>
        /// Same distinct-value test, applied to the Series meter.
        /// </summary>
        private bool IsSeriesPresentedInManualData()
        {
            var meter = this.ManualDataTable
                .Meters
                .FirstOrDefault(m => m.Key == "Series");

            if (meter == null)
            {
                return false;
            }

            int meterIndex = this.ManualDataTable.Meters.IndexOf(meter);

            return this.ManualDataTable
                .Rows
                .Select(r => r[meterIndex])
                .Distinct()
                .Count() > 1;
        }
        
        /// <summary>
        /// Adds a single item for all arguments, with their non-blank labels joined by ", ":
        /// arguments labelled Region and Year give the localized prefix followed by "Region, Year".
        /// The item is tagged with the first argument meter only, so its checked state and its
        /// click both use that meter's key.
        /// </summary>
        protected virtual void CreateSortByArguments()
        {
            // Returning early on null keeps the Select below from running on a null list.
            if (this.FetchAllArguments() == null)
                return;

            var arguments = this.FetchAllArguments()
                .Select(a => StiLabelHelper.GetLabel(a))
                .Where(a => !string.IsNullOrWhiteSpace(a));

            // If every label is blank, no argument item is added.
            if (!arguments.Any())
                return;

            string argumentsStr = string.Join(", ", arguments);
            var filteredMeter = this.FetchAllArguments().FirstOrDefault();

            var flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetMain("SortBy") + " " + argumentsStr,
                IsCheckable = true,
                IsChecked = this.Sort != null && this.Sort.Any(r => r.Key == filteredMeter.Key),
                Tag = filteredMeter
            };

            // A click replaces all existing rules with one rule on the tagged meter's key, keeping
            // the current direction from GetSortDirection.
            flyout.Click += (sender, e) =>
            {
                this.Sort = new List<StiDataSortRule>() { new StiDataSortRule(this.GetKeyFromMenuItem(sender), this.GetSortDirection()) };

                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Adds one item per value meter, each tagged with its own meter, so a chart with two value
        /// meters gets two separate items.
        /// </summary>
        protected virtual void CreateSortByValues()
        {
            if (this.FetchAllValues() == null)
                return;

            foreach (var value in this.FetchAllValues())
            {
                var valueStr = StiLabelHelper.GetLabel(value);
                
                // A value with a blank label gets no item.
                if (string.IsNullOrWhiteSpace(valueStr))
                    continue;

                var flyout = new StiDbsMenuItem()
                {
                    Header = Loc.GetMain("SortBy") + " " + valueStr,
                    IsCheckable = true,
                    IsChecked = this.Sort != null && this.Sort.Any(r => r.Key == value.Key),
                    Tag = value
                };

                flyout.Click += (sender, args) =>
                {
                    this.Sort = new List<StiDataSortRule>() { new StiDataSortRule(this.GetKeyFromMenuItem(sender), this.GetSortDirection()) };

                    this.Invalidate();
                };

                ActionButton.Items.Add(flyout);
            }
        }

        /// <summary>
        /// Adds one item for the series meter when its label is not blank; GetSeries is called
        /// again for the label, the checked state and the tag.
        /// </summary>
        protected virtual void CreateSortBySeries()
        {
            if (this.GetSeries() == null)
                return;

            var seriesStr = StiLabelHelper.GetLabel(this.GetSeries());
            if (string.IsNullOrWhiteSpace(seriesStr))
                return;

            var flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetMain("SortBy") + " " + seriesStr,
                IsCheckable = true,
                IsChecked = this.Sort != null && this.Sort.Any(r => r.Key == this.GetSeries().Key),
                Tag = this.GetSeries()
            };

            flyout.Click += (sender, args) =>
            {
                this.Sort = new List<StiDataSortRule>() { new StiDataSortRule(this.GetKeyFromMenuItem(sender), this.GetSortDirection()) };
                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Adds one item for the chart's sort-by meter, built and handled like the series item.
        /// </summary>
        protected virtual void CreateSortBySortBy()
        {
            if (this.GetSortBy() == null)
                return;

            var sortByStr = StiLabelHelper.GetLabel(this.GetSortBy());
            if (string.IsNullOrWhiteSpace(sortByStr))
                return;

            var flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetMain("SortBy") + " " + sortByStr,
                IsCheckable = true,
                IsChecked = this.Sort != null && this.Sort.Any(r => r.Key == this.GetSortBy().Key),
                Tag = this.GetSortBy()
            };

            flyout.Click += (sender, args) =>
            {
                // The new rule again takes its key from the clicked item's tag and its direction
                // from the current first rule.
                this.Sort = (new StiDataSortRule(this.GetKeyFromMenuItem(sender), this.GetSortDirection())).ToList();
                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Offered only for elements that allow variation sorting and have both values and
        /// arguments. Unlike the field items it does not set IsCheckable, its checked state comes
        /// from StiDataSortVariation.IsVariationSort, and its tag is StiDataSortVariation.Ident
        /// rather than a meter.
        /// </summary>
        protected virtual void CreateSortByVariation()
        {
            if (!(this.Element is IStiAllowSortByVariation))
                return;

            var values = this.FetchAllValues();
            if (values == null)
                return;

            var arguments = this.FetchAllArguments();
            if (arguments == null)
                return;

            StiDbsMenuItem flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetMain("SortBy") + " " + Loc.GetEnum("StiTargetModeVariation"),
                IsChecked = StiDataSortVariation.IsVariationSort(this.Sort),
                Tag = StiDataSortVariation.Ident
            };

            flyout.Click += (sender, args) =>
            {
                // Closes the submenu, then replaces the rules with a variation sort in the current
                // direction.
                ActionButton.IsSubmenuOpen = false;
                this.Sort = StiDataSortVariation.CreateVariationSort(GetSortDirection());

                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Always added; it shows as checked when Sort is null or empty, and a click stores an
        /// empty list rather than null.
        /// </summary>
        protected virtual void CreateSortByNone()
        {
            var flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetEnum("StiSeriesSortTypeNone"),
                IsCheckable = true,
                IsChecked = this.Sort == null || this.Sort.Count == 0
            };

            flyout.Click += (sender, args) =>
            {
                this.Sort = new List<StiDataSortRule>();
                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Shown only when a rule exists. A click sets the direction of the first rule only; any
        /// further rules keep theirs.
        /// </summary>
        protected virtual void CreateSortAscending()
        {
            if (this.Sort == null || this.Sort.Count == 0)
                return;

            var flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetEnum("StiSeriesSortDirectionAscending"),
                IsCheckable = true,
                IsChecked = this.Sort.FirstOrDefault() != null && this.Sort.FirstOrDefault().Direction == StiDataSortDirection.Ascending
            };

            flyout.Click += (sender, args) =>
            {
                if (this.Sort.FirstOrDefault() != null)
                {
                    this.Sort.FirstOrDefault().Direction = StiDataSortDirection.Ascending;
                }

                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Mirror of CreateSortAscending for the descending direction.
        /// </summary>
        protected virtual void CreateSortDescending()
        {
            if (this.Sort == null || this.Sort.Count == 0)
                return;

            var flyout = new StiDbsMenuItem()
            {
                Header = Loc.GetEnum("StiSeriesSortDirectionDescending"),
                IsCheckable = true,
                IsChecked = this.Sort.FirstOrDefault() != null && this.Sort.FirstOrDefault().Direction == StiDataSortDirection.Descending
            };

            flyout.Click += (sender, args) =>
            {
                if (this.Sort.FirstOrDefault() != null)
                {
                    this.Sort.FirstOrDefault().Direction = StiDataSortDirection.Descending;
                }

                this.Invalidate();
            };

            ActionButton.Items.Add(flyout);
        }

        /// <summary>
        /// Reads the clicked item's Tag as a meter and returns its key; a tag that is not an
        /// IStiMeter gives null.
        /// </summary>
        private string GetKeyFromMenuItem(object sender)
        {
            var flyout = sender as StiDbsMenuItem;
            var meter = (flyout as FrameworkElement)?.Tag as IStiMeter;

            return meter?.Key;
        }

        /// <summary>
        /// Direction for a newly chosen field: Ascending when no rule exists, otherwise the first
        /// rule's direction, so switching fields keeps the chosen order.
        /// </summary>
        private StiDataSortDirection GetSortDirection()
        {
            if (this.Sort == null || this.Sort.Count == 0)
                return StiDataSortDirection.Ascending;

            return this.Sort.FirstOrDefault().Direction;
        }

        /// <summary>
        /// Nothing refreshes when the host is null or its child is not a StiWpfElementControl.
        /// </summary>
        private void Invalidate()
        {
            if (this.Control?.Child is StiWpfElementControl holder)
                holder.RefreshStatus(true);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Stores the three collaborators; no items exist until CreateItems runs.
        /// </summary>
        public StiWpfSortMenu(StiActionMenuItem actionButton, StiWpfHolderElementControl control, IStiElement element)
        {
            this.ActionButton = actionButton;
            this.Control = control;
            this.Element = element;
        }
        #endregion
    }
}
