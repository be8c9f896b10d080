/*
 * A property editor that shows no edit UI when the grid supplies a context with an instance;
 * without one it falls back to the base edit style.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Base.Design
{
    internal class StiDataBindingsCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null) return base.GetEditStyle(context);

            return UITypeEditorEditStyle.None;
        }
    }
}
