using System.Reflection;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Stands for a type that is known only by its name (the type of a data column or business object property whose
    /// assembly is not loaded): it answers its names and acts as object otherwise, so that the dictionary can show it and
    /// the data trees do not open it.
    /// </summary>
    public class StiUndefinedType : TypeDelegator
    {
        #region Fields
        private readonly string fullName;
        #endregion

        #region Properties
        public override string FullName => fullName;

        public override string Name
        {
            get
            {
                int index = fullName.LastIndexOf('.');
                return index >= 0 ? fullName.Substring(index + 1) : fullName;
            }
        }

        public override string Namespace
        {
            get
            {
                int index = fullName.LastIndexOf('.');
                return index >= 0 ? fullName.Substring(0, index) : string.Empty;
            }
        }
        #endregion

        public override string ToString()
        {
            return fullName;
        }

        public StiUndefinedType(string fullName) : base(typeof(object))
        {
            this.fullName = fullName ?? string.Empty;
        }
    }
}
