/*
 * Two property-level attributes: one holds validation hints, such as whether a value may be empty
 * and which numbers are permitted; the other names the WPF editor kind.
 */
using System;

namespace Stimulsoft.Base.Design
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiPropertyDetailsAttribute : Attribute
    {
        public bool CannotBeEmpty { get; set; }

        public StiPermissibleNumberValues PermissibleNumberValues { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiWpfEditorAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public StiWpfEditorType EditorType { get; }

        public StiWpfEditorAttribute(StiWpfEditorType editorType)
        {
            EditorType = editorType;
        }
    }
}
