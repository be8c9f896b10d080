#region using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
#endregion

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// The base of the bar code types that a bar code component draws; each type gives its own sample code
    /// and its own module width and height, encodes the code into bars (or a matrix of modules) and draws them
    /// through a bar code painter: the Gdi painter of the component, or a custom painter of another interface.
    /// </summary>
    public abstract class StiBarCodeTypeService : StiService, ICloneable
    {
        #region StiService override
        public override string ServiceCategory => "BarCodes";

        /// <summary>
        /// The id of the bar code kind, which names its images in the designers.
        /// </summary>
        public virtual StiComponentId ComponentId => StiComponentId.StiBarCode;

        public override Type ServiceType => typeof(StiBarCodeTypeService);
        #endregion

        #region ICloneable
        public virtual object Clone()
        {
            var type = (StiBarCodeTypeService)MemberwiseClone();
            type.CustomPainter = null;
            return type;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the code that a new bar code of this type shows.
        /// </summary>
        [Browsable(false)]
        public abstract string DefaultCodeValue { get; }

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        public abstract double Module { get; set; }

        /// <summary>
        /// Gets or sets the height factor of the bar code: the share of the free height that the bars take.
        /// </summary>
        public abstract double Height { get; set; }

        /// <summary>
        /// Gets or sets the painter which draws the bar code in place of the painter of the context
        /// (the WPF or Avalonia viewers set their own for the time of a drawing).
        /// </summary>
        [Browsable(false)]
        public IStiBarCodePainter CustomPainter { get; set; }
        #endregion

        #region Methods.Encoding
        /// <summary>
        /// Encodes the code into the bars or the matrix of modules of this type, with its label text.
        /// </summary>
        internal abstract StiBarCodeData Encode(string code);

        /// <summary>
        /// Returns the code with only its digits.
        /// </summary>
        internal static string Digits(string code)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var c in code ?? string.Empty)
            {
                if (c >= '0' && c <= '9') sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The check digit of the GS1 codes (EAN, UPC, ITF-14, SSCC): the weights 3 and 1 from the right.
        /// </summary>
        internal static int GetMod10CheckDigit(string digits)
        {
            var sum = 0;
            for (var index = 0; index < digits.Length; index++)
            {
                var digit = digits[digits.Length - 1 - index] - '0';
                sum += index % 2 == 0 ? digit * 3 : digit;
            }
            return (10 - sum % 10) % 10;
        }
        #endregion

        #region Methods.Draw
        /// <summary>
        /// Draws the bar code of the component in the rectangle (in the units of the context, the zoom applied):
        /// its background, the bars or modules placed by the alignment, scaled to the rectangle (AutoScale) or
        /// sized by Module, turned by the angle, and the label text. A code that cannot be encoded is shown as
        /// its error message.
        /// </summary>
        public virtual void Draw(object context, StiBarCode barCode, RectangleF rect, float zoom)
        {
            var painter = CustomPainter ?? StiPainter.GetPainter(typeof(StiBarCode), context is Graphics ? StiGuiMode.Gdi : StiGuiMode.Wpf) as IStiBarCodePainter;
            if (painter == null || rect.Width <= 0 || rect.Height <= 0) return;

            var foreBrush = new StiSolidBrush(barCode.ForeColor);
            if (barCode.BackColor.A != 0)
                painter.BaseFillRectangle(context, new StiSolidBrush(barCode.BackColor), rect.X, rect.Y, rect.Width, rect.Height);

            var angle = (int)barCode.Angle % 360;
            var turned = angle == 90 || angle == 270;
            var width = turned ? rect.Height : rect.Width;
            var height = turned ? rect.Width : rect.Height;

            painter.BaseTransform(context, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, angle, -width / 2, -height / 2);
            try
            {
                StiBarCodeData data;
                try
                {
                    data = Encode(barCode.GetBarCodeString() ?? string.Empty);
                }
                catch (Exception e)
                {
                    DrawMessage(context, painter, barCode, e.Message, width, height, zoom, foreBrush);
                    return;
                }

                if (data.Matrix != null)
                    DrawMatrix(context, painter, barCode, data, width, height, zoom, foreBrush);
                else
                    DrawBars(context, painter, barCode, data, width, height, zoom, foreBrush);
            }
            finally
            {
                painter.BaseRollbackTransform(context);
            }
        }

        private void DrawBars(object context, IStiBarCodePainter painter, StiBarCode barCode, StiBarCodeData data, float width, float height, float zoom, StiBrush brush)
        {
            var quiet = barCode.ShowQuietZones ? data.QuietZone : 0;
            var count = data.Bars.Length + quiet * 2;
            if (count == 0) return;

            Font font = null;
            var labelHeight = 0f;
            if (barCode.ShowLabelText && !string.IsNullOrEmpty(data.Text) && barCode.Font != null)
            {
                font = new Font(barCode.Font.FontFamily, Math.Max(1f, barCode.Font.SizeInPoints * zoom), barCode.Font.Style, GraphicsUnit.Point);
                labelHeight = painter.BaseMeasureString(context, data.Text, font).Height;
            }

            var module = barCode.AutoScale ? width / count : (float)(Module / 10 * zoom);
            var fullWidth = module * count;
            var barsHeight = (float)((height - labelHeight) * Math.Min(1, Math.Max(0.1, Height)));
            if (barsHeight <= 0) barsHeight = height;

            var x = Align(barCode.HorAlignment == StiHorAlignment.Center ? 1 : barCode.HorAlignment == StiHorAlignment.Right ? 2 : 0, width, fullWidth);
            var y = Align(barCode.VertAlignment == StiVertAlignment.Center ? 1 : barCode.VertAlignment == StiVertAlignment.Bottom ? 2 : 0, height, barsHeight + labelHeight);

            // The bars of a run of dark modules are drawn as one rectangle (a postal bar alone, with its own extent).
            var left = x + quiet * module;
            for (var index = 0; index < data.Bars.Length; index++)
            {
                if (!data.Bars[index]) continue;

                var end = index;
                if (data.BarTops == null)
                {
                    while (end + 1 < data.Bars.Length && data.Bars[end + 1]) end++;
                    painter.BaseFillRectangle(context, brush, left + index * module, y, (end - index + 1) * module, barsHeight);
                }
                else
                {
                    var top = y + barsHeight * data.BarTops[index];
                    painter.BaseFillRectangle(context, brush, left + index * module, top, module, barsHeight * data.BarBottoms[index] + y - top);
                }
                index = end;
            }

            if (font != null)
            {
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near })
                {
                    sf.FormatFlags |= StringFormatFlags.NoWrap;
                    painter.BaseDrawString(context, data.Text, font, brush, new RectangleF(x, y + barsHeight, fullWidth, labelHeight), sf);
                }
                font.Dispose();
            }
        }

        private void DrawMatrix(object context, IStiBarCodePainter painter, StiBarCode barCode, StiBarCodeData data, float width, float height, float zoom, StiBrush brush)
        {
            var quiet = barCode.ShowQuietZones ? data.QuietZone : 0;
            var rows = data.Matrix.GetLength(0);
            var cols = data.Matrix.GetLength(1);

            var moduleWidth = (float)(Module / 10 * zoom);
            var moduleHeight = moduleWidth * data.ModuleRatio;
            if (barCode.AutoScale)
            {
                moduleWidth = width / (cols + quiet * 2);
                moduleHeight = height / (rows + quiet * 2);
                if (data.ModuleRatio > 0)
                {
                    moduleWidth = Math.Min(moduleWidth, moduleHeight / data.ModuleRatio);
                    moduleHeight = moduleWidth * data.ModuleRatio;
                }
            }

            var fullWidth = moduleWidth * (cols + quiet * 2);
            var fullHeight = moduleHeight * (rows + quiet * 2);
            var x = Align(barCode.HorAlignment == StiHorAlignment.Center ? 1 : barCode.HorAlignment == StiHorAlignment.Right ? 2 : 0, width, fullWidth) + quiet * moduleWidth;
            var y = Align(barCode.VertAlignment == StiVertAlignment.Center ? 1 : barCode.VertAlignment == StiVertAlignment.Bottom ? 2 : 0, height, fullHeight) + quiet * moduleHeight;

            DrawModules(context, painter, data, x, y, moduleWidth, moduleHeight, brush);
        }

        /// <summary>
        /// Draws the dark modules of the matrix; a run of them in a row is one rectangle.
        /// </summary>
        internal virtual void DrawModules(object context, IStiBarCodePainter painter, StiBarCodeData data, float x, float y, float moduleWidth, float moduleHeight, StiBrush brush)
        {
            var rows = data.Matrix.GetLength(0);
            var cols = data.Matrix.GetLength(1);
            for (var row = 0; row < rows; row++)
            {
                for (var col = 0; col < cols; col++)
                {
                    if (!data.Matrix[row, col]) continue;

                    var end = col;
                    while (end + 1 < cols && data.Matrix[row, end + 1]) end++;
                    painter.BaseFillRectangle2D(context, brush, x + col * moduleWidth, y + row * moduleHeight, (end - col + 1) * moduleWidth, moduleHeight);
                    col = end;
                }
            }
        }

        private static float Align(int alignment, float size, float content)
        {
            return alignment == 1 ? (size - content) / 2 : alignment == 2 ? size - content : 0;
        }

        private static void DrawMessage(object context, IStiBarCodePainter painter, StiBarCode barCode, string message, float width, float height, float zoom, StiBrush brush)
        {
            var baseFont = barCode.Font ?? new Font("Arial", 8);
            using (var font = new Font(baseFont.FontFamily, Math.Max(1f, 8 * zoom), FontStyle.Regular, GraphicsUnit.Point))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                painter.BaseDrawString(context, message, font, brush, new RectangleF(0, 0, width, height), sf);
            }
        }
        #endregion

        #region Json
        /// <summary>
        /// Saves the type: its name and each of its serializable properties that differs from its default.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyIdent("Ident", GetType().Name);

            foreach (var prop in GetSerializableProperties())
            {
                var value = prop.GetValue(this, null);
                var defaultValue = prop.GetCustomAttribute<DefaultValueAttribute>();
                if (value == null || defaultValue != null && Equals(defaultValue.Value, value)) continue;

                if (value is StiBrush brush)
                    jObject.AddPropertyBrush(prop.Name, brush);
                else if (value is Image image)
                    jObject.AddPropertyByteArray(prop.Name, StiImageConverter.ImageToBytes(image));
                else if (value is Color color)
                    jObject.AddPropertyColor(prop.Name, color, Color.Transparent);
                else
                    jObject.Add(prop.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var prop in GetSerializableProperties())
            {
                var property = jObject.Property(prop.Name);
                if (property == null) continue;

                var type = prop.PropertyType;
                if (typeof(StiBrush).IsAssignableFrom(type))
                    prop.SetValue(this, StiJsonReportObjectHelper.DeserializeBrush(property), null);
                else if (typeof(Image).IsAssignableFrom(type))
                    prop.SetValue(this, StiImageConverter.BytesToImage(StiJsonReportObjectHelper.DeserializeByteArray(property)), null);
                else if (type == typeof(Color))
                    prop.SetValue(this, StiJsonReportObjectHelper.DeserializeColor(property), null);
                else if (type.IsEnum)
                    prop.SetValue(this, Enum.Parse(type, property.Value.ToString()), null);
                else
                    prop.SetValue(this, Convert.ChangeType(property.Value.ToString(), type, CultureInfo.InvariantCulture), null);
            }
        }

        private System.Collections.Generic.IEnumerable<PropertyInfo> GetSerializableProperties()
        {
            foreach (var prop in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.CanWrite && prop.GetIndexParameters().Length == 0 && prop.GetCustomAttribute<StiSerializableAttribute>() != null)
                    yield return prop;
            }
        }

        /// <summary>
        /// Creates a bar code type from a json object: the "Ident" property names the type.
        /// </summary>
        public static StiBarCodeTypeService CreateFromJsonObject(JObject jObject)
        {
            var ident = jObject?.Property("Ident")?.Value.ToObject<string>();
            var type = string.IsNullOrEmpty(ident) ? null : typeof(StiBarCodeTypeService).Assembly.GetType("Stimulsoft.Report.BarCodes." + ident);

            var service = type != null && typeof(StiBarCodeTypeService).IsAssignableFrom(type) && !type.IsAbstract
                ? (StiBarCodeTypeService)Activator.CreateInstance(type)
                : new StiQRCodeBarCodeType();

            if (jObject != null)
                service.LoadFromJsonObject(jObject);

            return service;
        }
        #endregion

        public override string ToString()
        {
            return ServiceName;
        }
    }
}
