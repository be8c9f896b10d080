/*
 * Attribute that carries a single Type, given to its constructor and kept in the readonly public
 * Type field.
 */
#region Usings
using System;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfCustomEditorAttribute : Attribute
    {
        #region Fields
        public readonly Type Type;
        #endregion

        #region Constructors
        public StiWpfCustomEditorAttribute(Type type)
        {
            this.Type = type;
        }
        #endregion
    }
}
