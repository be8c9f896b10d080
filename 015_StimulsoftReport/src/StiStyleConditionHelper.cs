using System;
using System.Linq;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Applies the styles of a style collection to the components of a report by the styles' conditions: the kind of
    /// component, the band or container it stands in (its placement) and how deep that is nested, where it stands in
    /// its container, and its name.
    /// </summary>
    public static class StiStyleConditionHelper
    {
        #region Methods
        /// <summary>
        /// Gives each component of the report the first style of the collection whose conditions it meets; a data band
        /// whose placement a style names as odd or even rows gets that style as its odd or even style.
        /// </summary>
        public static void ApplyStyleCollection(StiReport report, string collectionName)
        {
            var styles = report.Styles.Cast<object>().OfType<StiStyle>().Where(s => s.CollectionName == collectionName).ToList();
            if (styles.Count == 0) return;

            foreach (StiComponent component in report.GetComponents())
            {
                if (component is IStiIgnoryStyle) continue;

                var style = styles.FirstOrDefault(s => s.Conditions.Count > 0 && s.Conditions.Any(c => IsMatch(c, component)));
                if (style != null)
                    component.ComponentStyle = style.Name;

                var dataBand = component as StiDataBand;
                if (dataBand == null) continue;

                foreach (var oddEven in styles)
                {
                    foreach (var condition in oddEven.Conditions)
                    {
                        if ((condition.Type & StiStyleConditionType.Placement) == 0 || condition.OperationPlacement != StiStyleConditionOperation.EqualTo) continue;
                        if (!IsNestedLevelMatch(condition, component)) continue;

                        if ((condition.Placement & StiStyleComponentPlacement.OddStyle) != 0)
                            dataBand.OddStyle = oddEven.Name;
                        if ((condition.Placement & StiStyleComponentPlacement.EvenStyle) != 0)
                            dataBand.EvenStyle = oddEven.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the component meets each part of the condition that its type names.
        /// </summary>
        /// <summary>
        /// Returns whether the style applies to the component: one of its conditions matches it.
        /// </summary>
        public static bool IsAllowStyle(StiComponent component, StiBaseStyle style)
        {
            return style?.Conditions != null && style.Conditions.Count > 0 &&
                   style.Conditions.Cast<StiStyleCondition>().Any(c => IsMatch(c, component));
        }

        public static bool IsMatch(StiStyleCondition condition, StiComponent component)
        {
            if ((condition.Type & StiStyleConditionType.ComponentType) != 0 &&
                !IsFlagMatch((int)condition.ComponentType, (int)GetComponentType(component), condition.OperationComponentType))
                return false;

            if ((condition.Type & StiStyleConditionType.Placement) != 0 &&
                !IsFlagMatch((int)condition.Placement, (int)GetPlacement(component), condition.OperationPlacement))
                return false;

            if ((condition.Type & StiStyleConditionType.PlacementNestedLevel) != 0 && !IsNestedLevelMatch(condition, component))
                return false;

            if ((condition.Type & StiStyleConditionType.Location) != 0 &&
                !IsFlagMatch((int)condition.Location, (int)GetLocation(component), condition.OperationLocation))
                return false;

            if ((condition.Type & StiStyleConditionType.ComponentName) != 0 &&
                !IsNameMatch(condition.ComponentName, component.Name, condition.OperationComponentName))
                return false;

            return true;
        }

        private static bool IsFlagMatch(int conditionValue, int componentValue, StiStyleConditionOperation operation)
        {
            bool contains = (conditionValue & componentValue) != 0;
            return operation == StiStyleConditionOperation.NotEqualTo ? !contains : contains;
        }

        private static bool IsNestedLevelMatch(StiStyleCondition condition, StiComponent component)
        {
            if ((condition.Type & StiStyleConditionType.PlacementNestedLevel) == 0) return true;

            int level = GetNestedLevel(component);
            int value = condition.PlacementNestedLevel;
            switch (condition.OperationPlacementNestedLevel)
            {
                case StiStyleConditionOperation.NotEqualTo: return level != value;
                case StiStyleConditionOperation.GreaterThan: return level > value;
                case StiStyleConditionOperation.GreaterThanOrEqualTo: return level >= value;
                case StiStyleConditionOperation.LessThan: return level < value;
                case StiStyleConditionOperation.LessThanOrEqualTo: return level <= value;
                default: return level == value;
            }
        }

        private static bool IsNameMatch(string conditionName, string name, StiStyleConditionOperation operation)
        {
            conditionName = conditionName ?? string.Empty;
            name = name ?? string.Empty;
            switch (operation)
            {
                case StiStyleConditionOperation.NotEqualTo: return !string.Equals(name, conditionName, StringComparison.InvariantCultureIgnoreCase);
                case StiStyleConditionOperation.Containing: return name.IndexOf(conditionName, StringComparison.InvariantCultureIgnoreCase) >= 0;
                case StiStyleConditionOperation.NotContaining: return name.IndexOf(conditionName, StringComparison.InvariantCultureIgnoreCase) < 0;
                case StiStyleConditionOperation.BeginningWith: return name.StartsWith(conditionName, StringComparison.InvariantCultureIgnoreCase);
                case StiStyleConditionOperation.EndingWith: return name.EndsWith(conditionName, StringComparison.InvariantCultureIgnoreCase);
                default: return string.Equals(name, conditionName, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Returns the kind of the component as the style conditions name it.
        /// </summary>
        public static StiStyleComponentType GetComponentType(StiComponent component)
        {
            if (component is StiCheckBox) return StiStyleComponentType.CheckBox;
            if (component is StiChart) return StiStyleComponentType.Chart;
            if (component is StiCrossTab) return StiStyleComponentType.CrossTab;
            if (component is StiImage) return StiStyleComponentType.Image;
            if (component is StiShape || component is StiPrimitive) return StiStyleComponentType.Primitive;
            if (component is StiText || component is StiTextInCells || component is StiRichText) return StiStyleComponentType.Text;
            return 0;
        }

        /// <summary>
        /// Returns the placement of the component: the kind of the band or container it is, or stands in.
        /// </summary>
        public static StiStyleComponentPlacement GetPlacement(StiComponent component)
        {
            for (var current = component; current != null; current = current.Parent)
            {
                var placement = GetOwnPlacement(current);
                if (placement != StiStyleComponentPlacement.None) return placement;
            }
            return StiStyleComponentPlacement.None;
        }

        private static StiStyleComponentPlacement GetOwnPlacement(StiComponent component)
        {
            if (component is StiReportTitleBand) return StiStyleComponentPlacement.ReportTitle;
            if (component is StiReportSummaryBand) return StiStyleComponentPlacement.ReportSummary;
            if (component is StiPageHeaderBand) return StiStyleComponentPlacement.PageHeader;
            if (component is StiPageFooterBand) return StiStyleComponentPlacement.PageFooter;
            if (component is StiGroupHeaderBand) return StiStyleComponentPlacement.GroupHeader;
            if (component is StiGroupFooterBand) return StiStyleComponentPlacement.GroupFooter;
            if (component is StiColumnHeaderBand) return StiStyleComponentPlacement.ColumnHeader;
            if (component is StiColumnFooterBand) return StiStyleComponentPlacement.ColumnFooter;
            if (component is StiHeaderBand) return StiStyleComponentPlacement.Header;
            if (component is StiFooterBand) return StiStyleComponentPlacement.Footer;
            if (component is StiTable) return StiStyleComponentPlacement.Table;
            if (component is StiHierarchicalBand) return StiStyleComponentPlacement.HierarchicalBand;
            if (component is StiDataBand) return StiStyleComponentPlacement.Data;
            if (component is StiChildBand) return StiStyleComponentPlacement.Child;
            if (component is StiEmptyBand) return StiStyleComponentPlacement.Empty;
            if (component is StiOverlayBand) return StiStyleComponentPlacement.Overlay;
            if (component is StiPanel) return StiStyleComponentPlacement.Panel;
            if (component is StiPage) return StiStyleComponentPlacement.Page;
            return StiStyleComponentPlacement.None;
        }

        /// <summary>
        /// Returns how deep the data band that the component stands in (or its header or footer's data band) is nested
        /// in master-detail links: 1 for a master, 2 for its detail, and so on; 1 outside data bands.
        /// </summary>
        public static int GetNestedLevel(StiComponent component)
        {
            StiDataBand dataBand = null;
            for (var current = component; current != null && dataBand == null; current = current.Parent)
            {
                dataBand = current as StiDataBand;
                if (dataBand == null && current is StiHeaderBand)
                    dataBand = GetSiblingDataBand(current, 1);
                if (dataBand == null && current is StiFooterBand)
                    dataBand = GetSiblingDataBand(current, -1);
            }

            int level = 1;
            for (var master = dataBand?.MasterComponent as StiDataBand; master != null && level < 100; master = master.MasterComponent as StiDataBand)
                level++;
            return level;
        }

        /// <summary>
        /// Returns the first data band after (step 1, for a header) or before (step -1, for a footer) the band in its container.
        /// </summary>
        private static StiDataBand GetSiblingDataBand(StiComponent band, int step)
        {
            var parent = band.Parent;
            if (parent == null) return null;

            for (int index = parent.Components.IndexOf(band) + step; index >= 0 && index < parent.Components.Count; index += step)
            {
                if (parent.Components[index] is StiDataBand dataBand) return dataBand;
            }
            return null;
        }

        /// <summary>
        /// Returns where the component stands in its container: at its edges, corners or centre lines.
        /// </summary>
        public static StiStyleLocation GetLocation(StiComponent component)
        {
            var parent = component.Parent;
            if (parent == null || parent.Width <= 0 || parent.Height <= 0) return StiStyleLocation.None;

            double eps = parent.Width / 100;
            bool left = component.Left <= eps;
            bool right = component.Right >= parent.Width - eps;
            bool top = component.Top <= eps;
            bool bottom = component.Bottom >= parent.Height - eps;
            bool centerH = Math.Abs(component.Left + component.Width / 2 - parent.Width / 2) <= eps;
            bool centerV = Math.Abs(component.Top + component.Height / 2 - parent.Height / 2) <= eps;

            var location = StiStyleLocation.None;
            if (left) location |= StiStyleLocation.Left;
            if (right) location |= StiStyleLocation.Right;
            if (top) location |= StiStyleLocation.Top;
            if (bottom) location |= StiStyleLocation.Bottom;
            if (centerH) location |= StiStyleLocation.CenterHorizontal;
            if (centerV) location |= StiStyleLocation.CenterVertical;

            if (top && left) location |= StiStyleLocation.TopLeft;
            if (top && centerH) location |= StiStyleLocation.TopCenter;
            if (top && right) location |= StiStyleLocation.TopRight;
            if (centerV && left) location |= StiStyleLocation.MiddleLeft;
            if (centerV && centerH) location |= StiStyleLocation.MiddleCenter;
            if (centerV && right) location |= StiStyleLocation.MiddleRight;
            if (bottom && left) location |= StiStyleLocation.BottomLeft;
            if (bottom && centerH) location |= StiStyleLocation.BottomCenter;
            if (bottom && right) location |= StiStyleLocation.BottomRight;
            return location;
        }
        #endregion
    }
}
