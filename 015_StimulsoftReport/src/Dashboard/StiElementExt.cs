namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Helpers of dashboard elements.
    /// </summary>
    public static class StiElementExt
    {
        /// <summary>
        /// Returns the group of the element (the group of its filter elements), or null when it is in
        /// none or is no group element.
        /// </summary>
        public static string GetGroup(this IStiElement element)
        {
            var group = (element as IStiGroupElement)?.Group;
            return string.IsNullOrWhiteSpace(group) ? null : group;
        }
    }
}
