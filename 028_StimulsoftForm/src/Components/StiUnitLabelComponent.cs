/*
 * Holds a unit label's text, alignment and color, each with a default captured at construction,
 * and reports a change only when a setter receives a different value.
 */
using Stimulsoft.Form.Components.Base;
using System.Drawing;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiUnitLabelComponent : StiChangeReportingComponent
    {
        #region Fields
        private string label;
        private readonly string defaultLabel;

        private StiUnitAlignment alignment;
        private readonly StiUnitAlignment defaultAlignment;

        private Color color;
        private readonly Color defaultColor;
        #endregion

        #region Properties
        internal string Label
        {
            get => label;
            set => SetEquatableValue(ref label, value);
        }

        internal StiUnitAlignment Alignment
        {
            get => alignment;
            // Alignment uses the enum setter, which compares through EqualityComparer.
            set => SetEnumValue(ref alignment, value);
        }

        internal Color Color
        {
            get => color;
            // SetColorValue uses Color.Equals, which also compares named state, so Color.Red and
            // an unnamed color with the same ARGB count as different and are reported.
            set => SetColorValue(ref color, value);
        }
        #endregion

        #region Constructors
        public StiUnitLabelComponent(string defaultLabel, StiUnitAlignment defaultAlignment, Color defaultColor)
        {
            this.defaultLabel = defaultLabel;
            this.label = defaultLabel;

            this.defaultAlignment = defaultAlignment;
            this.alignment = defaultAlignment;

            this.defaultColor = defaultColor;
            this.color = defaultColor;
        }
        #endregion
    }
}
