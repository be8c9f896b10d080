/*
 * Holds one chart measure: a data column name, a display label and an XMeasureFunction that starts
 * as Sum. The constructors chain from fewest to most arguments and end in the three-argument one,
 * which sets every field. Unlike StiChartDimension, GetProperties also offers an editor for the
 * function, and IsDimension reports false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Data;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents a Chart measure.
    /// </summary>
    public class StiChartMeasure : ICloneable, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
    {
        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            //Do nothing now
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hidden from the property grid; virtual, so a subclass may return another identifier.
        /// </summary>
        [Browsable(false)]
        public virtual StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiChartMeasure;
            }
        }

        [Browsable(false)]
        public string PropName => string.Empty;

        /// <summary>
        /// Creates a new collection on each call with Column, Label and function editors in the
        /// Main category; the level argument is not read.
        /// </summary>
        public virtual StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            var helper = propertyGrid.PropertiesHelper;
            var properties = new StiPropertyCollection();

            properties.Add(
                StiPropertyCategories.Main,
                helper.Column(), helper.Label(), helper.MeasureFunction());            

            return properties;
        }

        /// <summary>
        /// Gives null, not an empty collection, so callers must test for null.
        /// </summary>
        public StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Shallow copy, but the fields are strings and an enum, so setting a property on the copy
        /// does not affect the source.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiInfographicsColumn
        /// <summary>
        /// Always false, whereas StiChartDimension and StiMapDimension return true.
        /// </summary>
        public bool IsDimension
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Replaced by every constructor, so an instance made without arguments has a null Column
        /// despite the empty-string default.
        /// </summary>
        private string column = string.Empty;
        [DefaultValue("")]
        [StiSerializable]
        public string Column
        {
            get
            {
                return column;
            }
            set
            {
                column = value;
            }
        }

        private string label = string.Empty;
        [StiSerializable]
        [DefaultValue("")]
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        /// <summary>
        /// The two-argument constructor passes Sum too, so any measure built without an explicit
        /// function gets Sum.
        /// </summary>
        private XMeasureFunction function = XMeasureFunction.Sum;
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [DefaultValue(XMeasureFunction.Sum)]
        public XMeasureFunction Function
        {
            get
            {
                return function;
            }
            set
            {
                function = value;
            }
        }

        /// <summary>
        /// Column "Price" with Label "Avg" gives "Price [Avg]"; a default instance, with null
        /// Column and empty Label, gives " []".
        /// </summary>
        public override string ToString()
        {
            return $"{Column} [{Label}]";
        }
        #endregion

        #region this
        /// <summary>
        /// Reaches the three-argument constructor with column null, label empty and function Sum.
        /// </summary>
        public StiChartMeasure() : this(null)
        {
        }

        public StiChartMeasure(string column) : this(column, string.Empty)
        {
        }

        public StiChartMeasure(string column, string label) : this(column, label,  XMeasureFunction.Sum)
        {
        }        

        /// <summary>
        /// Creates a new instance of the object StiChartMeasure.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="label"></param>
        /// <param name="function"></param>
        public StiChartMeasure(string column, string label, XMeasureFunction function)
        {
            // Assigns the fields directly, bypassing the setters; nothing is checked, so null
            // values are kept as passed.
            this.column = column;
            this.label = label;
            this.function = function;
        }
        #endregion
    }
}
