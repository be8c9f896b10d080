namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Answers what the restrictions of a component allow in the designer.
    /// </summary>
    public static class StiRestrictionsHelper
    {
        #region Methods
        public static bool IsAllowChange(StiComponent component)
        {
            return IsAllow(component, StiRestrictions.AllowChange);
        }

        public static bool IsAllowMove(StiComponent component)
        {
            return IsAllow(component, StiRestrictions.AllowMove);
        }

        public static bool IsAllowResize(StiComponent component)
        {
            return IsAllow(component, StiRestrictions.AllowResize);
        }

        public static bool IsAllowSelect(StiComponent component)
        {
            return IsAllow(component, StiRestrictions.AllowSelect);
        }

        /// <summary>
        /// Returns true when the component may be both moved and resized.
        /// </summary>
        public static bool IsAllowChangePosition(StiComponent component)
        {
            return IsAllowMove(component) && IsAllowResize(component);
        }

        private static bool IsAllow(StiComponent component, StiRestrictions restriction)
        {
            return component == null || (component.Restrictions & restriction) > 0;
        }
        #endregion
    }
}
