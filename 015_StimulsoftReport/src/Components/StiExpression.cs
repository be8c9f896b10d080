using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Represents a class-container that stores an expression and allows to set the expression from the program and get it.
    /// </summary>
    [TypeConverter(typeof(StiExpressionConverter))]
    public class StiExpression : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region Properties
        private string value = string.Empty;
        /// <summary>
        /// Gets or sets the expression value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public virtual string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets value which indicates that the format for value of expression will be applied after the calculation of expression.
        /// </summary>
        [Browsable(false)]
        public virtual bool ApplyFormat => true;

        /// <summary>
        /// Gets value which indicates that the expression is converted fully (all text is an expression).
        /// </summary>
        [Browsable(false)]
        public virtual bool FullConvert => true;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the default event of the expression: the get-value event.
        /// </summary>
        public virtual StiEvent GetDefaultEvent()
        {
            return new StiGetValueEvent();
        }

        public override string ToString()
        {
            return Value;
        }

        public override bool Equals(object obj)
        {
            var expression = obj as StiExpression;
            if (expression == null)
                return false;

            return expression.GetType() == GetType() && expression.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        /// <summary>
        /// Splits a text into its parts: the expressions in braces ("{Year}", with their braces; braces may nest)
        /// and the plain text between them, in their order. An unclosed brace runs to the end of the text.
        /// </summary>
        public static List<string> GetLexem(string text)
        {
            var lexems = new List<string>();
            if (string.IsNullOrEmpty(text))
                return lexems;

            var start = 0;
            var depth = 0;
            for (var index = 0; index < text.Length; index++)
            {
                if (text[index] == '{')
                {
                    if (depth == 0 && index > start)
                    {
                        lexems.Add(text.Substring(start, index - start));
                        start = index;
                    }
                    depth++;
                }
                else if (text[index] == '}' && depth > 0)
                {
                    depth--;
                    if (depth == 0)
                    {
                        lexems.Add(text.Substring(start, index - start + 1));
                        start = index + 1;
                    }
                }
            }

            if (start < text.Length)
                lexems.Add(text.Substring(start));

            return lexems;
        }
        #endregion

        #region Json
        /// <summary>
        /// Saves the expression to a json object.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
            return jObject;
        }

        /// <summary>
        /// Loads the expression from a json object.
        /// </summary>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(Value))
                    this.Value = StiJsonReportObjectHelper.DeserializeString(property);
            }
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new expression with empty text.
        /// </summary>
        public StiExpression() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new expression.
        /// </summary>
        /// <param name="value">Expression text.</param>
        public StiExpression(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// A text given where an expression stands becomes an expression of that text.
        /// </summary>
        public static implicit operator StiExpression(string value)
        {
            return new StiExpression(value);
        }

        /// <summary>
        /// An expression read as text gives its text.
        /// </summary>
        public static explicit operator string(StiExpression expression)
        {
            return expression?.Value;
        }
        #endregion
    }
}
