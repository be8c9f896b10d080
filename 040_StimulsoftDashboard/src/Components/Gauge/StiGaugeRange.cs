/*
 * Describes one colored band of a gauge between a start bound and an end bound. The bounds are
 * held as the strings StartExpression and EndExpression, and the numeric Start and End properties
 * are views over them: reading parses the string, and writing formats the number back into it.
 * JSON saving writes only the color and the two expression strings. Loading also accepts numeric
 * Start and End entries and turns them into expressions through those setters.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Gauge.Design;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    /// <summary>
    /// Describes a gauge range.
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(StiGaugeRangeConverter))]
    public class StiGaugeRange : IStiJsonReportObject, IStiGaugeRange, ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject

        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // Color is written with Red as its default, the same value that the property
            // initializer, DefaultValue and ShouldSerializeColor use.
            jObject.AddPropertyColor(nameof(Color), Color, Color.Red);
            jObject.AddPropertyStringNullOrEmpty(nameof(StartExpression), StartExpression);
            jObject.AddPropertyStringNullOrEmpty(nameof(EndExpression), EndExpression);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Color): this.Color = property.DeserializeColor(); break;
                    // Numeric "Start" and "End" entries are read as doubles and stored through the
                    // setters, so a loaded 25 becomes StartExpression "25". If both a number and
                    // an expression for the same bound are present, whichever comes later in the
                    // JSON wins.
                    case "Start": { this.Start = property.DeserializeDouble(); break; }
                    case "End": { this.End = property.DeserializeDouble(); break; }
                    case nameof(StartExpression): this.StartExpression = property.DeserializeString(); break;
                    case nameof(EndExpression): this.EndExpression = property.DeserializeString(); break;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Follows the ShouldSerialize naming pattern that TypeDescriptor recognizes for the Color
        /// property, reporting a value worth saving only when the color differs from Red.
        /// </summary>
        private bool ShouldSerializeColor()
        {
            return this.Color != Color.Red;
        }
        #endregion

        #region Properties

        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue(0d)]
        public double Start
        {
            get
            {
                // Parses StartExpression on every read, so a non-numeric expression yields
                // whatever StiValueHelper.TryToDouble returns for it rather than a stored number.
                return StiValueHelper.TryToDouble(this.StartExpression);
            }
            set
            {
                // The thread culture is switched to the one from StiCultureInfo.GetEN only while
                // the number is formatted, so the stored string does not follow the caller's
                // culture. The finally block restores the caller's culture even if an exception
                // occurs.
                var currCulture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN();
                    this.StartExpression = value.ToString();
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = currCulture;
                }
            }
        }

        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue(100d)]
        public double End
        {
            get
            {
                return StiValueHelper.TryToDouble(this.EndExpression);
            }
            set
            {
                // Same culture switch as in Start, applied to EndExpression.
                var currCulture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN();
                    this.EndExpression = value.ToString();
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = currCulture;
                }
            }
        }

        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue(typeof(Color), "Red")]
        public Color Color { get; set; } = Color.Red;

        /// <summary>
        /// The defaults "0" and "100" give a new range the bounds 0 to 100, matching the
        /// DefaultValue of 0 and 100 on Start and End.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue("0")]
        public string StartExpression { get; set; } = "0";

        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue("100")]
        public string EndExpression { get; set; } = "100";

        #endregion

        #region Methods

        public static StiGaugeRange LoadFromJson(string json)
        {
            // Both overloads start from a fresh range, so any entry the JSON lacks keeps its
            // default: Red, "0" or "100".
            var range = new StiGaugeRange();
            range.LoadFromJsonObject(JObject.Parse(json));
            return range;
        }

        public static StiGaugeRange LoadFromJson(JObject json)
        {
            var range = new StiGaugeRange();
            range.LoadFromJsonObject(json);
            return range;
        }

        public virtual string SaveToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
        }

        public string GetStringRepresentation()
        {
            // Joins the raw expressions without evaluating them, for example "0 - 100" for a new
            // range.
            return $"{this.StartExpression} - {this.EndExpression}";
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the StiGaugeRange class.
        /// </summary>
        public StiGaugeRange()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiGaugeRange class.
        /// </summary>
        public StiGaugeRange(Color color, double start, double end)
        {
            this.Color = color;
            // Goes through the numeric setters, so both bounds are stored as strings formatted
            // under the GetEN culture.
            this.Start = start;
            this.End = end;
        }

        /// <summary>
        /// Creates a new instance of the StiGaugeRange class.
        /// </summary>
        public StiGaugeRange(Color color, string startExpression, string endExpression)
        {
            this.Color = color;
            // Stores the expressions unchanged, without parsing. This is the constructor that the
            // range converter targets for designer code.
            this.StartExpression = startExpression;
            this.EndExpression = endExpression;
        }
    }
}
