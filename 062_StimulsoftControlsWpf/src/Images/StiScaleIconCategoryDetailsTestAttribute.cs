using System;

namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// Marks an image category whose icons are given by name rather than by one method each: the
    /// method of the type names them, so a test of the icons can ask for each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StiScaleIconCategoryDetailsTestAttribute : Attribute
    {
        #region Properties
        public Type Type { get; }

        public string MethodName { get; }

        /// <summary>
        /// The assembly-qualified name of the type, where the type stands in an assembly that the
        /// marked class cannot reference (the V2 designer's images).
        /// </summary>
        public string TypeKey { get; }
        #endregion

        public StiScaleIconCategoryDetailsTestAttribute(Type type, string methodName)
        {
            this.Type = type;
            this.MethodName = methodName;
        }

        public StiScaleIconCategoryDetailsTestAttribute(string typeKey, string methodNameCategoryNames)
        {
            this.TypeKey = typeKey;
            this.MethodName = methodNameCategoryNames;
        }
    }
}
