using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Data;
using Stimulsoft.Report.PropertyGrid;

namespace Stimulsoft.Report.Dictionary
{
    #region StiGaugeMeasure
    /// <summary>
    /// Class describes a gauge's measure.
    /// </summary>
    public class StiGaugeMeasure : ICloneable, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
    {
        #region SaveToJsonObject
        /// <summary>
        /// The base class saves nothing and returns an empty object. Overrides supply the actual
        /// fields.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            return jObject;
        }
        #endregion

        #region LoadFromJsonObject
        public virtual void LoadFromJsonObject(JObject jObject)
        {
        }
        #endregion

        #region IStiPropertyGridObject override
        [Browsable(false)]
        public virtual StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiGaugeMeasure;
            }
        }

        [Browsable(false)]
        public string PropName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a collection of properties for specified properties grid.
        /// </summary>
        public virtual StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            var helper = propertyGrid.PropertiesHelper;
            var propertyCollection = new StiPropertyCollection();
            // A gauge measure shows only its column and aggregate function, with no label,
            // alignment or null settings.
            propertyCollection.Add(StiPropertyCategories.Main, new[]
                {
                    helper.Column(), 
                    helper.MeasureFunction()
                });
            return propertyCollection;
        }

        /// <summary>
        /// Gets a collection of events for specified properties grid.
        /// </summary>
        public StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }

        public object Clone()
        {
            // Shallow copy. Both fields are strings or enum values, so the copy does not share any
            // mutable state.
            return MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// Always false, so a gauge measure is treated as a measure rather than a dimension.
        /// </summary>
        public bool IsDimension
        {
            get
            {
                return false;
            }
        }

        private string column = string.Empty;

        /// <summary>
        /// Gets or sets the measure's column.
        /// </summary>
        [DefaultValue(""),
        StiSerializable]
        public string Column
        {
            get
            {
                return this.column;
            }
            set
            {
                this.column = value;
            }
        }

        private XMeasureFunction function = XMeasureFunction.Count;

        /// <summary>
        /// Gets or sets the measure's function.
        /// </summary>
        [DefaultValue(XMeasureFunction.Count),
        StiSerializable,
        TypeConverter(typeof(StiEnumConverter))]
        public XMeasureFunction Function
        {
            get
            {
                return this.function;
            }
            set
            {
                this.function = value;
            }
        }

        /// <summary>
        /// Returns string which describes measure.
        /// </summary>
        /// <returns>String which describes measure.</returns>
        public override string ToString()
        {
            // Returns the column alone, which is null for an instance made with the parameterless
            // constructor.
            return this.Column;
        }

        /// <summary>
        /// Initializes a new instance of the StiGaugeMeasure class.
        /// </summary>
        public StiGaugeMeasure()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the StiGaugeMeasure class.
        /// </summary>
        public StiGaugeMeasure(string column)
            : this(column, XMeasureFunction.Count)
        { }

        /// <summary>
        /// The shorter constructors default the function to Count. The parameterless one also
        /// leaves Column null.
        /// </summary>
        public StiGaugeMeasure(string column, XMeasureFunction function)
        {
            this.column = column;
            this.function = function;
        }
    }
    #endregion
}
