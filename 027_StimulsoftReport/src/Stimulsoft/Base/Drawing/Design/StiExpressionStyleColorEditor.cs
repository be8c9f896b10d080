/*
 * Exposes the style color editor under an expression-editor type name, without adding members or
 * behavior of its own.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiExpressionStyleColorEditor : StiStyleColorEditor
    {
    }
}
