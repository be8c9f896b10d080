/*
 * Builds a chart element's sort menu inside a dashboard action button. It adds one checkable item
 * for the joined argument labels, one per value, one for the series and a "none" item, then
 * ascending and descending items when a sort rule exists. Picking a field replaces the element's
 * user sorts with a single rule keyed by the meter in the item's Tag and keeps the current
 * direction. The direction items edit the first rule in place. Check marks reflect state only when
 * the items are built, so CreateItems must be run again to refresh them.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Chart
{
    public class StiWpfChartSortMenu
    {
        #region Methods
        /// <summary>
        /// The element argument is not read; items use the Element given to the constructor. Field
        /// items come first, then None, then the separator and direction items, which appear only
        /// while a rule is active.
        /// </summary>
        public virtual void CreateItems(IStiElement element)
        {
            ActionButton.Items.Clear();
            CreateSortByArguments();
            CreateSortByValues();
            CreateSortBySeries();
            CreateSortByNone();
            // This matches the direction items below, which add nothing when there is no rule, so
            // a lone separator never appears.
            if (Sort != null && Sort.Count > 0)
                ActionButton.Items.Add(new System.Windows.Controls.Separator());
            CreateSortAscending();
            CreateSortDescending();
        }

        protected virtual void CreateSortByArguments()
        {
            // Blank labels are dropped; if every argument label is blank, no argument item is
            // added.
            var arguments = ChartElement.FetchAllArguments().Select(a => StiLabelHelper.GetLabel(a)).Where(a => !string.IsNullOrWhiteSpace(a));
            if (!arguments.Any())
                return;

            // For example, arguments labelled "Region" and "City" give the header "Sort by Region,
            // City" in the localized text.
            var joined = string.Join(", ", arguments);
            // Only the first argument is stored as Tag and checked against the rules, so clicking
            // sorts by the first argument alone.
            var argument = ChartElement.FetchAllArguments().FirstOrDefault();
            var menuSortByArgument = new StiDbsMenuItem
            {
                Header = Loc.GetMain("SortBy") + " " + joined,
                IsCheckable = true,
                IsChecked = Sort != null && Sort.Any(r => r.Key == argument.Key),
                Tag = argument
            };
            menuSortByArgument.Click += (sender, e) =>
            {
                // The new list discards any earlier rule. GetSortDirection runs before the
                // assignment, so switching fields keeps the current ascending or descending
                // choice.
                Sort = new List<StiDataSortRule> { new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()) };

                Invalidate(Element);
            };
            ActionButton.Items.Add(menuSortByArgument);
        }

        protected virtual void CreateSortByValues()
        {
            // Each value meter becomes its own item, keyed by that meter.
            foreach (var value in ChartElement.FetchAllValues())
            {
                var label = StiLabelHelper.GetLabel(value);
                // A value with a blank label gets no item.
                if (string.IsNullOrWhiteSpace(label))
                    continue;

                var menuSortByValue = new StiDbsMenuItem()
                {
                    Header = Loc.GetMain("SortBy") + " " + label,
                    IsCheckable = true,
                    IsChecked = Sort != null && Sort.Any(r => r.Key == value.Key),
                    Tag = value
                };
                menuSortByValue.Click += (sender, args) =>
                {
                    Sort = new List<StiDataSortRule> { new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()) };

                    Invalidate(Element);
                };
                ActionButton.Items.Add(menuSortByValue);
            }
        }

        protected virtual void CreateSortBySeries()
        {
            // GetSeries is queried again below for the label, the check state and the Tag.
            if (ChartElement.GetSeries() == null)
                return;

            var label = StiLabelHelper.GetLabel(ChartElement.GetSeries());
            if (string.IsNullOrWhiteSpace(label))
                return;

            var menuSortBySeriesValue = new StiDbsMenuItem
            {
                Header = Loc.GetMain("SortBy") + " " + label,
                IsCheckable = true,
                IsChecked = Sort != null && Sort.Any(r => r.Key == ChartElement.GetSeries().Key),
                Tag = ChartElement.GetSeries()
            };
            menuSortBySeriesValue.Click += (sender, args) =>
            {
                Sort = new List<StiDataSortRule> { new StiDataSortRule(GetKeyFromMenuItem(sender), GetSortDirection()) };

                Invalidate(Element);
            };
            ActionButton.Items.Add(menuSortBySeriesValue);
        }

        protected virtual void CreateSortByNone()
        {
            var menuSortByNone = new StiDbsMenuItem
            {
                Header = Loc.GetEnum("StiSeriesSortTypeNone"),
                IsCheckable = true,
                IsChecked = Sort == null || Sort.Count == 0
            };
            menuSortByNone.Click += (sender, args) =>
            {
                // Assigns an empty list rather than null; both read as unsorted in this class.
                Sort = new List<StiDataSortRule>();

                Invalidate(Element);
            };
            ActionButton.Items.Add(menuSortByNone);
        }

        protected virtual void CreateSortAscending()
        {
            // Direction has no meaning without a rule, so the item is omitted.
            if (Sort == null || Sort.Count == 0)
                return;

            var menuSortAscending = new StiDbsMenuItem()
            {
                Header = Loc.GetEnum("StiSeriesSortDirectionAscending"),
                IsCheckable = true,
                IsChecked = Sort.FirstOrDefault() != null && Sort.FirstOrDefault().Direction == StiDataSortDirection.Ascending
            };
            menuSortAscending.Click += (sender, args) =>
            {
                // Changes the existing rule object and does not assign a new list, so the key is
                // kept.
                if (Sort.FirstOrDefault() != null)
                    Sort.FirstOrDefault().Direction = StiDataSortDirection.Ascending;

                Invalidate(Element);
            };
            ActionButton.Items.Add(menuSortAscending);
        }

        protected virtual void CreateSortDescending()
        {
            if (Sort == null || Sort.Count == 0)
                return;

            var menuSortDescending = new StiDbsMenuItem
            {
                Header = Loc.GetEnum("StiSeriesSortDirectionDescending"),
                IsCheckable = true,
                IsChecked = Sort.FirstOrDefault() != null && Sort.FirstOrDefault().Direction == StiDataSortDirection.Descending
            };
            menuSortDescending.Click += (sender, args) =>
            {
                if (Sort.FirstOrDefault() != null)
                    Sort.FirstOrDefault().Direction = StiDataSortDirection.Descending;

                Invalidate(Element);
            };
            ActionButton.Items.Add(menuSortDescending);
        }
        #endregion

        #region Methods (private)
        /// <summary>
        /// The element argument is not read. Nothing happens unless the holder's child is an atom
        /// control. The atom is re-rendered before the control is asked to redraw.
        /// </summary>
        private void Invalidate(IStiElement element)
        {
            if (ChartControl != null)
            {
                ChartControl.GetAtom().Render();
                ChartControl.Invalidate();
            }
        }

        private string GetKeyFromMenuItem(object sender)
        {
            // Returns null when the sender is not a StiDbsMenuItem or its Tag is not a meter; the
            // rule is then created with a null key.
            return ((sender as StiDbsMenuItem)?.Tag as IStiMeter)?.Key;
        }

        /// <summary>
        /// Defaults to ascending when there is no rule; otherwise the first rule's direction
        /// carries over to the new rule.
        /// </summary>
        private StiDataSortDirection GetSortDirection()
        {
            if (Sort == null || Sort.Count == 0)
                return StiDataSortDirection.Ascending;

            return Sort.FirstOrDefault().Direction;
        }
        #endregion

        #region Properties (private)
        private IStiElement Element { get; }

        private StiWpfHolderElementControl Control { get; }

        private StiActionMenuItem ActionButton { get; }

        protected IStiChartElement ChartElement => Element as IStiChartElement;

        /// <summary>
        /// Requires Element to be a chart element that implements IStiUserSorts; reads and writes
        /// go straight to that element's UserSorts.
        /// </summary>
        protected List<StiDataSortRule> Sort
        {
            get
            {
                return ((IStiUserSorts)ChartElement).UserSorts;
            }
            set
            {
                ((IStiUserSorts)ChartElement).UserSorts = value;
            }
        }

        /// <summary>
        /// Null when there is no holder control or its child is not an atom control.
        /// </summary>
        private IStiAtomElementControl ChartControl => Control?.Child as IStiAtomElementControl;
        #endregion

        /// <summary>
        /// Only stores references; no items exist until CreateItems is called.
        /// </summary>
        public StiWpfChartSortMenu(StiActionMenuItem actionButton, StiWpfHolderElementControl control, IStiElement element)
        {
            ActionButton = actionButton;
            Control = control;
            Element = element;
        }
    }
}
