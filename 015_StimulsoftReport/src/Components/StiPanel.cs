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
    /// Describes the panel: a container which places its components in one or several columns.
    /// </summary>
    public class StiPanel :
        StiContainer,
        IStiBreakable
    {
        #region IStiBreakable
        /// <summary>
        /// Gets or sets a value which indicates whether the panel can be broken when it is shown on the next page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates whether the component can or cannot break its contents on several pages.")]
        public virtual bool CanBreak { get; set; }

        /// <summary>
        /// Divides the panel at the divide line: the components below the line go to the divided panel.
        /// </summary>
        public virtual bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            haveBreaked = false;

            var dividedPanel = dividedComponent as StiContainer;
            if (dividedPanel == null)
                return true;

            var line = Height * devideFactor;
            for (var index = Components.Count - 1; index >= 0; index--)
            {
                var comp = Components[index];
                if (comp.Top >= line)
                {
                    Components.RemoveAt(index);
                    haveBreaked = true;
                }
            }

            for (var index = dividedPanel.Components.Count - 1; index >= 0; index--)
            {
                var comp = dividedPanel.Components[index];
                if (comp.Top < line)
                    dividedPanel.Components.RemoveAt(index);
                else
                    comp.Top -= line;
            }

            divideLine = line;
            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the number of the columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Description("Gets or sets columns count.")]
        public virtual int Columns { get; set; }

        /// <summary>
        /// Gets or sets the width of a column.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [Description("Gets or sets width of column.")]
        public virtual double ColumnWidth { get; set; }

        /// <summary>
        /// Gets or sets the space between the columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [Description("Gets or sets distance between two columns.")]
        public virtual double ColumnGaps { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the columns go from right to left.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets horizontal column direction.")]
        public virtual bool RightToLeft { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the gap is kept after the last column.
        /// </summary>
        [Browsable(false)]
        public virtual bool GapAfterLastColumn { get; set; }

        /// <summary>
        /// Gets or sets the value to which the corners are rounded (the dashboards' panel draws them).
        /// </summary>
        [Browsable(false)]
        public virtual StiCornerRadius CornerRadius { get; set; } = new StiCornerRadius();

        /// <summary>
        /// Returns the width of a column: ColumnWidth or, when it is 0, the width of the panel divided between the columns.
        /// </summary>
        public double GetColumnWidth()
        {
            if (ColumnWidth > 0 || Columns < 2)
                return ColumnWidth > 0 ? ColumnWidth : Width;

            return (Width - ColumnGaps * (Columns - 1)) / Columns;
        }
        #endregion

        #region StiComponent override
        /// <summary>
        /// Converts the panel, its components and its column sizes from one unit to another.
        /// </summary>
        public override void Convert(Units.StiUnit oldUnit, Units.StiUnit newUnit, bool isReportSnapshot = false)
        {
            base.Convert(oldUnit, newUnit, isReportSnapshot);

            this.ColumnWidth = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.ColumnWidth));
            this.ColumnGaps = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.ColumnGaps));
        }

        public override StiComponentId ComponentId => StiComponentId.StiPanel;

        public override string LocalizedName => StiLocalization.Get("Components", "StiPanel");

        public override StiComponent CreateNew()
        {
            return new StiPanel();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(CanBreak), CanBreak);
            jObject.AddPropertyInt(nameof(Columns), Columns, 0);
            jObject.AddPropertyDouble(nameof(ColumnWidth), ColumnWidth, 0d);
            jObject.AddPropertyDouble(nameof(ColumnGaps), ColumnGaps, 0d);
            jObject.AddPropertyBool(nameof(RightToLeft), RightToLeft);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(CanBreak):
                        this.CanBreak = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Columns):
                        this.Columns = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(ColumnWidth):
                        this.ColumnWidth = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;

                    case nameof(ColumnGaps):
                        this.ColumnGaps = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;

                    case nameof(RightToLeft):
                        this.RightToLeft = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoPanelInfo info)
        {
            base.SetUndoRedoState(info);

            this.RightToLeft = info.RightToLeft;
            this.ColumnGaps = info.ColumnGaps;
            this.ColumnWidth = info.ColumnWidth;
            this.Columns = info.Columns;
            this.CanBreak = info.CanBreak;
        }
        #endregion

        #region this
        public StiPanel() : this(RectangleD.Empty)
        {
        }

        public StiPanel(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
