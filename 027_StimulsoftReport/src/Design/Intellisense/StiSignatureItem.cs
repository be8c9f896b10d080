/*
 * Read-only data for one overload shown in signature help and for its parameters. Each constructor
 * turns null strings into empty ones and a null parameter list into an empty list, so readers
 * never need null checks.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.Design.Intellisense
{
    public sealed class StiSignatureItem
    {
        #region Properties
        public string Name { get; }
        public string ReturnTypeName { get; }
        public IReadOnlyList<StiSignatureParameter> Parameters { get; }
        public string Description { get; }
        #endregion

        #region Constructors
        public StiSignatureItem(string name, string returnTypeName, IReadOnlyList<StiSignatureParameter> parameters, string description = null)
        {
            Name = name ?? string.Empty;
            ReturnTypeName = returnTypeName ?? string.Empty;
            Parameters = parameters ?? new List<StiSignatureParameter>();
            Description = description ?? string.Empty;
        }
        #endregion
    }

    public sealed class StiSignatureParameter
    {
        #region Properties
        public string Name { get; }
        public string TypeName { get; }
        public string Description { get; }
        /// <summary>
        /// Type and name joined by a space, e.g. "int count", or just the name when there is no
        /// type.
        /// </summary>
        public string Display => string.IsNullOrEmpty(TypeName) ? Name : TypeName + " " + Name;
        #endregion

        #region Constructors
        public StiSignatureParameter(string name, string typeName, string description = null)
        {
            Name = name ?? string.Empty;
            TypeName = typeName ?? string.Empty;
            Description = description ?? string.Empty;
        }
        #endregion
    }
}
