/*
 * Describes one conditional styling rule for a chart element: a comparison (condition, data type,
 * compared value or expression) for the item named by KeyValueMeter, and the color, marker type
 * and marker angle that go with it. SaveToJsonObject and LoadFromJsonObject convert the rule to
 * and from a JObject, and the static LoadFromJson builds an instance from that JSON. The three
 * constructors chain into the nine-argument one, so a shorter call fills Field with Points and
 * IsExpression with false. Every member is a value type or string, so the memberwise clone shares
 * nothing mutable.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
	[TypeConverter(typeof(StiUniversalConverter))]
	public class StiChartElementCondition : 
        IStiJsonReportObject, 
        ICloneable,
        IStiChartElementCondition
	{
		#region IStiJsonReportObject
		public JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
			var jObject = new JObject();

			// Ident records the runtime type name, so a subclass saves under its own name;
			// LoadFromJsonObject does not read it back.
			jObject.AddPropertyIdent("Ident", this.GetType().Name);
			jObject.AddPropertyStringNullOrEmpty("KeyValueMeter", KeyValueMeter);
			// Each Add call gets the same default that the matching property initializer uses, so
			// the saved form and a freshly built object agree on defaults.
			jObject.AddPropertyEnum("Condition", Condition, StiFilterCondition.EqualTo);
			jObject.AddPropertyEnum("DataType", DataType, StiFilterDataType.String);
			jObject.AddPropertyEnum("Field", Field, StiChartConditionalField.Points);
			jObject.AddPropertyStringNullOrEmpty("Value", Value);
			jObject.AddPropertyBool("IsExpression", IsExpression);
			jObject.AddPropertyColor("Color", Color, Color.White);
			jObject.AddPropertyEnum("MarkerType", MarkerType, StiMarkerType.Circle);
			jObject.AddPropertyFloat("MarkerAngle", MarkerAngle);

			return jObject;
		}

		public void LoadFromJsonObject(JObject jObject)
		{
			// Only known property names are matched and others are skipped, so a missing property
			// keeps whatever value the object already had.
			foreach (var property in jObject.Properties())
			{
				switch (property.Name)
				{
					case "Condition":
                        Condition = StiJsonReportObjectHelper.DeserializeEnum<StiFilterCondition>(property);
                        break;

                    case "DataType":
                        DataType = StiJsonReportObjectHelper.DeserializeEnum<StiFilterDataType>(property);
                        break;

                    case "Field":
                        Field = StiJsonReportObjectHelper.DeserializeEnum<StiChartConditionalField>(property);
                        break;

                    case "KeyValueMeter":
						KeyValueMeter = StiJsonReportObjectHelper.DeserializeString(property);
						break;

					case "Value":
						Value = StiJsonReportObjectHelper.DeserializeString(property);
						break;

					case "IsExpression":
						IsExpression = StiJsonReportObjectHelper.DeserializeBool(property);
						break;

                    case "Color":
                        Color = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "MarkerType":
                        MarkerType = StiJsonReportObjectHelper.DeserializeEnum<StiMarkerType>(property);
                        break;

                    case "MarkerAngle":
                        MarkerAngle = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;
                }
			}
		}

		#endregion

		#region ICloneable
		public virtual object Clone()
		{
			// A shallow copy is enough because enums, bools, floats, Color and immutable strings
			// carry no shared state between the copy and the original.
			return this.MemberwiseClone();
		}
		#endregion

        #region IStiElementCondition
        [DefaultValue(0f)]
		[StiSerializable]
		public virtual float MarkerAngle { get; set; } = 0;

		[DefaultValue(StiFilterCondition.EqualTo)]
		[StiSerializable]
		public StiFilterCondition Condition { get; set; } = StiFilterCondition.EqualTo;

		[DefaultValue(StiChartConditionalField.Points)]
        [StiSerializable]
		public StiChartConditionalField Field { get; set; } = StiChartConditionalField.Points;

		/// <summary>
		/// Unlike the other properties, Value has no initializer and starts as null even though its
		/// declared default is an empty string.
		/// </summary>
		[DefaultValue("")]
		[StiSerializable]
		public string Value { get; set; }

        [DefaultValue(false)]
        [StiSerializable]
        public bool IsExpression { get; set; } = false;

        [DefaultValue("")]
        [StiSerializable]
        public string KeyValueMeter { get; set; }
        #endregion IStiElementCondition

        #region IStiFilter
        [StiSerializable]
		[TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiColorConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[DefaultValue(typeof(Color), "White")]
		public Color Color { get; set; } = Color.White;

		[DefaultValue(StiMarkerType.Circle)]
		[StiSerializable]
		public StiMarkerType MarkerType { get; set; } = StiMarkerType.Circle;

		[DefaultValue(StiFilterDataType.String)]
		[StiSerializable]
		public StiFilterDataType DataType { get; set; } = StiFilterDataType.String;

        /// <summary>
        /// Hidden from the property grid; reports whether the rule still matches the initial
        /// values.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault
		{
			get
			{
				// Value and KeyValueMeter are compared with an empty string, so they must be empty
				// rather than null for this to return true.
				return
					this.Color == Color.White &&
					this.MarkerType == StiMarkerType.Circle &&
					this.Condition == StiFilterCondition.EqualTo &&
					this.DataType == StiFilterDataType.String &&
					this.Field == StiChartConditionalField.Points &&
					this.Value == "" &&
					this.IsExpression == false &&
					this.KeyValueMeter == "";
			}
		}
		#endregion

		#region object
		/// <summary>
		/// Starts from the parameterless constructor's defaults and overlays whatever properties
		/// the JSON contains.
		/// </summary>
		public static StiChartElementCondition LoadFromJson(JObject json)
		{
			var condition = new Chart.StiChartElementCondition();
			condition.LoadFromJsonObject(json);

			return condition;
		}
		#endregion

		#region Constructors
		public StiChartElementCondition() 
		{ 
		}

		/// <summary>
		/// Shortest form: forwards with Field set to Points, which then forwards with IsExpression
		/// set to false.
		/// </summary>
		public StiChartElementCondition(
			string keyValueMeter,
            Color color,
			StiFilterDataType dataType,
			StiFilterCondition condition,
			string value,
			StiMarkerType markerType,
			float markerAngle) 
            : this(
				  keyValueMeter, 
				  color, 
				  dataType, 
				  condition, 
				  value, 
				  markerType, 
				  markerAngle, 
				  StiChartConditionalField.Points)
		{
		}

		public StiChartElementCondition(
			string keyValueMeter,
            Color color,
			StiFilterDataType dataType,
			StiFilterCondition condition,
			string value,
			StiMarkerType markerType,
			float markerAngle,
			StiChartConditionalField field) 
            : this(
				  keyValueMeter, 
				  color, 
				  dataType, 
				  condition, 
				  value, 
				  markerType, 
				  markerAngle, 
				  field, 
				  false)
		{
		}

        /// <summary>
        /// The only constructor that assigns fields; the class's StiUniversalConverter is tied to
        /// it through this attribute, and it takes all nine settings.
        /// </summary>
        [StiUniversalConstructor("Condition")]
		public StiChartElementCondition(
			string keyValueMeter,
            Color color,
			StiFilterDataType dataType,
			StiFilterCondition condition,
			string value,
			StiMarkerType markerType,
			float markerAngle,
			StiChartConditionalField field,
			bool isExpression)
		{
			this.KeyValueMeter = keyValueMeter;
			this.DataType = dataType;
			this.Condition = condition;
			this.Value = value;
            this.Color = color;
			this.MarkerType = markerType;
			this.MarkerAngle = markerAngle;
			this.Field = field;
			this.IsExpression = isExpression;
		}
		#endregion
	}
}
