/*
 * Pairs a property name with its value so a property grid tooltip can show both.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class PropertyGridV2PropTooltipInfo
    {
        public PropertyGridV2PropTooltipInfo(object value, string propName)
        {
            Value = value;
            PropName = propName;
        }

        public object Value { get; set; }

        public string PropName { get; set; }
    }
}
