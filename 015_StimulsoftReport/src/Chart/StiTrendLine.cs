using System;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the trend lines of a series: the line's look and its optional title.
    /// </summary>
    public abstract class StiTrendLine : Stimulsoft.Base.Services.StiService, IStiTrendLine
    {
        #region enum StiTextPosition
        /// <summary>
        /// The corner of the trend line's bounds where its title is placed.
        /// </summary>
        public enum StiTextPosition
        {
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyBool(nameof(AllowApplyStyle), AllowApplyStyle, true);
            jObject.AddPropertyColor(nameof(LineColor), LineColor, Color.Black);
            jObject.AddPropertyFloat(nameof(LineWidth), LineWidth, 1f);
            jObject.AddPropertyEnum(nameof(LineStyle), LineStyle, StiPenStyle.Solid);
            jObject.AddPropertyBool(nameof(ShowShadow), ShowShadow, true);
            jObject.AddPropertyFont(nameof(Font), Font);
            jObject.AddPropertyBool(nameof(TitleVisible), TitleVisible);
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyEnum(nameof(Position), Position, StiTextPosition.LeftBottom);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(AllowApplyStyle):
                        this.AllowApplyStyle = property.DeserializeBool();
                        break;

                    case nameof(LineColor):
                        this.LineColor = property.DeserializeColor();
                        break;

                    case nameof(LineWidth):
                        this.LineWidth = property.DeserializeFloat();
                        break;

                    case nameof(LineStyle):
                        this.LineStyle = property.DeserializeEnum<StiPenStyle>();
                        break;

                    case nameof(ShowShadow):
                        this.ShowShadow = property.DeserializeBool();
                        break;

                    case nameof(Font):
                        this.Font = property.DeserializeFont(this.Font);
                        break;

                    case nameof(TitleVisible):
                        this.TitleVisible = property.DeserializeBool();
                        break;

                    case nameof(Text):
                        this.Text = property.DeserializeString();
                        break;

                    case nameof(Position):
                        this.Position = property.DeserializeEnum<StiTextPosition>();
                        break;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the line fitted to the points (x, y) by least squares, or null when there is none.
        /// </summary>
        public abstract Func<double, double> Fit(double[] x, double[] y);
        #endregion

        #region ICloneable
        public virtual object Clone()
        {
            var trendLine = (StiTrendLine)this.MemberwiseClone();
            trendLine.Font = StiFontUtils.CloneFont(this.Font);
            trendLine.Core = new StiTrendLineCoreXF(trendLine);
            return trendLine;
        }
        #endregion

        #region IStiDefault
        public virtual bool IsDefault
        {
            get
            {
                return AllowApplyStyle
                    && LineColor == Color.Black
                    && LineWidth == 1f
                    && LineStyle == StiPenStyle.Solid
                    && ShowShadow
                    && !TitleVisible
                    && string.IsNullOrEmpty(Text)
                    && Position == StiTextPosition.LeftBottom;
            }
        }
        #endregion

        #region Properties
        public StiTrendLineCoreXF Core { get; set; }

        /// <summary>
        /// The name of the trend line's kind (its class without Sti).
        /// </summary>
        public virtual string LocalizedName => GetType().Name.Substring(3);

        [StiSerializable]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;

        [StiSerializable]
        public float LineWidth { get; set; } = 1f;

        [StiSerializable]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        public bool ShowShadow { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 7);

        [StiSerializable]
        public bool TitleVisible { get; set; }

        [StiSerializable]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        public StiTextPosition Position { get; set; } = StiTextPosition.LeftBottom;
        #endregion

        protected StiTrendLine()
        {
            this.Core = new StiTrendLineCoreXF(this);
        }
    }
}
