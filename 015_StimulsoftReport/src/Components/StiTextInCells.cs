using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.UndoRedo;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the text component which shows its text in cells: one character a cell, as on a form.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiTextInCellsWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiTextInCells : StiText
    {
        #region Properties
        /// <summary>
        /// Gets or sets the width of a cell; 0 makes the cells square, as high as CellHeight.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        [Description("Gets or sets width of the cell.")]
        public virtual float CellWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of a cell; 0 makes the cell as high as the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        [Description("Gets or sets height of the cell.")]
        public virtual float CellHeight { get; set; }

        /// <summary>
        /// Gets or sets the horizontal space between the cells.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        [Description("Gets or sets horizontal spacing between cells.")]
        public virtual float HorSpacing { get; set; }

        /// <summary>
        /// Gets or sets the vertical space between the cells.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        [Description("Gets or sets vertical spacing between cells.")]
        public virtual float VertSpacing { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the text continues from one line of cells to the next
        /// (instead of each line of the text starting a new line of cells).
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets continuous text flag.")]
        public virtual bool ContinuousText { get; set; } = true;
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiTextInCells;

        public override string LocalizedName => StiLocalization.Get("Components", "StiTextInCells");

        public override StiComponent CreateNew()
        {
            return new StiTextInCells();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyFloat(nameof(CellWidth), CellWidth, 0f);
            jObject.AddPropertyFloat(nameof(CellHeight), CellHeight, 0f);
            jObject.AddPropertyFloat(nameof(HorSpacing), HorSpacing, 0f);
            jObject.AddPropertyFloat(nameof(VertSpacing), VertSpacing, 0f);
            jObject.AddPropertyBool(nameof(ContinuousText), ContinuousText, true);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(CellWidth):
                        this.CellWidth = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(CellHeight):
                        this.CellHeight = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(HorSpacing):
                        this.HorSpacing = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(VertSpacing):
                        this.VertSpacing = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(ContinuousText):
                        this.ContinuousText = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoTextInCellsInfo info)
        {
            base.SetUndoRedoState(info);

            this.GlobalizedName = info.GlobalizedName;
            this.LinesOfUnderline = info.LinesOfUnderline;
            this.HideZeros = info.HideZeros;
            this.ProcessingDuplicates = info.ProcessingDuplicates;
            this.MaxNumberOfLines = info.MaxNumberOfLines;
            this.OnlyText = info.OnlyText;
            this.Editable = info.Editable;
            this.ProcessAt = info.ProcessAt;
            this.Text = new StiExpression(info.StiExpressionText);
            this.TextValue = info.TextValue;
            this.TotalValueHelp = info.TotalValueHelp;
            if (info.ComponentGuid != null)
                this.Guid = info.ComponentGuid;
            this.CanBreak = info.CanBreak;
            this.Indicator = info.Indicator;
            this.AutoWidth = info.AutoWidth;
            this.RenderTo = info.RenderTo;
            this.HorAlignment = info.HorAlignment;
            this.VertAlignment = info.VertAlignment;
            this.Font = info.Font;
            this.Border = info.Border?.ConvertFrom();
            this.Brush = StiBrushInfo.ConvertFrom(info.Brush);
            this.TextBrush = StiBrushInfo.ConvertFrom(info.TextBrush);
            if (!string.IsNullOrEmpty(info.Format))
                this.Format = info.Format;
            this.TextOptions = info.TextOptions;
            this.NullValue = info.NullValue;
            this.Type = info.Type;
            this.WordWrap = info.WordWrap;
            this.Angle = info.Angle;
            this.ExportAsImage = info.ExportAsImage;
            this.TextQuality = info.TextQuality;
            this.AllowHtmlTags = info.AllowHtmlTags;
            if (info.Margins != null)
                this.Margins = info.Margins.ConvertFrom();
            this.ShrinkFontToFit = info.ShrinkFontToFit;
            this.ShrinkFontToFitMinimumSize = info.ShrinkFontToFitMinimumSize;
            this.CellWidth = info.CellWidth;
            this.CellHeight = info.CellHeight;
            this.HorSpacing = info.HorSpacing;
            this.VertSpacing = info.VertSpacing;
            this.RightToLeft = info.RightToLeft;
            this.ContinuousText = info.ContinuousText;
        }
        #endregion

        #region this
        public StiTextInCells() : this(RectangleD.Empty)
        {
        }

        public StiTextInCells(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
