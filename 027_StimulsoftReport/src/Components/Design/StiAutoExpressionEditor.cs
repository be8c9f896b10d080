/*
 * Expression editor variant whose grid marker appears only when the value contains a brace or an
 * app expression is set for the property. Editing itself is inherited unchanged.
 */
#region Using directives

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;
using System.ComponentModel.Design;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.DraleBex;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiAutoExpressionEditor : StiExpressionEditor
    {
        protected override bool AutoExpressionMarker => true;
    }
}
