/*
 * Class-level attribute that records an export tool type by name; both constructors set
 * ExportToolTypeName.
 */
using System;

namespace Stimulsoft.Dashboard.Export
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StiExportToolAttribute : Attribute
    {
        public string ExportToolTypeName { get; }

        public StiExportToolAttribute(string exportToolTypeName)
        {
            ExportToolTypeName = exportToolTypeName;
        }

        public StiExportToolAttribute(Type exportToolType)
        {
            // Keeps the assembly-qualified name, so a Type argument also ends up stored as a
            // string.
            ExportToolTypeName = exportToolType.AssemblyQualifiedName;
        }
    }
}
