using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using UITypeEditor = System.Drawing.Design.UITypeEditor;

namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// Represents a class that is an abstract description of the meter component.
    /// </summary>
    /// <seealso cref="IStiMeter" />
    [JsonObject]
    [JsonConverter(typeof(StiMeterJsonConverter))]
    [TypeConverter(typeof(StiMeterConverter))]
    public abstract class StiMeter : StiObject, IStiMeter, IStiLocalizedMeter, IStiJsonReportObject
    {
        #region IStiMeter

        /// <summary>
        /// Gets the unique key of the component.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToAll)]
        [DefaultValue(null)]
        public string Key { get; set; }

        /// <summary>
        /// Gets the value indicating that the component is default (all properties are default).
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault => Key == null &&
                                         Expression != null && Expression.Length == 0 &&
                                         Label != null && Label.Length == 0;

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            var type = GetType().Name;

            // Whitespace-only expressions are treated as empty, so ToString returns just the type
            // name, for example "StiMeasure" versus "StiMeasure-\"Sum(x)\"".
            if (!string.IsNullOrWhiteSpace(Expression))
                return type + "-\"" + Expression + "\"";

            return type;
        }

        /// <summary>
        /// Gets a list of components.
        /// </summary>
        public List<StiMeter> ToList()
        {
            // Wraps this instance itself, not a copy, in a one-item list.
            return new List<StiMeter>
            {
                this
            };
        }

        /// <summary>
        /// Gets an expression to get or set the value of the component.
        /// </summary>
        [StiCategory("Main")]
        [StiSerializable(StiSerializeTypes.SerializeToAll)]
        [Editor("Stimulsoft.Report.Components.Design.StiDashboardExpressionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue("")]
        public string Expression { get; set; } = string.Empty;

        [StiCategory("Main")]
        [StiSerializable(StiSerializeTypes.SerializeToAll)]
        [DefaultValue("")]
        public string Label { get; set; } = string.Empty;
        #endregion

        #region IStiLocalizedMeter
        /// <summary>
        /// Gets a localized name of the component.
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public abstract string LocalizedName { get; }
        #endregion

        #region Methods
        public override object Clone()
        {
            var obj = base.Clone() as StiMeter;
            // A clone always gets a newly generated key, so the copy never shares its key with the
            // source; code that matches meters by key will treat them as different items.
            obj.Key = StiKeyHelper.GenerateKey();
            return obj;
        }
        #endregion

        #region IStiJsonReportObject.Methods
        /// <summary>
        /// Saves the meter as a report saves it.
        /// </summary>
        public JObject SaveToJsonObject()
        {
            return SaveToJsonObject(StiJsonSaveMode.Report);
        }

        /// <summary>
        /// Saves an object to the JSON format.
        /// </summary>
        /// <param name="mode">Saving mode.</param>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // Ident is written for the converter to pick the concrete meter type on load;
            // LoadFromJsonObject ignores it because the instance already exists.
            jObject.AddPropertyIdent(nameof(Ident), Ident.ToString());
            // Empty or null values are left out of the JSON, so loading such an object leaves the
            // property at whatever the constructor set, including the newly generated key.
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);
            jObject.AddPropertyStringNullOrEmpty(nameof(Expression), Expression);
            jObject.AddPropertyStringNullOrEmpty(nameof(Label), Label);

            return jObject;
        }

        /// <summary>
        /// Loads an object from the JSON format.
        /// </summary>
        /// <param name="jObject">JSON object for loading.</param>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
            // Unknown property names are skipped, and properties absent from the JSON keep their
            // current values rather than being reset.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Key):
                        this.Key = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Expression):
                        this.Expression = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Label):
                        this.Label = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }

        public virtual int GetUniqueCode()
        {
            // A null expression contributes 0 instead of throwing.
            var hashCode = Expression != null ? Expression.GetHashCode() : 0;
            // Mixing in the runtime type means two meters of different subclasses with the same
            // expression, label and key still get different codes; 397 is an odd multiplier that
            // spreads the bits, and overflow simply wraps.
            hashCode = (hashCode * 397) ^ GetType().GetHashCode();
            hashCode = (hashCode * 397) ^ (Label != null ? Label.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Key != null ? Key.GetHashCode() : 0);
            return hashCode;
        }
        #endregion

        #region Ident

        /// <summary>
        /// Returns an ident of the item.
        /// </summary>
        [Browsable(false)]
        public abstract StiMeterIdent Ident { get; }
        #endregion

        #region Ctors
        public StiMeter()
        {
            // Every new meter starts with its own key; IsDefault is therefore false right after
            // construction because it requires a null key.
            Key = StiKeyHelper.GenerateKey();
        }

        public StiMeter(string expression, string label)
        {
            Key = StiKeyHelper.GenerateKey();
            Expression = expression;
            Label = label;
        }

        /// <summary>
        /// Uses the key as given, including null, which is the only constructor path that can make
        /// IsDefault true.
        /// </summary>
        public StiMeter(string key, string expression, string label)
        {
            Key = key;
            Expression = expression;
            Label = label;
        }

        #endregion
    }
}
