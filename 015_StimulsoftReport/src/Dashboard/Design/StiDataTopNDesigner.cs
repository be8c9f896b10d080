using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Finds the WinForms designer of the top N of the data of a dashboard element: the type that the element's
    /// StiDataTopNDesignerAttribute names (in the dashboard designer assembly); null where it names none or that assembly is not loaded.
    /// </summary>
    public static class StiDataTopNDesigner
    {
        public static StiComponentDesigner GetDesigner(IStiDesignerBase designer, Type componentType)
        {
            var attrs = componentType.GetCustomAttributes(typeof(StiDataTopNDesignerAttribute), true);
            var type = attrs.Length > 0 ? StiTypeFinder.GetType(((StiDataTopNDesignerAttribute)attrs[0]).DesignerTypeName) : null;

            return type != null ? StiActivator.CreateObject(type, designer) as StiComponentDesigner : null;
        }
    }
}
