/*
 * Models a Y axis for dashboard charts, adding a title and a start-from-zero flag (default true)
 * to StiChartAxis. Clone copies the title and range as well. JSON save writes Title only when one
 * exists and writes StartFromZero against a true default; load hands a Title entry to the existing
 * title object. IsDefault is true only when the base axis, the title and StartFromZero are all at
 * their defaults, as the ShouldSerialize methods decide. StiYChartAxisConverter rebuilds the axis
 * through the five-parameter constructor.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(Design.StiYChartAxisConverter))]
    public class StiYChartAxis : StiChartAxis, Stimulsoft.Report.Dashboard.IStiYChartAxis
    {
        #region IStiClone
        public override object Clone()
        {
            // After base.Clone, Title and Range are replaced with their own clones. A null Title
            // or Range stays null.
            var yaxis = base.Clone() as StiYChartAxis;

            yaxis.Title = this.Title?.Clone() as StiYChartAxisTitle;
            yaxis.Range = this.Range?.Clone() as StiChartAxisRange;

            return yaxis;
        }
        #endregion

        #region Methods.Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // A null Title is left out of the JSON rather than written as an empty object.
            if (Title != null)
                jObject.AddPropertyJObject("Title", Title.SaveToJsonObject(mode));

            // Written against a default of true, which matches the initializer below.
            jObject.AddPropertyBool(nameof(StartFromZero), StartFromZero, true);

            return jObject;
        }

        public override void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            // Property names other than Title and StartFromZero are skipped by this loop.
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Title):
                        // Loads into the existing Title object, so Title must be non-null when
                        // loading. The initializer supplies one, but a constructor given a null
                        // title does not.
                        this.Title.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(StartFromZero):
                        // Replaces the default true with the stored value.
                        this.StartFromZero = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [Stimulsoft.Base.Serializing.StiSerializable(Stimulsoft.Base.Serializing.StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiUniversalConverter))]
        [Stimulsoft.Base.Localization.StiOrder(5)]
        public StiYChartAxisTitle Title { get; set; } = new StiYChartAxisTitle();
        protected bool ShouldSerializeTitle()
        {
            // Also true for a null title, so a removed title counts as a change from the default.
            return Title == null || !Title.IsDefault;
        }

        /// <summary>
        /// Gets or sets value which indicates that all arguments will be shows from zero.
        /// </summary>
        [Stimulsoft.Base.Serializing.StiSerializable]
        [DefaultValue(true)]
        [TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter))]
        [Description("Gets or sets value which indicates that all arguments will be shows from zero.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Stimulsoft.Base.Localization.StiOrder(4)]
        public virtual bool StartFromZero { get; set; } = true;
        protected virtual bool ShouldSerializeStartFromZero()
        {
            // Serialized only when false, since true is the default.
            return !StartFromZero;
        }

        [Browsable(false)]
        public override bool IsDefault => 
            base.IsDefault && !ShouldSerializeTitle() && !ShouldSerializeStartFromZero();
        #endregion

        #region Constructors
        public StiYChartAxis() 
        {
        }

        /// <summary>
        /// StartFromZero keeps its default of true.
        /// </summary>
        public StiYChartAxis(StiChartAxisLabels labels, StiYChartAxisTitle title)
            : base(labels)
        {
            // The title argument replaces the initializer's instance and may be null.
            this.Title = title;
        }

        public StiYChartAxis(StiChartAxisLabels labels, StiYChartAxisTitle title, bool visible)
            : base(labels, visible)
        {
            this.Title = title;
        }

        /// <summary>
        /// Used by the converter. The range goes to the base, and title and StartFromZero are set
        /// after it.
        /// </summary>
        public StiYChartAxis(StiChartAxisLabels labels, StiChartAxisRange range, StiYChartAxisTitle title, bool visible, bool startFromZero)
            : base(labels, range, visible)
        {
            this.Title = title;
            this.StartFromZero = startFromZero;
        }
        #endregion
    }
}
