/*
 * Keeps an ordered, typed list of StiDimension objects and the settings each one carries: a column
 * name, a title, a show-nulls flag, a horizontal alignment, a function and a text format. The
 * collection writes itself to JSON as one object whose keys are the item positions "0", "1" and so
 * on, and reads such an object back by creating a new StiDimension for every property and
 * appending it. Each StiDimension lists its editable settings for a property grid, and assigning a
 * format service through TextFormat also rebuilds the short Format code string from that service's
 * settings. Copies are shallow at both levels: a cloned collection shares its items, and a cloned
 * dimension shares its format service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Data;
using Stimulsoft.Report.PropertyGrid;
using System.Linq;

namespace Stimulsoft.Report.Dictionary
{
    #region StiDimensionCollection
    /// <summary>
    /// Class describes a collection of the chart's dimensions.
    /// </summary>
	[Serializable]
	public class StiDimensionCollection : CollectionBase, ICloneable, IStiJsonReportObject
	{
        #region SaveToJsonObject
        /// <summary>
        /// Each item is written under its zero-based position as the key, so two dimensions give an
        /// object with keys "0" and "1" in list order.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // An empty collection yields null, not an empty JObject.
            if (this.List.Count == 0) return null;

            var jObject = new JObject();

            // The counter, not anything in the item, supplies the key, so keys stay consecutive
            // from "0".
            var index = 0;
            // The foreach casts each stored object to StiDimension, so an object of another type
            // put in through the collection's untyped IList surface throws InvalidCastException
            // here.
            foreach (StiDimension dimension in this)
            {
                jObject.AddPropertyJObject(index.ToString(), dimension.SaveToJsonObject(mode));
                index++;
            }

            return jObject;
        }
        #endregion

        #region LoadFromJsonObject
        /// <summary>
        /// Items are appended to whatever the collection already holds, so loading into a non-empty
        /// collection keeps the old dimensions ahead of the loaded ones. Property names are not
        /// read; the order comes from the JSON property order, which for saved output is "0", "1"
        /// and so on.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                var dimension = new StiDimension();
                // A property whose value is not a JSON object is passed on as null by the as cast.
                dimension.LoadFromJsonObject(property.Value as JObject);
                // Added through List, so CollectionBase's validation and insert hooks run for each
                // new dimension.
                this.List.Add(dimension);
            }
        }
        #endregion

        /// <summary>
        /// Builds a new list on every call, so changes to the returned list do not reach the
        /// collection; Cast throws InvalidCastException if an item is not a StiDimension and passes
        /// null items through unchanged.
        /// </summary>
        public List<StiDimension> ToList()
        {
            return this.Cast<StiDimension>().ToList();
        }

        /// <summary>
        /// Adds dimension to the collection.
        /// </summary>
        /// <param name="column">Dimension for adding.</param>
	    public void Add(StiDimension column)
	    {
            // Going through List runs CollectionBase's OnValidate, which throws
            // ArgumentNullException for null, and then its insert hooks.
            this.List.Add(column);
	    }

        /// <summary>
        /// Adds array of dimensions to the collection.
        /// </summary>
        /// <param name="columns">Array of dimensions for adding.</param>
	    public void AddRange(StiDimension[] columns)
	    {
	        // Writes straight into the InnerList ArrayList, skipping the validation and insert
	        // hooks that Add uses, so null elements are accepted here; a null array throws
	        // ArgumentNullException.
	        this.InnerList.AddRange(columns);
	    }

        /// <summary>
        /// Determines whether the collection contains the dimension.
        /// </summary>
        /// <param name="column">The dimension.</param>
        /// <returns>true if the collection contains the dimension; otherwise, false. </returns>
	    public bool Contains(StiDimension column)
	    {
	        // Matching uses Equals, which StiDimension does not override, so only the same
	        // instance is found, not another dimension with equal settings.
	        return this.List.Contains(column);
	    }

        /// <summary>
        /// searches the collection for a especified dimension and returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        /// <param name="column">The Dimension to locate. The value can not be null</param>
        /// <returns>The zero-based index of the first occurrence of column within the collection, if found; otherwise, -1. </returns>
	    public int IndexOf(StiDimension column)
	    {
	        // Same reference match as Contains: a dimension copied with Clone gives -1 even if all
	        // its settings match.
	        return this.List.IndexOf(column);
	    }

        /// <summary>
        /// Inserts a dimension into the collection at the specified index. 
        /// </summary>
        /// <param name="index">The Index.</param>
        /// <param name="column">The Dimension to insert. The value can not be null.</param>
	    public void Insert(int index, StiDimension column)
	    {
	        // The index may equal Count to append at the end; anything outside 0 to Count throws
	        // ArgumentOutOfRangeException, and null is rejected by validation as in Add.
	        this.List.Insert(index, column);
	    }

        /// <summary>
        /// Removes the specified dimension from the collection.
        /// </summary>
        /// <param name="column">The dimension to remove.</param>
        public void Remove(StiDimension column)
        {
            // CollectionBase throws ArgumentException when the dimension is not in the list, so
            // call Contains first when it may be absent; the match is by reference.
            this.List.Remove(column);
        }

	    /// <summary>
        /// Gets or sets a element in the collection for the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The element in the collection for the specified index.</returns>
        public StiDimension this[int index]
        {
            get
            {
                // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException; the cast
                // throws InvalidCastException if the stored object is not a StiDimension.
                return (StiDimension)List[index];
            }
            set
            {
                // Set through List, so the validation and set hooks run and a null value throws
                // ArgumentNullException.
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns array of which contains all items of this collection.
        /// </summary>
	    public StiDimension[] Items 
		{
			get
			{
                // Copies the items into a new typed array on every call; ToArray throws
                // InvalidCastException if a stored object cannot be stored in a StiDimension
                // array.
                return (StiDimension[])this.InnerList.ToArray(typeof(StiDimension));
			}
		}

        /// <summary>
        /// Creates a new object which is a copy of this collection.
        /// </summary>
        /// <returns>Copy of the collection.</returns>
        public object Clone()
        {
            // Copy with its own inner list; the items themselves are shared.
            var collection = new StiDimensionCollection();
            // Copies the references in the same order straight into the new inner list, without
            // running insert hooks.
            collection.InnerList.AddRange(this.InnerList);
            return collection;
        }
    }
    #endregion

    #region StiDimension
    /// <summary>
    /// Class describes a single dimension of the chart.
    /// </summary>
    public class StiDimension : ICloneable, IStiTextHorAlignment, IStiTextFormat, IStiPropertyGridObject, IStiJsonReportObject, IStiInfographicsColumn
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
        /// <summary>
        /// Virtual so a derived type can report its own id; here it is fixed to StiDimension.
        /// </summary>
        [Browsable(false)]
        public virtual StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiDimension;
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
            // The array order is the order of the entries in the Main category: column, label,
            // show null values, text alignment, then the dimension function.
            propertyCollection.Add(StiPropertyCategories.Main, new[]
                {
                    helper.Column(), 
                    helper.Label(), 
                    helper.ShowNullValues(),
                    helper.TextAllignment(),
                    helper.DimensionFunction()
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

		public object Clone()
		{
			// Shallow copy: strings and enum values end up independent, but the textFormat field
			// still points to the same format service object as the original.
			return this.MemberwiseClone();
		}
        #endregion


        /// <summary>
        /// The field starts at the enum's zero value, but every constructor overwrites it, with
        /// Left unless another alignment is passed, matching the DefaultValue attribute.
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
        /// Null here stands for the general format: the getter turns null into
        /// StiGeneralFormatService.Default, and the setter stores any general format as null.
        /// </summary>
        private Stimulsoft.Report.Components.TextFormats.StiFormatService textFormat;
        [Stimulsoft.Base.Serializing.StiSerializable(Stimulsoft.Base.Serializing.StiSerializationVisibility.None),
        Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
        typeof(System.Drawing.Design.UITypeEditor)),
        Description("Gets or sets the format of the text."),
        DefaultValue("")]
        [Browsable(false)]
        public Stimulsoft.Report.Components.TextFormats.StiFormatService TextFormat
        {
            get
            {
                // Because of this fallback TextFormat never returns null to callers.
                if (this.textFormat == null)
                    return Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.Default;

                return this.textFormat;
            }
            set
            {
                // Normalises every general format to null, so the general case has one stored form
                // and reaches the branch below that sets Format to "G".
                if ((value as Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService) != null)
                    value = null;

                // Assigning the service that is already stored does nothing, so Format is left as
                // it is even if it was changed directly in between.
                if (this.textFormat != value)
                {
                    this.textFormat = value;

                    if (value == null)
                    {
                        // The general format maps to the code "G"; the return skips the type
                        // checks below.
                        this.format = "G";
                        return;
                    }

                    // Each recognised service type writes a code that starts with its kind letter,
                    // P, C, D, N, T or U, followed by its settings; any other service type leaves
                    // Format empty.
                    if ((value as Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService pfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService);

                        // With local settings only the bare letter is kept; no digits, separators
                        // or pattern marks are added.
                        if (pfService.UseLocalSetting)
                        {
                            this.format = "P";
                            return;
                        }

                        // DecimalDigits is appended as a number; for example 2 digits,
                        // UseGroupSeparator on and DecimalSeparator "," build "P2", then "P2G",
                        // then "P2G,".
                        this.format = "P" + pfService.DecimalDigits;
                        if (pfService.UseGroupSeparator)
                            this.format += "G";


                        // The separator character is appended only when there are decimals and the
                        // separator begins with '.' or ','; with DecimalDigits above zero an empty
                        // DecimalSeparator makes the [0] index throw IndexOutOfRangeException.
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
                            // Local currency settings reduce the code to "C" alone.
                            this.format = "C";
                            return;
                        }

                        // The currency code is assembled in a fixed order: C, digits, G, '(',
                        // separator, '+' or '-', then the symbol.
                        this.format = "C" + cfService.DecimalDigits;
                        if (cfService.UseGroupSeparator)
                            this.format += "G";
                        // NegativePattern 0, 4, 14 or 15 adds '('; any other pattern adds nothing
                        // at this step.
                        if (cfService.NegativePattern == 0 || cfService.NegativePattern == 4 || cfService.NegativePattern == 14 || cfService.NegativePattern == 15)
                            this.format += "(";

                        if (!cfService.UseLocalSetting && cfService.DecimalDigits > 0 &&
                            (cfService.DecimalSeparator[0] == '.' || cfService.DecimalSeparator[0] == ','))
                            this.format += cfService.DecimalSeparator[0];

						// Exactly one of '+' or '-' is always added here: '+' for PositivePattern
						// 0 or 2, '-' for any other value. For example 2 digits, group separator
						// on, NegativePattern 0, separator ".", PositivePattern 0 and Symbol "$"
						// give "C2G(.+$".
						if (cfService.PositivePattern == 0 || cfService.PositivePattern == 2)
							this.format += "+";
						else
							this.format += "-";

                        // The symbol is appended as it is, after every other mark, and a null
                        // Symbol adds nothing.
                        this.format += cfService.Symbol;
                    }
                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiDateFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiDateFormatService dfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiDateFormatService);

                        // The date code is "D" plus the service's StringFormat unchanged, so "d"
                        // gives "Dd"; this branch has no local-setting check.
                        this.format = "D" + dfService.StringFormat;
                    }
                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiNumberFormatService) != null)
                    {
                        Stimulsoft.Report.Components.TextFormats.StiNumberFormatService nfService =
                            (value as Stimulsoft.Report.Components.TextFormats.StiNumberFormatService);

                        if (nfService.UseLocalSetting)
                        {
                            // Local number settings reduce the code to "N" alone.
                            this.format = "N";
                            return;
                        }

                        // For example 3 digits, group separator on, NegativePattern 0 and
                        // separator "," give "N3G(,"; with 0 digits the separator step is skipped,
                        // so the same settings give "N0G(".
                        this.format = "N" + nfService.DecimalDigits;

                        if (nfService.UseGroupSeparator)
                            this.format += "G";

                        // For numbers only NegativePattern 0 adds '(', unlike the four currency
                        // patterns above.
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

                        // Time works like date: "T" followed by the service's StringFormat.
                        this.format = "T" + tfService.StringFormat;
                    }

                    else if ((value as Stimulsoft.Report.Components.TextFormats.StiCustomFormatService) != null)
                    {
                        // A custom format gives the bare code "U"; none of its settings go into
                        // the code.
                        this.format = "U";
                    }

                    else this.format = string.Empty;
                }
            }
        }
                
        /// <summary>
        /// Holds the short code built by the TextFormat setter; it starts empty, whereas assigning
        /// a null or general TextFormat gives "G".
        /// </summary>
        private string format = string.Empty;
        [Stimulsoft.Base.Serializing.StiSerializable(Stimulsoft.Base.Serializing.StiSerializeTypes.SerializeToCode),
        DefaultValue(""),
        Browsable(false)]
        public string Format
        {
            get
            {
                return this.format;
            }
            set
            {
                // Interning makes equal codes share one string instance, and string.Intern throws
                // ArgumentNullException for null. Setting Format directly does not touch
                // textFormat, so the two can disagree until TextFormat is next given a different
                // service.
                if (this.format != value) this.format = string.Intern(value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether it's a dimension.
        /// </summary>
	    public bool IsDimension
	    {
	        get
	        {
	            // Always true here, while StiMeasure and StiChartWeight return false, so code
	            // working with IStiInfographicsColumn can tell dimensions apart from the other
	            // column kinds.
	            return true;
	        }
	    }

        /// <summary>
        /// The empty initializer is overwritten by every constructor, and the parameterless one
        /// leaves Column null.
        /// </summary>
        private string column = string.Empty;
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

        /// <summary>
        /// Filled from the label constructor argument; ToString shows it in brackets after the
        /// column.
        /// </summary>
        private string title = string.Empty;
        [DefaultValue(""),
        StiSerializable]	    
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
        /// Defaults to true, and the constructor chain also passes true unless a value is given.
        /// </summary>
        private bool showNulls = true;
        [DefaultValue(true),
        TypeConverter(typeof(StiBoolConverter)),
        StiSerializable]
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
        /// Stays None unless the full constructor or the setter supplies a function.
        /// </summary>
        private XDimensionFunction function = XDimensionFunction.None;
        [StiSerializable,
        TypeConverter(typeof(StiEnumConverter)),
        DefaultValue(XDimensionFunction.None)]
        public XDimensionFunction Function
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
        /// Returns string which describes dimension.
        /// </summary>
        /// <returns>String which describes dimension.</returns>
	    public override string ToString()
	    {
	        // Column "Region" with Title "Area" gives "Region [Area]"; a null Column, as left by
	        // the parameterless constructor, renders as empty, giving " []".
	        return string.Format("{0} [{1}]", this.Column, this.Title);
	    }


        /// <summary>
        /// Initializes a new instance of the StiDimension class.
        /// </summary>
        public StiDimension() : this(null)
		{
        }

        /// <summary>
        /// Initializes a new instance of the StiDimension class.
        /// </summary>
        public StiDimension(string column) : this(column, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the StiDimension class.
        /// </summary>
        public StiDimension(string column, string label) : this(column, label, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the StiDimension class.
        /// </summary>
        public StiDimension(string column, string label, bool showNullValues) : 
            this(column, label, showNullValues, StiTextHorAlignment.Left)
        {
        }

        /// <summary>
        /// Initializes a new instance of the StiDimension class.
        /// </summary>
        public StiDimension(string column, string label, bool showNullValues, StiTextHorAlignment horAlignment) : 
            this(column, label, showNullValues, horAlignment, XDimensionFunction.None)
        {
        }

        /// <summary>
        /// Every shorter overload chains here, so new StiDimension() ends with Column null, Title
        /// "", ShowNulls true, HorAlignment Left and Function None. Field initializers run before
        /// this body, so these arguments always win over them.
        /// </summary>
        public StiDimension(string column, string label, bool showNullValues, StiTextHorAlignment horAlignment, XDimensionFunction function)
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
