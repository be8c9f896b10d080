/*
 * Groups a chart-area indicator's value settings and title settings into one object that the
 * designer can edit, save to JSON, clone and test for default state. Each operation is handed to
 * the two child objects. Saving nests their JSON under "Value" and "Title", and loading fills the
 * existing children in place. Cloning deep-copies them, and IsDefault holds only when both are
 * default. The setters pass this object's ParentComponent down to a child when that child is
 * assigned, so a child carries whatever parent was set before that assignment.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartAreaIndicator : IStiExpressionParentComponent, IStiJsonReportObject, IStiDefault, ICloneable
    {

        #region IStiJsonReportObject		
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {

            // Both children are written unconditionally, so this relies on Value and Title being
            // non-null, as the field initializers leave them.
            var jObject = new JObject();

            jObject.AddPropertyJObject("Value", this.Value.SaveToJsonObject(mode));
            jObject.AddPropertyJObject("Title", this.Title.SaveToJsonObject(mode));

            return jObject;
        }
        public void LoadFromJsonObject(JObject jObject)
        {
            // Loads into the existing child instances rather than replacing them. Keys other than
            // Value and Title are ignored, and absent keys leave the current settings untouched.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Value":
                        this.Value.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Title":
                        this.Title.LoadFromJsonObject((JObject)property.Value);
                        break;

                }
            }
        }
        internal static StiChartAreaIndicator CreateFromJsonObject(JObject jObject)
        {
            // Starts from a new instance, so any key missing from the JSON keeps the children's
            // default settings.
            var chartAreaIndicator = new StiChartAreaIndicator();
            chartAreaIndicator.LoadFromJsonObject(jObject);
            return chartAreaIndicator;
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // MemberwiseClone shares ParentComponent with the source. Value and Title are then
            // cloned and assigned through the setters, so the copy owns its own children.
            var chartAreaIndicator = this.MemberwiseClone() as StiChartAreaIndicator;
            chartAreaIndicator.Value = this.Value.Clone() as StiChartAreaIndicatorValue;
            chartAreaIndicator.Title = this.Title.Clone() as StiChartAreaIndicatorTitle;

            return chartAreaIndicator;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets indicator value settings.")]
        [TypeConverter(typeof(StiUniversalConverter))]
        [StiOrder((int)Order.Value)]
        public StiChartAreaIndicatorValue Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
                if (this.value != null)
                    this.value.ParentComponent = ParentComponent;
            }
        }

        /// <summary>
        /// A null Value counts as worth serializing, while a default one is skipped.
        /// </summary>
        protected virtual bool ShouldSerializeValue()
        {
            return this.Value == null || !this.Value.IsDefault;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets indicator title settings.")]
        [TypeConverter(typeof(StiUniversalConverter))]
        [StiOrder((int)Order.Title)]
        public StiChartAreaIndicatorTitle Title
        {
            get
            {
                return title;
            }
            set
            {
                this.title = value;
                if (this.title != null)
                    this.title.ParentComponent = ParentComponent;
            }
        }

        protected virtual bool ShouldSerializeTitle()
        {
            return this.Title == null || !this.Title.IsDefault;
        }

        [StiNonSerialized]
        [Browsable(false)]
        public StiComponent ParentComponent { get; set; }
        #endregion

        #region IStiDefault
        [Browsable(false)]
        public bool IsDefault
        {
            // True only when both children report default, e.g. a transparent value color together
            // with empty title text and a transparent title color.
            get
            {
                return this.Value.IsDefault &&
                    this.Title.IsDefault;
            }
        }
        #endregion

        #region Fields
        private StiChartAreaIndicatorValue value = new StiChartAreaIndicatorValue();
        private StiChartAreaIndicatorTitle title = new StiChartAreaIndicatorTitle();
        #endregion

        #region Nested types
        /// <summary>
        /// These numbers feed the StiOrder attributes, placing Title before Value in the designer.
        /// </summary>
        public enum Order
        {
            Title = 1,
            Value = 2,
            Visible = 3
        }
        #endregion

        public StiChartAreaIndicator()
        {

        }

        [StiUniversalConstructor(name: "Indicator")]
        public StiChartAreaIndicator(StiChartAreaIndicatorValue value, StiChartAreaIndicatorTitle title)
        {
            // Assigns through the setters while ParentComponent is still null, so the passed
            // children end up with a null ParentComponent.
            this.Value = value;
            this.Title = title;
        }
    }
}
