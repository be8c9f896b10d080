using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the check box component: it shows a mark for the checked and for the unchecked state of
    /// the value of its Checked expression.
    /// </summary>
    [StiGdiPainter(typeof(StiCheckBoxGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiCheckBoxWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiCheckBox :
        StiComponent,
        IStiBorder,
        IStiBrush,
        IStiTextBrush,
        IStiEditable,
        IStiBreakable
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var checkBox = (StiCheckBox)base.Clone(cloneProperties);

            checkBox.Border = this.Border?.Clone() as StiBorder;
            checkBox.Brush = this.Brush?.Clone() as StiBrush;
            checkBox.TextBrush = this.TextBrush?.Clone() as StiBrush;
            checkBox.Checked = this.Checked?.Clone() as StiCheckedExpression;
            checkBox.ExcelDataValue = this.ExcelDataValue?.Clone() as StiExcelDataValueExpression;

            return checkBox;
        }
        #endregion

        #region IStiBorder, IStiBrush, IStiTextBrush
        /// <summary>
        /// Gets or sets the border of the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets frame of the component.")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        /// <summary>
        /// Gets or sets the brush which fills the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets a brush to fill a component.")]
        public virtual StiBrush Brush { get; set; } = new StiEmptyBrush();

        /// <summary>
        /// Gets or sets the brush which fills the check mark.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets a brush to draw the check mark.")]
        public virtual StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);
        #endregion

        #region IStiEditable
        /// <summary>
        /// Gets or sets a value indicating whether a component can be edited in the window of viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating whether a component can be edited in the window of viewer.")]
        public virtual bool Editable { get; set; }

        /// <summary>
        /// Saves the edited state: the checked value as a string.
        /// </summary>
        string IStiEditable.SaveState()
        {
            return CheckedValue?.ToString();
        }

        /// <summary>
        /// Restores the edited state: the checked value.
        /// </summary>
        void IStiEditable.RestoreState(string value)
        {
            this.CheckedValue = value;
        }
        #endregion

        #region IStiBreakable
        /// <summary>
        /// Gets or sets a value which indicates whether the component can be broken when it is shown on the next page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool CanBreak { get; set; }

        /// <summary>
        /// A check box is not divided: it stays whole in this component.
        /// </summary>
        public virtual bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            haveBreaked = false;
            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the calculated value of the Checked expression.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public virtual object CheckedValue { get; set; }

        /// <summary>
        /// Gets or sets the expression whose value is checked.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets an expression which is used to calculate a check state.")]
        public virtual StiCheckedExpression Checked { get; set; } = new StiCheckedExpression();

        /// <summary>
        /// Gets or sets the expression whose value is exported to Excel instead of the check mark.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets an expression that is used to export the value of the check box to Excel.")]
        public virtual StiExcelDataValueExpression ExcelDataValue { get; set; } = new StiExcelDataValueExpression();

        /// <summary>
        /// Gets or sets the value exported to Excel in the rendered report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(null)]
        public virtual string ExcelValue { get; set; }

        /// <summary>
        /// Gets or sets the color of the contour of the check mark.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets a contour color.")]
        public virtual Color ContourColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the width of the contour of the check mark.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets a contour size.")]
        public virtual double Size { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the pairs of the strings which mean true and false, as "true/false;yes/no".
        /// </summary>
        [StiSerializable]
        [DefaultValue("true/false")]
        [Description("Gets or sets the string which describes the true and false values.")]
        public virtual string Values { get; set; } = "true/false";

        /// <summary>
        /// Gets or sets the mark for the checked state.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiCheckStyle.Check)]
        [Description("Gets or sets the check style for the true value.")]
        public virtual StiCheckStyle CheckStyleForTrue { get; set; } = StiCheckStyle.Check;

        /// <summary>
        /// Gets or sets the mark for the unchecked state.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiCheckStyle.None)]
        [Description("Gets or sets the check style for the false value.")]
        public virtual StiCheckStyle CheckStyleForFalse { get; set; } = StiCheckStyle.None;
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the checked value means true.
        /// </summary>
        public virtual bool IsChecked()
        {
            return CheckValue(CheckedValue, true);
        }

        /// <summary>
        /// Returns true when the checked value means false.
        /// </summary>
        public virtual bool IsUnchecked()
        {
            return CheckValue(CheckedValue, false);
        }

        /// <summary>
        /// Compares the value with the strings of Values which mean true (or false): each pair in
        /// Values is "true/false", and the pairs are separated by ';'.
        /// </summary>
        private bool CheckValue(object value, bool state)
        {
            if (value == null || value == DBNull.Value)
                return false;

            if (value is bool boolValue)
                return boolValue == state;

            var str = value.ToString().Trim();
            if (str.Length == 0)
                return false;

            var values = string.IsNullOrEmpty(Values) ? "true/false" : Values;
            foreach (var pair in values.Split(';'))
            {
                var parts = pair.Split('/');
                if (parts.Length < 2)
                    continue;

                var item = state ? parts[0] : parts[1];
                if (string.Equals(item.Trim(), str, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the image of the check box at the zoom, as its Gdi painter draws it.
        /// </summary>
        public Image GetImage(ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(GetType(), StiGuiMode.Gdi);
            return painter?.GetImage(this, ref zoom, format);
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiCheckBox;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCheckBox");

        public override StiComponent CreateNew()
        {
            return new StiCheckBox();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyBrush(nameof(TextBrush), TextBrush);
            jObject.AddPropertyBool(nameof(Editable), Editable);
            jObject.AddPropertyStringNullOrEmpty(nameof(Checked), Checked?.Value);
            jObject.AddPropertyStringNullOrEmpty(nameof(ExcelDataValue), ExcelDataValue?.Value);
            jObject.AddPropertyColor(nameof(ContourColor), ContourColor, Color.Black);
            jObject.AddPropertyDouble(nameof(Size), Size, 1d);
            jObject.AddPropertyStringNullOrEmpty(nameof(Values), Values);
            jObject.AddPropertyEnum(nameof(CheckStyleForTrue), CheckStyleForTrue, StiCheckStyle.Check);
            jObject.AddPropertyEnum(nameof(CheckStyleForFalse), CheckStyleForFalse, StiCheckStyle.None);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case nameof(Brush):
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(TextBrush):
                        this.TextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(Editable):
                        this.Editable = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Checked):
                        this.Checked = new StiCheckedExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(ExcelDataValue):
                        this.ExcelDataValue = new StiExcelDataValueExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(ContourColor):
                        this.ContourColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(Size):
                        this.Size = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;

                    case nameof(Values):
                        this.Values = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(CheckStyleForTrue):
                        this.CheckStyleForTrue = StiJsonReportObjectHelper.DeserializeEnum<StiCheckStyle>(property);
                        break;

                    case nameof(CheckStyleForFalse):
                        this.CheckStyleForFalse = StiJsonReportObjectHelper.DeserializeEnum<StiCheckStyle>(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoCheckBoxInfo info)
        {
            base.SetUndoRedoState(info);

            this.Brush = StiBrushInfo.ConvertFrom(info.Brush);
            this.Border = info.Border?.ConvertFrom();
            this.TextBrush = StiBrushInfo.ConvertFrom(info.TextBrush);
            this.Editable = info.Editable;
            this.CanBreak = info.CanBreak;
            this.CheckedValue = info.CheckedValue;
            this.Checked = new StiCheckedExpression(info.Checked);
            this.ExcelDataValue = new StiExcelDataValueExpression(info.ExcelDataValue);
            this.ExcelValue = info.ExcelValue;
            this.ContourColor = info.ContourColor;
            this.Size = info.Size;
            this.Values = info.Values;
            this.CheckStyleForTrue = info.CheckStyleForTrue;
            this.CheckStyleForFalse = info.CheckStyleForFalse;
        }
        #endregion

        #region this
        public StiCheckBox() : this(RectangleD.Empty)
        {
        }

        public StiCheckBox(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
