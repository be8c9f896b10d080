#region Using

using System;
using System.ComponentModel;
using System.CodeDom;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the total that contains the main properties for the total in the totals collection.
    /// </summary>
    [TypeConverter(typeof(StiTotalConverter))]
    public class StiTotal : IStiName, IStiInherited, ICloneable
    {

        #region Clone
        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>The new object which is a full copy of the current object.</returns>
        public object Clone()
        {
            // A shallow copy. Every field declared here is a value type or a string, so the copy
            // does not share mutable state with the original.
            return this.MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// Has no StiSerializable attribute, so it is not saved with the report.
        /// </summary>
        private bool inherited = false;
        /// <summary>
        /// Gets or sets a value indicating whether this total is inherited from a previous report. This property is not serialized and used at design mode only.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool Inherited
        {
            get
            {
                return inherited;
            }
            set
            {
                inherited = value;
            }
        }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of this total.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")] 
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the alias of this total.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable]
        [StiCategory("Data")]
        public string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value;
            }
        }

        private string description = string.Empty;
        /// <summary>
        /// Gets or sets the description of this total.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")] 
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Not serialized and hidden from the grid. The running value exists only during a run, and
        /// Start sets it back to 0.
        /// </summary>
        private decimal value;
        /// <summary>
        /// Gets or sets the value of total.
        /// </summary>
        [Browsable(false)]
        public decimal Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Defaults are OnEachRecord for calculation and Never for reset. The DefaultValue
        /// attributes must stay equal to these initializers, or the designer will misjudge which
        /// values are defaults.
        /// </summary>
        private StiTotalEvent calculateOn = StiTotalEvent.OnEachRecord;
        /// <summary>
        /// Gets or sets event when total value will be calculated.
        /// </summary>
        [StiCategory("Data")]
        [StiSerializable]
        [Description("Gets or sets event when total value will be calculated.")]
        [DefaultValue(StiTotalEvent.OnEachRecord)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiTotalEvent CalculateOn
        {
            get
            {
                return calculateOn;
            }
            set
            {
                calculateOn = value;
            }
        }

        /// <summary>
        /// An empty string means no object is named.
        /// </summary>
        private string calculateOnObject = "";
        /// <summary>
        /// Gets or sets object which used for calculating values in total.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets object which used for calculating values in total.")]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string CalculateOnObject
        {
            get
            {
                return calculateOnObject;
            }
            set
            {
                calculateOnObject = value;
            }
        }

        private StiTotalEvent resetOn = StiTotalEvent.Never;
        /// <summary>
        /// Gets or sets event when total value will be reset.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [Description("Gets or sets event when total value will be reset.")]
        [DefaultValue(StiTotalEvent.Never)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiTotalEvent ResetOn
        {
            get
            {
                return resetOn;
            }
            set
            {
                resetOn = value;
            }
        }

        private string resetOnObject = "";
        /// <summary>
        /// Gets or sets object which used for resetting values in total.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets object which used for resetting values in total.")]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string ResetOnObject
        {
            get
            {
                return resetOnObject;
            }
            set
            {
                resetOnObject = value;
            }
        }

        #region Methods

        /// <summary>
        /// Zeroes the running value. A subclass that overrides this takes over the reset and must
        /// clear Value itself or call the base.
        /// </summary>
        public virtual void Start(StiReport report)
        {
            this.Value = 0;
        }

        /// <summary>
        /// Does nothing in the base class.
        /// </summary>
        public virtual void Stop(StiReport report)
        {

        }

        public override string ToString()
        {
            // With ShowOnlyAliasForTotal set, only the alias is shown, even when it is empty.
            // Otherwise name "Sales" with alias "Sales" shows "Sales", and alias "Total sales"
            // shows "Sales [Total sales]". The comparison is case-sensitive.
            if (StiOptions.Dictionary.ShowOnlyAliasForTotal)
                return Alias;
            else
                if (Alias == Name)
                    return name;
                else
                    return Name + " [" + Alias + "]";
        }
        #endregion

        #region Constructors			
        /// <summary>
        /// Initializes a new instance of the StiTotal class.
        /// </summary>
        public StiTotal()
        {
        }

        /// <summary>
        /// Initializes a new instance of the StiTotal class and sets a specified 
        /// name, alias and description.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="alias">Alias</param>
        /// <param name="description">Description</param>
        public StiTotal(string name, string alias, string description)
        {
            // Stores the arguments as given, so a null passed here stays null instead of the
            // empty-string defaults. The converter rebuilds totals through this constructor.
            this.name = name;
            this.alias = alias;
            this.description = description;
        }
        #endregion
    }
}
