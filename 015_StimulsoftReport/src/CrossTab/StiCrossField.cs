using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// The base of the fields of a cross-tab: texts that stand for its rows, columns, summaries, totals and titles
    /// in the template and that the cells of the rendered cross-tab copy.
    /// </summary>
    public abstract class StiCrossField : StiText
    {
        #region Properties
        /// <summary>
        /// Gets or sets what the field is in the cross-tab ("Row:name", "Col:name", "LeftTitle", "RightTitle"…).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public virtual string TypeOfComponent { get; set; } = string.Empty;

        /// <summary>
        /// Gets the cross-tab which holds the field.
        /// </summary>
        [Browsable(false)]
        public StiCrossTab CrossTab => Parent as StiCrossTab;

        /// <summary>
        /// Gets the text that the cell of the field shows in the designers' grid of the cross-tab: its text.
        /// </summary>
        [Browsable(false)]
        public virtual string CellText => Text?.Value;

        /// <summary>
        /// Gets or sets what the conditions that hold for the cell change (none while no condition holds).
        /// </summary>
        [Browsable(false)]
        public object OriginalValue { get; set; }

        /// <summary>
        /// Places the field at the given rectangle (in the units of its page) where it is painted.
        /// </summary>
        public void SetDirectDisplayRectangle(RectangleD rect)
        {
            ClientRectangle = rect;
        }

        [Browsable(false)]
        public StiConditionPermissions ConditionPermissions { get; set; } = StiConditionPermissions.None;

        /// <summary>
        /// Gets or sets the background that a condition that holds gives the cell.
        /// </summary>
        [Browsable(false)]
        public StiBrush ConditionBrush { get; set; }

        /// <summary>
        /// Gets or sets the text brush that a condition that holds gives the cell.
        /// </summary>
        [Browsable(false)]
        public StiBrush ConditionTextBrush { get; set; }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(TypeOfComponent), TypeOfComponent);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            var property = jObject.Property(nameof(TypeOfComponent));
            if (property != null)
                this.TypeOfComponent = property.DeserializeString();
        }
        #endregion

        protected StiCrossField()
        {
            // A new field has its own Guid: the headers find their totals by it (TotalGuid), and the designers'
            // generators keep the totals they made under the Guid of their header.
            this.NewGuid();
            this.Border = new StiBorder(StiBorderSides.All, System.Drawing.Color.Gray, 1, StiPenStyle.Solid);
            this.HorAlignment = StiTextHorAlignment.Center;
            this.VertAlignment = StiVertAlignment.Center;
            this.ClientRectangle = new RectangleD(0, 0, 50, 20);
        }
    }
}
