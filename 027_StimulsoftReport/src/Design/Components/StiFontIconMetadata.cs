/*
 * Pairs a font icon with its group in a mutable value type whose text form joins the group's and
 * icon's own text forms.
 */
namespace Stimulsoft.Report.Design.Components
{
    internal struct StiFontIconMetadata
    {
        internal StiFontIconMetadata(Stimulsoft.Report.Helpers.StiFontIconGroup iconGroup, Stimulsoft.Report.Helpers.StiFontIcons icon)
        {
            this.IconGroup = iconGroup;
            this.Icon = icon;
        }

        public Stimulsoft.Report.Helpers.StiFontIcons Icon { get; set; }
        public Stimulsoft.Report.Helpers.StiFontIconGroup IconGroup { get; set; }

        public override string ToString()
        {
            // The group comes first and no separator is added, so the two strings run together in
            // one key-like value.
            return this.IconGroup.ToString() + this.Icon.ToString();
        }
    }
}
