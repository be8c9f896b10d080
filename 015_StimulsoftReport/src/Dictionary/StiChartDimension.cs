/*
 * Holds one chart dimension: a data column name, a display label and an XDimensionFunction that
 * starts as None. The constructors chain from fewest to most arguments, so all fields are set in
 * the three-argument constructor. GetProperties offers the property grid only Column and Label, so
 * Function is not edited there. IsDimension and Clone let the object be told apart from a measure
 * and copied.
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
    /// Represents a Chart dimension.
    /// </summary>
    public class StiChartDimension : ICloneable, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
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
        /// Hidden from the property grid by Browsable(false); it is virtual, so a subclass can
        /// report a different identifier.
        /// </summary>
        [Browsable(false)]
        public virtual StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiChartDimension;
            }
        }

        [Browsable(false)]
        public string PropName => string.Empty;

        /// <summary>
        /// Builds a new collection on each call, putting the helper's Column and Label editors in
        /// the Main category; the level argument is not read.
        /// </summary>
        public virtual StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            var helper = propertyGrid.PropertiesHelper;
            var properties = new StiPropertyCollection();

            properties.Add(
                StiPropertyCategories.Main,
                helper.Column(), helper.Label());

            return properties;
        }

        /// <summary>
        /// Returns null rather than an empty collection, so callers must check for null before
        /// listing events.
        /// </summary>
        public StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// MemberwiseClone makes a shallow copy, but the fields are two strings and an enum, so
        /// later property changes on the copy leave the original as it was.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region IStiInfographicsColumn
        public bool IsDimension
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every constructor overwrites this initializer, so the parameterless constructor leaves
        /// Column null, not the empty string named in DefaultValue.
        /// </summary>
        private string column = string.Empty;
        [StiSerializable]
        [DefaultValue("")]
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

        private XDimensionFunction function = XDimensionFunction.None;
        [DefaultValue(XDimensionFunction.None)]
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        public XDimensionFunction Function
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
        /// Column "Sales" with Label "Total" gives "Sales [Total]"; a null Column formats as
        /// nothing, so a default instance gives " []".
        /// </summary>
        public override string ToString()
        {
            return $"{ Column} [{Label}]";
        }
        #endregion
       
        #region this
        /// <summary>
        /// Passes a null column, which reaches the three-argument constructor as column null, label
        /// empty and function None.
        /// </summary>
        public StiChartDimension() : this(null)
        {
        }

        public StiChartDimension(string column) : this(column, string.Empty)
        {
        }

        public StiChartDimension(string column, string label) : this(column, label,  XDimensionFunction.None)
        {
        }

        /// <summary>
        /// Creates a new instance of the object StiChartDimension.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="label"></param>
        /// <param name="function"></param>
        public StiChartDimension(string column, string label, XDimensionFunction function)
        {
            // Writes the fields directly with no checks, so a null column or label is stored as
            // given.
            this.column = column;
            this.label = label;
            this.function = function;
        }
        #endregion
    }    
}
