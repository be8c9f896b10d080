/*
 * Holds one map dimension that names a single data column, with no label or function. Its property
 * grid shows only Column, IsDimension is true, and ToString returns the column name itself.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Data;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents a Map dimension.
    /// </summary>
    public class StiMapDimension : ICloneable, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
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
        /// Hidden from the property grid; virtual, so subclasses may report a different identifier.
        /// </summary>
        [Browsable(false)]
        public virtual StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiMapDimension;
            }
        }

        [Browsable(false)]
        public string PropName => string.Empty;

        /// <summary>
        /// Returns a new collection with just the Column editor in the Main category; the level
        /// argument is not used.
        /// </summary>
        public virtual StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            var helper = propertyGrid.PropertiesHelper;
            var properties = new StiPropertyCollection();

            properties.Add(
                StiPropertyCategories.Main,
                helper.Column());

            return properties;
        }

        /// <summary>
        /// Returns null instead of an empty collection.
        /// </summary>
        public StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Shallow copy of one string field, so changing Column on the copy leaves the source
        /// unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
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
        /// Both constructors overwrite this, so an instance built without arguments has a null
        /// Column.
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

        /// <summary>
        /// Returns Column unchanged, so a default instance gives null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            return Column;
        }
        #endregion

        #region this
        public StiMapDimension() : this(null)
        {
        }
        
        /// <summary>
        /// Creates a new instance of the object StiMapDimension.
        /// </summary>
        /// <param name="column"></param>
        public StiMapDimension(string column)
        {
            // Stores the argument as given; null is not replaced.
            this.column = column;
        }
        #endregion
    }
}
