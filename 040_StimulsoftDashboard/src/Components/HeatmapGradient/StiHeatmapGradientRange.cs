/*
 * Holds one stop of a heatmap color gradient: a color plus a start threshold kept as text, with a
 * numeric view over that same text. Start and StartExpression share one stored value, so setting
 * either one replaces the other. Ranges are written and read as JSON through SaveToJsonObject and
 * LoadFromJsonObject, or through the static LoadFromJson helpers. Clone gives copies, and
 * GetUniqueCode gives a combined hash for comparing ranges.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.HeatmapGradient.Design;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.HeatmapGradient
{    
    [JsonObject]
    [TypeConverter(typeof(StiHeatmapGradientRangeConverter))]
    public class StiHeatmapGradientRange : IStiJsonReportObject, IStiHeatmapGradientRange, ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            // The initializer sets Start before StartExpression, so the copied expression text
            // wins. Color is rebuilt from its ARGB value, which gives an unnamed color with the
            // same channels.
            return new StiHeatmapGradientRange
            {
                Start = this.Start,
                StartExpression = this.StartExpression,
                Color = Color.FromArgb(this.Color.ToArgb())
            };
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();            
            // Start is not written because it is derived from StartExpression. Red is passed as
            // the default that the helper compares the color against.
            jObject.AddPropertyColor(nameof(Color), Color, Color.Red);
            jObject.AddPropertyStringNullOrEmpty(nameof(StartExpression), StartExpression);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            // Property names outside the switch are ignored. Start and StartExpression both end up
            // in StartExpression, so whichever of them appears later in the object wins.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Color):
                        this.Color = property.DeserializeColor();
                        break;

                    case nameof(Start):
                        this.Start = property.DeserializeDouble();
                        break;

                    case nameof(StartExpression):
                        this.StartExpression = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Methods
        public int GetUniqueCode()
        {
            // The cast truncates toward zero, so StartExpression "2.7" contributes 2, the same as
            // "2". The expression hash on the next line still tells them apart.
            int result = (int)Start;
            // A null expression mixes in 1 in place of a string hash.
            result = (result * 397) ^ (StartExpression != null ? StartExpression.GetHashCode() : 1);
            result = (result * 397) ^ Color.GetHashCode();

            return result;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(typeof(Color), "Red")]
        public Color Color { get; set; } = Color.Red;

        /// <summary>
        /// By the ShouldSerialize naming convention, the color is written only when it differs from
        /// the Red default set on the property.
        /// </summary>
        private bool ShouldSerializeColor()
        {
            return this.Color != Color.Red;
        }
        
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(0d)]
        public double Start 
        { 
            get
            {
                // Start has no field of its own, so every read parses StartExpression again.
                return StiValueHelper.TryToDouble(this.StartExpression);
            }
            set
            {
                // The number is formatted under the culture from StiCultureInfo.GetEN and not the
                // thread's own culture, so the stored text does not depend on the caller's
                // regional settings. The finally block restores the caller's culture even if
                // formatting throws.
                var currentCulture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                    this.StartExpression = value.ToString();
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }                
            }
        }

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [DefaultValue("0")]
        public string StartExpression { get; set; } = "0";
        #endregion

        #region Methods.Static
        public static StiHeatmapGradientRange LoadFromJson(string json)
        {
            var range = new StiHeatmapGradientRange();
            // JObject.Parse throws on malformed JSON, and then no range is returned.
            range.LoadFromJsonObject(JObject.Parse(json));

            return range;
        }

        public static StiHeatmapGradientRange LoadFromJson(JObject json)
        {
            var range = new StiHeatmapGradientRange();
            range.LoadFromJsonObject(json);

            return range;
        }

        public virtual string SaveToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
        }
        #endregion

        #region Methods.Constructor
        public StiHeatmapGradientRange()
        {            
        }

        public StiHeatmapGradientRange(double start, Color color)
        {
            this.Color = color;
            // The number is stored as text through the Start setter.
            this.Start = start;
        }

        public StiHeatmapGradientRange(Color color, string startExpression)
        {
            this.Color = color;
            this.StartExpression = startExpression;
        }

        /// <summary>
        /// Returns a string that represents the current object
        /// </summary>
        public string GetStringRepresentation()
        {
            // For example, StartExpression "25" gives "25%".
            return $"{this.StartExpression}%";
        }

        #endregion
    }
}
