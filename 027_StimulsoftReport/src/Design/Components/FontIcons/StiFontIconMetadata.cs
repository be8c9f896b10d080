/*
 * Holds one font icon together with the group it belongs to, as a small value type. ToString joins
 * the group and icon names with no separator between them.
 */
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.Components.FontIcons
{
    internal struct StiFontIconMetadata
    {
        public StiFontIcons Icon { get; set; }

        public StiFontIconGroup IconGroup { get; set; }

        public override string ToString()
        {
            return $"{this.IconGroup}{this.Icon}";
        }

        internal StiFontIconMetadata(StiFontIconGroup iconGroup, StiFontIcons icon)
        {
            this.IconGroup = iconGroup;
            this.Icon = icon;
        }
    }
}
