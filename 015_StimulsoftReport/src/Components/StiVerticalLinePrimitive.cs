using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the vertical line primitive, with caps at its ends.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiVerticalLinePrimitiveDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfVerticalLinePrimitiveDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiVerticalLinePrimitiveGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiVerticalLinePrimitiveWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiVerticalLinePrimitive : StiCrossLinePrimitive
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var line = (StiVerticalLinePrimitive)base.Clone(cloneProperties);

            line.StartCap = this.StartCap?.Clone() as StiCap;
            line.EndCap = this.EndCap?.Clone() as StiCap;

            return line;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the cap at the start of the line.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the start cap settings.")]
        public virtual StiCap StartCap { get; set; } = new StiCap();

        /// <summary>
        /// Gets or sets the cap at the end of the line.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the end cap settings.")]
        public virtual StiCap EndCap { get; set; } = new StiCap();
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiVerticalLinePrimitive;

        public override string LocalizedName => StiLocalization.Get("Components", "StiVerticalLinePrimitive");

        public override StiComponent CreateNew()
        {
            return new StiVerticalLinePrimitive();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            if (StartCap != null) jObject.Add(nameof(StartCap), JObject.FromObject(StartCap));
            if (EndCap != null) jObject.Add(nameof(EndCap), JObject.FromObject(EndCap));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(StartCap):
                        this.StartCap = property.Value.ToObject<StiCap>();
                        break;

                    case nameof(EndCap):
                        this.EndCap = property.Value.ToObject<StiCap>();
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoVerticalLinePrimitiveInfo info)
        {
            base.SetUndoRedoState(info);

            this.Style = info.Style;
            this.Color = info.Color;
            this.Size = info.Size;
            this.StartCap = info.StartCap.ConvertFrom();
            this.EndCap = info.EndCap.ConvertFrom();
        }
        #endregion

        #region this
        public StiVerticalLinePrimitive() : this(RectangleD.Empty)
        {
        }

        public StiVerticalLinePrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
