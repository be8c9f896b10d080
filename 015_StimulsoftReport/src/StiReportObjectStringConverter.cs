using System;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Turns the values of the properties of report objects into text and back when templates
    /// and designer settings are saved and loaded. Types are written with the names of their
    /// assemblies only, so a template does not depend on the version of the program.
    /// </summary>
    public class StiReportObjectStringConverter : StiObjectStringConverter
    {
        #region Methods
        public override string ObjectToString(object obj)
        {
            var type = obj as Type;
            if (type != null) return $"{type.FullName}, {type.Assembly.GetName().Name}";

            return base.ObjectToString(obj);
        }
        #endregion
    }
}
