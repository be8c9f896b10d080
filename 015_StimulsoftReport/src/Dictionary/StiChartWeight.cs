using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.PropertyGrid;

namespace Stimulsoft.Report.Dictionary
{
    #region StiChartWeight
    /// <summary>
    /// Class describes a weight of the chart's elements.
    /// </summary>
    public class StiChartWeight : ICloneable, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
    {
        #region SaveToJsonObject
        /// <summary>
        /// Saves nothing here and returns an empty object. Overrides add the fields.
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
                return StiComponentId.StiChartWeight;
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
            // A weight offers only column and label in the grid, with no format, alignment or
            // function.
            propertyCollection.Add(StiPropertyCategories.Main, new[]
                {
                    helper.Column(), 
                    helper.Label()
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
            return MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// Always false, so a weight counts as a non-dimension column.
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
        /// Gets or sets the chart element's column.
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
        
        private string label = string.Empty;
        /// <summary>
        /// Gets or sets the chart element's label.
        /// </summary>
        [DefaultValue(""),
        StiSerializable]
        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        /// <summary>
        /// Returns string which describes element's weight.
        /// </summary>
        /// <returns>String which describes element's weight.</returns>
	    public override string ToString()
	    {
	        // For example, column "Qty" with label "Weight" gives "Qty [Weight]".
	        return string.Format("{0} [{1}]", this.Column, this.Label);
	    }

        /// <summary>
        /// Initializes a new instance of the StiChartWeight class.
        /// </summary>
        public StiChartWeight() : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the StiChartWeight class.
        /// </summary>
        public StiChartWeight(string column) : this(column, string.Empty)
        { }

        /// <summary>
        /// The shorter constructors pass an empty label. The parameterless one passes a null
        /// column, which replaces the empty default.
        /// </summary>
        public StiChartWeight(string column, string label)
        {
            this.column = column;
            this.label = label;
        }
    }
    #endregion
}
