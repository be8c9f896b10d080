using System;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Names the WinForms designer of the data transformation of a dashboard element. The designer is in the dashboard
    /// designer assembly, which the engine does not reference, so it is named by its assembly-qualified
    /// type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class StiDataTransformationDesignerAttribute : Attribute
    {
        #region Properties
        public string DesignerTypeName { get; }
        #endregion

        public StiDataTransformationDesignerAttribute(string designerTypeName)
        {
            this.DesignerTypeName = designerTypeName;
        }
    }
}
