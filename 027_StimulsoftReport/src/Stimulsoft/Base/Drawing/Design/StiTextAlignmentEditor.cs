/*
 * Expression enum editor that labels StiTextAlignment members with the localized StiHorAlignment
 * texts from the PropertyEnum category. When no text is found it keeps the raw member name, and
 * other enum types use the base names.
 */
using System;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiTextAlignmentEditor : StiExpressionEnumEditor
    {
        #region Methods
        protected override string[] GetNames(Type type)
        {
            if (type == typeof(StiTextAlignment))
                return Enum.GetNames(type)
                    .Select(n => StiLocalization.Get("PropertyEnum", "StiHorAlignment" + n, false) ?? n)
                    .ToArray();

            return base.GetNames(type);
        }
        #endregion
    }
}
