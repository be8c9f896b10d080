/*
 * One formatting rule for a table element. Key arrays name the data-field meters that are tested
 * and the destination meters that are styled. A condition of a given data type is checked against
 * Value, and the rule applies a font, colors and an icon, which may be a custom byte array.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using System.Drawing;

namespace Stimulsoft.Report.Dashboard
{
    public interface IStiTableElementCondition
    {
        public string[] KeyDataFieldMeters { get; set; }

        public string[] KeyDestinationMeters { get; set; }

        public StiFilterDataType DataType { get; set; }

        public StiFilterCondition Condition { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Has no public modifier, but interface members are public by default, so it is accessible
        /// like the others.
        /// </summary>
        StiTableConditionPermissions Permissions { get; set; }

        public Font Font { get; set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public bool IsExpression { get; set; }

        public StiFontIcons Icon { get; set; }

        public Color IconColor { get; set; }

        public StiIconAlignment IconAlignment { get; set; }

        public byte[] CustomIcon { get; set; }
    }
}
