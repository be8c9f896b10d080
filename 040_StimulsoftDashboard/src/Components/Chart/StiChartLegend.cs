/*
 * Holds the legend settings of a dashboard chart and converts them to and from JSON.
 * SaveToJsonObject writes the nested Title and Labels objects, then the placement and direction
 * enums and the column count. LoadFromJsonObject walks the JSON properties by name and fills the
 * existing Title and Labels instances in place instead of replacing them. IsDefault and the
 * ShouldSerialize methods compare the settings against the same default values that Save passes to
 * its helpers. Clone copies the plain settings and clones both nested objects, so the copy can be
 * edited on its own.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The seven serialized settings are Title, Labels, HorAlignment, VertAlignment, Visibility,
    /// Direction and Columns. Visible is only a second view of Visibility, and ParentComponent is
    /// handed down to the title.
    /// </summary>
    [TypeConverter(typeof(Base.StiUniversalConverter))]
    public class StiChartLegend : IStiChartLegend, IStiExpressionParentComponent, IStiJsonReportObject, ICloneable
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Returns a JSON object that represents the current object.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject SaveToJsonObject(Base.StiJsonSaveMode mode)
        {
            // Visible is never written here, because its state lives entirely in Visibility.
            var jObject = new Newtonsoft.Json.Linq.JObject();
            jObject.AddPropertyJObject(nameof(Title), this.Title.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(Labels), this.Labels.SaveToJsonObject(mode));
            // Each enum is passed together with the same default that IsDefault checks for it.
            // Columns is written without a default value.
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, Report.Chart.StiLegendHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, Report.Chart.StiLegendVertAlignment.TopOutside);
            jObject.AddPropertyEnum(nameof(Visibility), Visibility, StiLegendVisibility.Auto);
            jObject.AddPropertyEnum(nameof(Direction), Direction, Report.Chart.StiLegendDirection.LeftToRight);
            jObject.AddPropertyInt(nameof(Columns), Columns);

            return jObject;
        }

        /// <summary>
        /// Loads an object from a JSON object.
        /// </summary>
        public void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                // Names not matched below are skipped, so unknown keys are ignored. Keys are
                // applied in the order they appear, so when both Visible and Visibility are
                // present the later one decides. For example, Visibility Auto followed by Visible
                // false ends as Disabled.
                switch (jProperty.Name)
                {
                    case nameof(Title):
                        // Loads into the current Title object, which keeps that instance and its
                        // ParentComponent link instead of creating a new title.
                        this.Title.LoadFromJsonObject(jProperty.Value as Newtonsoft.Json.Linq.JObject);
                        break;

                    case nameof(Labels):
                        this.Labels.LoadFromJsonObject(jProperty.Value as Newtonsoft.Json.Linq.JObject);
                        break;

                    case nameof(HorAlignment):
                        this.HorAlignment = Base.StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiLegendHorAlignment>(jProperty);
                        break;

                    case nameof(VertAlignment):
                        this.VertAlignment = Base.StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiLegendVertAlignment>(jProperty);
                        break;

                    // Visible is accepted on load even though Save never writes it. Through the
                    // Visible setter, true becomes Auto and false becomes Disabled.
                    case nameof(Visible):
                        this.Visible = Base.StiJsonReportObjectHelper.DeserializeBool(jProperty);
                        break;

                    case nameof(Visibility):
                        this.Visibility = Base.StiJsonReportObjectHelper.DeserializeEnum<StiLegendVisibility>(jProperty);
                        break;

                    case nameof(Direction):
                        this.Direction = Base.StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiLegendDirection>(jProperty);
                        break;

                    case nameof(Columns):
                        // No range check is made here; whatever integer the JSON holds is stored
                        // as the column count.
                        this.Columns = Base.StiJsonReportObjectHelper.DeserializeInt(jProperty);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // MemberwiseClone copies the enum and int settings and the ParentComponent reference.
            // Title and Labels would still be shared with the original, so they are replaced with
            // their own clones below.
            var legend = this.MemberwiseClone() as StiChartLegend;
            // Going through the Title setter sets the cloned title's ParentComponent to the same
            // component the original legend points at.
            legend.Title = this.Title.Clone() as StiChartLegendTitle;
            legend.Labels = this.Labels.Clone() as StiChartLegendLabels;
            legend.HorAlignment = HorAlignment;
            legend.VertAlignment = VertAlignment;
            legend.Visibility = Visibility;
            return legend;
        }
        #endregion

        #region Properties.Editor
        /// <summary>
        /// Gets or sets vertical alignment of legend placement.
        /// </summary>
        [StiSerializable]
        [DefaultValue(Report.Chart.StiLegendVertAlignment.TopOutside)]
        [StiCategory("Common")]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets vertical alignment of legend placement.")]
        [StiOrder((int)Order.VertAlignment)]
        public virtual Report.Chart.StiLegendVertAlignment VertAlignment { get; set; }

        /// <summary>
        /// Found by name by the .NET component model serializer. A null Labels counts as worth
        /// serializing; otherwise Labels is written only when it is not default.
        /// </summary>
        private bool ShouldSerializeLabels()
        {
            return this.Labels == null || !this.Labels.IsDefault;
        }

        /// <summary>
        /// Assigning a non-null title copies this legend's current ParentComponent onto it. The
        /// link is made only in this setter, so setting ParentComponent later does not reach a
        /// title assigned earlier.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(Base.StiUniversalConverter))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Title)]
        public StiChartLegendTitle Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;

                if (this.title != null)
                    this.title.ParentComponent = this.ParentComponent;
            }
        }

        /// <summary>
        /// Same rule as ShouldSerializeLabels: a null Title, or one whose IsDefault is false, is
        /// written.
        /// </summary>
        private bool ShouldSerializeTitle()
        {
            return this.Title == null || !this.Title.IsDefault;
        }

        /// <summary>
        /// Gets or sets value which determined is legend visible on chart or not.
        /// </summary>
        [Browsable(false)]
        public virtual bool Visible
        {
            get
            {
                // Only Auto reads as visible; Disabled and any other Visibility value read as
                // false.
                return this.Visibility == StiLegendVisibility.Auto;
            }
            set
            {
                // Writing true always resets to Auto, so a Visibility other than Auto or Disabled
                // is lost when it is read and written back through this property.
                this.Visibility = value ? StiLegendVisibility.Auto : StiLegendVisibility.Disabled;
            }
        }

        /// <summary>
        /// Gets or sets amount of columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Common")]
        [Description("Gets or sets amount of columns.")]
        [Editor("Stimulsoft.Report.Design.Components.StiLegendColumnsEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiOrder((int)Order.Columns)]
        public int Columns { get; set; }

        [Browsable(false)]
        public virtual bool IsDefault
        {
            get
            {
                // Dereferences Title and Labels, so both must be non-null. The result is true only
                // when every serialized setting equals the default Save uses for it, with Columns
                // at 0.
                return
                    this.Title.IsDefault &&
                    this.Labels.IsDefault &&
                    this.HorAlignment == Report.Chart.StiLegendHorAlignment.Left &&
                    this.VertAlignment == Report.Chart.StiLegendVertAlignment.TopOutside &&
                    this.Visibility == StiLegendVisibility.Auto &&
                    this.Direction == Report.Chart.StiLegendDirection.LeftToRight &&
                    this.Columns == 0;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Not serialized. The title receives this value only when Title is assigned; see the Title
        /// setter.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public Report.Components.StiComponent ParentComponent { get; set; }

        /// <summary>
        /// Gets or sets horizontal alignment of legend placement.
        /// </summary>
        [StiSerializable]
        [DefaultValue(Report.Chart.StiLegendHorAlignment.Left)]
        [StiCategory("Common")]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets horizontal alignment of legend placement.")]
        [StiOrder((int)Order.HorAlignment)]
        public virtual Report.Chart.StiLegendHorAlignment HorAlignment { get; set; } = Report.Chart.StiLegendHorAlignment.Left;

        /// <summary>
        /// A plain auto-property: unlike Title, assigning Labels passes no parent component on.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(Base.StiUniversalConverter))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Labels)]
        public StiChartLegendLabels Labels { get; set; } = new StiChartLegendLabels();

        // fields
        private StiChartLegendTitle title = new StiChartLegendTitle();

        /// <summary>
        /// Gets or sets visibility of legend.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiLegendVisibility.Auto)]
        [StiCategory("Common")]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [StiOrder((int)Order.Visibility)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiLegendVisibility Visibility { get; set; } = StiLegendVisibility.Auto;

        /// <summary>
        /// Gets or sets direction which used for series drawing in legend.
        /// </summary>
        [StiSerializable]
        [DefaultValue(Report.Chart.StiLegendDirection.LeftToRight)]
        [StiCategory("Common")]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets direction which used for series drawing in legend.")]
        [StiOrder((int)Order.Direction)]
        public virtual Report.Chart.StiLegendDirection Direction { get; set; } = Report.Chart.StiLegendDirection.LeftToRight;
        #endregion

        #region StiChartLegend
        public StiChartLegend()
        {
        }

        /// <summary>
        /// Visibility, Direction and Columns keep their initializer values: Auto, LeftToRight and
        /// 0. ParentComponent is still null during construction, so the Title setter clears the
        /// ParentComponent of the title passed in.
        /// </summary>
        public StiChartLegend(StiChartLegendTitle title, StiChartLegendLabels labels, Report.Chart.StiLegendHorAlignment horAlignment, Report.Chart.StiLegendVertAlignment vertAlignment)
        {
            this.Title = title;
            this.Labels = labels;
            this.HorAlignment = horAlignment;
            this.VertAlignment = vertAlignment;
        }

        /// <summary>
        /// Takes all seven serialized settings, the same set that Save writes, so a legend can be
        /// rebuilt from its stored values.
        /// </summary>
        [StiUniversalConstructor("Legend")]
        public StiChartLegend(StiChartLegendTitle title, StiChartLegendLabels labels, Report.Chart.StiLegendHorAlignment horAlignment, Report.Chart.StiLegendVertAlignment vertAlignment, StiLegendVisibility visibility, Report.Chart.StiLegendDirection direction, int columns)
        {
            this.Title = title;
            this.Labels = labels;
            this.HorAlignment = horAlignment;
            this.VertAlignment = vertAlignment;
            this.Visibility = visibility;
            this.Direction = direction;
            this.Columns = columns;
        }
        #endregion

        /// <summary>
        /// Numbers used by the StiOrder attributes of the seven settings. They run from 1 to 7 in
        /// the alphabetical order of the property names.
        /// </summary>
        public enum Order
        {
            Columns = 1,
            Direction = 2,
            HorAlignment = 3,
            Labels = 4,
            Title = 5,
            VertAlignment = 6,
            Visibility = 7
        }
    }
}
