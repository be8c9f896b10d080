#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a function which the user adds to the dictionary: its arguments, its result and its body (an expression or a script).
    /// </summary>
    public class StiUserFunction : IStiName, ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            var function = (StiUserFunction)MemberwiseClone();
            function.arguments = new StiUserFunctionArgumentValuesCollection(function);
            foreach (StiUserFunctionArgumentValue argument in Arguments)
                function.arguments.Add((StiUserFunctionArgumentValue)argument.Clone());

            return function;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the function.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the description of the function.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the body of the function.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Script { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets how the body of the function is given.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiFunctionScriptMode.Expression)]
        public StiFunctionScriptMode ScriptMode { get; set; } = StiFunctionScriptMode.Expression;

        /// <summary>
        /// Gets or sets the language of a script body.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiUserFucntionLanguageType.CSharp)]
        public StiUserFucntionLanguageType LanguageType { get; set; } = StiUserFucntionLanguageType.CSharp;

        private StiUserFunctionArgumentValuesCollection arguments;
        /// <summary>
        /// Gets the arguments of the function.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiUserFunctionArgumentValuesCollection Arguments => arguments;

        private StiUserFunctionReturnType returnType = new StiUserFunctionReturnType();
        /// <summary>
        /// Gets or sets the type of the result of the function.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Data")]
        public StiUserFunctionReturnType ReturnType
        {
            get
            {
                return returnType;
            }
            set
            {
                returnType = value ?? new StiUserFunctionReturnType();
            }
        }

        /// <summary>
        /// Gets or sets the key of the function.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the category of the functions in which the dictionary lists the function.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFunctionCategory.Custom)]
        public StiFunctionCategory Category { get; set; } = StiFunctionCategory.Custom;

        /// <summary>
        /// Gets or sets the name of the own category of the function (with the category Custom).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string CustomCategory { get; set; } = string.Empty;
        #endregion

        #region Methods
        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Constructors
        public StiUserFunction()
        {
            this.arguments = new StiUserFunctionArgumentValuesCollection(this);
        }
        #endregion
    }
}
