/*
 * Keeps an ordered, typed list of StiMeasure objects, each with a column name, a title, a
 * show-nulls flag, a horizontal alignment, a function and a text format. The collection saves
 * itself to JSON as one object keyed by item position, and loads such an object by creating a
 * StiChartMeasure for every property and appending it, while the save loop casts each item to
 * StiChartMeasure. Each StiMeasure lists its editable settings for a property grid, and assigning
 * a format service through TextFormat also rebuilds the short Format code from that service's
 * settings. Copies are shallow: a cloned collection shares its items and a cloned measure shares
 * its format service.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Data;
using Stimulsoft.Report.PropertyGrid;
using System.Collections.Generic;

namespace Stimulsoft.Report.Dictionary
{
    #region StiMeasureCollection
    /// <summary>
    /// Class describes a collection of the chart's measures.
    /// </summary>
	[Serializable]
	public class StiMeasureCollection : CollectionBase, ICloneable, IStiJsonReportObject
	{
        #region SaveToJsonObject
        /// <summary>
        /// Keys are zero-based positions as text, so three measures are saved under "0", "1" and
        /// "2" in list order.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // An empty collection yields null, not an empty JObject.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();

            var index = 0;
            // The foreach casts each item to StiChartMeasure rather than StiMeasure, so an item
            // that is a plain StiMeasure instance, or any other type, throws InvalidCastException
            // when saving.
            foreach (StiChartMeasure chartMeasure in this)
            {
                jObject.AddPropertyJObject(index.ToString(), chartMeasure.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }
        #endregion

        #region LoadFromJsonObject
        /// <summary>
        /// Appends to the existing items instead of replacing them; property names are ignored and
        /// the JSON property order decides the item order.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                var chartMeasure = new StiChartMeasure();
                // A property whose value is not a JSON object is passed on as null by the as cast.
                chartMeasure.LoadFromJsonObject(property.Value as JObject);
                this.List.Add(chartMeasure);
            }
        }
        #endregion

        public List<StiMeasure> ToList()
        {
            // Returns a new list on each call, so editing it leaves the collection unchanged; Cast
            // throws InvalidCastException for any item that is not a StiMeasure.
            return this.Cast<StiMeasure>().ToList();
        }

        /// <summary>
        /// Adds measure to the collection.
        /// </summary>
        /// <param name="measure">The measure to adding.</param>
        public void Add(StiMeasure measure)
        {
            // Going through List runs CollectionBase's OnValidate, so a null measure throws
            // ArgumentNullException.
            this.List.Add(measure);
        }
        /// <summary>
        /// Adds array of measures to the collection.
        /// </summary>
        /// <param name="measures">Array of measures to adding.</param>
	    public void AddRange(StiMeasure[] measures)
	    {
	        // Writes directly into InnerList, bypassing the validation and insert hooks of Add, so
	        // null elements get in; a null array throws ArgumentNullException.
	        this.InnerList.AddRange(measures);
	    }

        /// <summary>
        /// Determines whether the collection contains the measure.
        /// </summary>
        /// <param name="measure">The measure.</param>
        /// <returns>true if the collection contains the measure; otherwise, false. </returns>
        public bool Contains(StiMeasure measure)
        {
            // StiMeasure does not override Equals, so for StiMeasure items only the same instance
            // matches, not one with equal settings.
            return this.List.Contains(measure);
        }

        /// <summary>
        /// Searches the collection for a specified measure and returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        /// <param name="measure">The measure to locate. The value can not be null</param>
        /// <returns>The zero-based index of the first occurrence of measure within the collection, if found; otherwise, -1.</returns>
	    public int IndexOf(StiMeasure measure)
	    {
	        // Uses the same match as Contains, so a measure produced by Clone is reported as -1.
	        return this.List.IndexOf(measure);
	    }

        /// <summary>
        /// Inserts a measure into the collection at the specified index. 
        /// </summary>
        /// <param name="index">The Index.</param>
        /// <param name="measure">The measure to insert. The value can not be null.</param>
	    public void Insert(int index, StiMeasure measure)
	    {
	        // Valid indexes run from 0 to Count, where Count appends; others throw
	        // ArgumentOutOfRangeException, and null is rejected as in Add.
	        this.List.Insert(index, measure);
	    }

        /// <summary>
        /// Removes the specified measure from the collection.
        /// </summary>
        /// <param name="measure">The measure to remove.</param>
        public void Remove(StiMeasure measure)
        {
            // Throws ArgumentException when the measure is not in the list, so check Contains
            // first if it may be missing.
            this.List.Remove(measure);
        }

	    /// <summary>
        /// Gets or sets a element in the collection for the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The element in the collection for the specified index.</returns>
        public StiMeasure this[int index]
        {
            get
            {
                // An out-of-range index throws ArgumentOutOfRangeException, and a stored object
                // that is not a StiMeasure throws InvalidCastException.
                return (StiMeasure)List[index];
            }
            set
            {
                // Runs the CollectionBase validation and set hooks, so assigning null throws
                // ArgumentNullException.
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns array of which contains all items of this collection.
        /// </summary>
	    public StiMeasure[] Items 
		{
			get
			{
                // Creates a fresh typed array each time; ToArray throws InvalidCastException if an
                // item cannot be stored in a StiMeasure array.
                return (StiMeasure[])this.InnerList.ToArray(typeof(StiMeasure));
			}
		}

        /// <summary>
        /// Creates a new object which is a copy of this collection.
        /// </summary>
        /// <returns>Copy of the collection.</returns>
        public object Clone()
        {
            // Copy with its own inner list; the items themselves are shared.
            var collection = new StiMeasureCollection();
            // Copies the references in order straight into the new list, without insert hooks.
            collection.InnerList.AddRange(this.InnerList);
            return collection;
        }
    }
    #endregion

    #region StiMeasure
    /// <summary>
    /// Class describes a single chart's measure.
    /// </summary>
    public class StiMeasure : ICloneable, IStiTextHorAlignment, IStiTextFormat, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
    {
        #region SaveToJsonObject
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
                // Fixed to StiMeasure; the property is virtual so a derived type can report a
                // different id.
                return StiComponentId.StiMeasure;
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
            // Same five entries and order as for a dimension, except that the last one edits the
            // measure function.
            propertyCollection.Add(StiPropertyCategories.Main, new[]
                {
                    helper.Column(), 
                    helper.Label(), 
                    helper.ShowNullValues(),
                    helper.TextAllignment(),
                    helper.MeasureFunction()
                });
            return propertyCollection;
        }

        /// <summary>
        /// Gets a collection of events for specified properties grid.
        /// </summary>
        public StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            // No events are offered, and this is signalled by null rather than by an empty
            // collection.
            return null;
        }
        #endregion

        public object Clone()
        {
            // Shallow copy: the clone has its own strings and enum values but the same format
            // service object in textFormat.
            return MemberwiseClone();
        }

        /// <summary>
        /// Begins at the enum's zero value; every constructor sets it, with Left by default.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiTextHorAlignment horAlignment;
        [Description("Gets or sets the text horizontal alignment.")]
        [Stimulsoft.Base.Serializing.StiSerializable]
		[DefaultValue(StiTextHorAlignment.Left)]
        [TypeConverter(typeof(StiEnumConverter))]
        public Stimulsoft.Base.Drawing.StiTextHorAlignment HorAlignment
        {
            get
            {
                return this.horAlignment;
            }
            set
            {
                this.horAlignment = value;
            }
        }

        /// <summary>
        /// A null field means the general format; see the getter and setter below.
        /// </summary>
        private Stimulsoft.Report.Components.TextFormats.StiFormatService textFormat;
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable(StiSerializationVisibility.None)]
        [Description("Gets or sets the format of the text.")]
        [DefaultValue("")]
        [Browsable(false)]
        public Stimulsoft.Report.Components.TextFormats.StiFormatService TextFormat
        {
            get
            {
                // The general default stands in for null, so callers never receive null.
                if (this.textFormat == null)
                    return Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.Default;

                return this.textFormat;
            }
            set
            {
                // Any general format is stored as null, so the null branch below handles it and
                // sets "G".
                if ((value as Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService) != null)
                    value = null;

                // Reassigning the stored service skips everything, so Format is not rebuilt and
                // any direct change to it stays.
                if (this.textFormat != value)
                {
                    this.textFormat = value;

                    if (value == null)
                    {
                        // Null or general maps to "G", and the type checks below are skipped.
                        this.format = "G";
                        return;
                    }

                    // Recognised kinds give codes starting with P, C, D, N, T or U; an
                    // unrecognised service type leaves Format empty.
                    if ((value as Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService pfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService);

                        // Local settings keep only the letter "P".
                        if (pfService.UseLocalSetting)
                        {
                            this.format = "P";
                            return;
                        }

                        // For example 1 digit, group separator off and separator "." give "P1",
                        // then "P1.".
                        this.format = "P" + pfService.DecimalDigits;
                        if (pfService.UseGroupSeparator)
                            this.format += "G";

                        // The separator is added only when there are decimals and it starts with
                        // '.' or ','; with decimals and an empty DecimalSeparator the [0] index
                        // throws IndexOutOfRangeException.
                        if (!pfService.UseLocalSetting &&
                            pfService.DecimalDigits > 0 &&
                            (pfService.DecimalSeparator[0] == '.' || pfService.DecimalSeparator[0] == ','))
                            this.format += pfService.DecimalSeparator[0];
                    }
                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService cfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService);

                        if (cfService.UseLocalSetting)
                        {
                            // Local settings keep only the letter "C".
                            this.format = "C";
                            return;
                        }

                        // For example 0 digits, group separator off, NegativePattern 1,
                        // PositivePattern 3 and Symbol "€" give "C0", no '(' and no separator,
                        // then "-" and the symbol: "C0-€".
                        this.format = "C" + cfService.DecimalDigits;
                        if (cfService.UseGroupSeparator)
                            this.format += "G";
                        // NegativePattern 0, 4, 14 or 15 adds '('; other patterns add nothing
                        // here.
                        if (cfService.NegativePattern == 0 || cfService.NegativePattern == 4 || cfService.NegativePattern == 14 || cfService.NegativePattern == 15)
                            this.format += "(";

                        if (!cfService.UseLocalSetting && cfService.DecimalDigits > 0 &&
                            (cfService.DecimalSeparator[0] == '.' || cfService.DecimalSeparator[0] == ','))
                            this.format += cfService.DecimalSeparator[0];

						// One sign mark is always added: '+' for PositivePattern 0 or 2, '-'
						// otherwise.
						if (cfService.PositivePattern == 0 || cfService.PositivePattern == 2)
							this.format += "+";
						else
							this.format += "-";

                        // The symbol comes last; a null Symbol adds nothing.
                        this.format += cfService.Symbol;
                    }
                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiDateFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiDateFormatService dfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiDateFormatService);

                        // "D" followed by StringFormat as it is, so "MM/dd" gives "DMM/dd"; this
                        // branch has no local-setting check.
                        this.format = "D" + dfService.StringFormat;
                    }
                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiNumberFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiNumberFormatService nfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiNumberFormatService);

                        if (nfService.UseLocalSetting)
                        {
                            // Local settings keep only the letter "N".
                            this.format = "N";
                            return;
                        }

                        // For example 2 digits, group separator on, NegativePattern 1 and
                        // separator "." give "N2G.".
                        this.format = "N" + nfService.DecimalDigits;

                        if (nfService.UseGroupSeparator)
                            this.format += "G";

                        // Only NegativePattern 0 adds '(' for numbers.
                        if (nfService.NegativePattern == 0)
                            this.format += "(";

                        if (!nfService.UseLocalSetting && nfService.DecimalDigits > 0 &&
                            (nfService.DecimalSeparator[0] == '.' || nfService.DecimalSeparator[0] == ','))
                            this.format += nfService.DecimalSeparator[0];
                    }
                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiTimeFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiTimeFormatService tfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiTimeFormatService);

                        // "T" followed by the time StringFormat as it is.
                        this.format = "T" + tfService.StringFormat;
                    }

                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiCustomFormatService) != null)
                    {
                        // Custom formats give the bare "U".
                        this.format = "U";
                    }

                    else this.format = string.Empty;
                }
            }
        }

        /// <summary>
        /// Starts empty; the TextFormat setter replaces it, with "G" for a null or general service.
        /// </summary>
        private string format = string.Empty;
        /// <summary>
        /// Gets or sets the text of format.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [StiSerializable(StiSerializeTypes.SerializeToCode)]
        public string Format
        {
            get
            {
                return this.format;
            }
            set
            {
                // Interns the value, and string.Intern throws ArgumentNullException for null;
                // setting Format leaves textFormat as it is, so the two stay out of step until
                // TextFormat is assigned a different service.
                if (this.format != value) this.format = string.Intern(value);
            }
        }

        public bool IsDimension
        {
            get
            {
                // Always false for measures, while StiDimension returns true.
                return false;
            }
        }

        /// <summary>
        /// The parameterless constructor sets this to null, overriding the empty initializer.
        /// </summary>
        private string column = string.Empty;
        [DefaultValue("")]
        [StiSerializable]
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
        /// <summary>
        /// Filled from the label constructor argument; ToString shows it in brackets.
        /// </summary>
        private string title = string.Empty;
        [DefaultValue("")]
        [StiSerializable]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
        /// <summary>
        /// Defaults to true, as the constructor chain also passes true unless given a value.
        /// </summary>
        private bool showNulls = true;
        [DefaultValue(true)]
        [StiSerializable]
        [TypeConverter(typeof(StiBoolConverter))]
        public bool ShowNulls
        {
            get
            {
                return this.showNulls;
            }
            set
            {
                this.showNulls = value;
            }
        }
        /// <summary>
        /// Count by default, matching both the DefaultValue attribute and the constructor chain.
        /// </summary>
        private XMeasureFunction function = XMeasureFunction.Count;
        [DefaultValue(XMeasureFunction.Count)]
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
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

        public override string ToString()
        {
            // Column "Amount" with Title "Total" gives "Amount [Total]"; a null Column renders as
            // empty.
            return string.Format("{0} [{1}]", this.Column, this.Title);
        }

        /// <summary>
        /// The chain ends in the full constructor, so a new StiMeasure() has Column null, Title "",
        /// ShowNulls true, HorAlignment Left and Function Count.
        /// </summary>
        public StiMeasure()
            : this(null)
        {}

        public StiMeasure(string column)
            : this(column, string.Empty)
        {}

        public StiMeasure(string column, string label)
            : this(column, label, true)
        {}

        public StiMeasure(string column, string label, bool showNullValues)
            : this(column, label, showNullValues, StiTextHorAlignment.Left)
        {}

        public StiMeasure(string column, string label, bool showNullValues, StiTextHorAlignment horAlignment)
            : this(column, label, showNullValues, horAlignment, XMeasureFunction.Count)
        { }

        /// <summary>
        /// All shorter overloads land here; field initializers have already run, so these arguments
        /// replace them.
        /// </summary>
        public StiMeasure(string column, string label, bool showNullValues, StiTextHorAlignment horAlignment, XMeasureFunction function)
        {
            this.column = column;
            this.title = label;
            this.showNulls = showNullValues;
            this.horAlignment = horAlignment;
            this.function = function;
        }
    }
    #endregion
}
