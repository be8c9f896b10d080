using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Finds the WinForms designer of the data transformation of a dashboard element: the type that the element's
    /// StiDataTransformationDesignerAttribute names (in the dashboard designer assembly); null where it names none or that assembly is not loaded.
    /// </summary>
    public static class StiDataTransformationDesigner
    {
        public static StiComponentDesigner GetTransformationDesigner(IStiDesignerBase designer, Type componentType)
        {
            var attrs = componentType.GetCustomAttributes(typeof(StiDataTransformationDesignerAttribute), true);
            var type = attrs.Length > 0 ? StiTypeFinder.GetType(((StiDataTransformationDesignerAttribute)attrs[0]).DesignerTypeName) : null;

            return type != null ? StiActivator.CreateObject(type, designer) as StiComponentDesigner : null;
        }
    }
}
