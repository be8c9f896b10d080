/*
 * Defines the key meter for the tree view box. It reuses the tree view key meter and overrides
 * only the localized name and the identifier. Its constructors pass the expression, the label and
 * an optional key to the base.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Components.TreeViewBox
{
    public class StiKeyTreeViewBoxMeter : TreeView.StiKeyTreeViewMeter
    {
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Key");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.KeyTreeViewBoxMeter;

        public StiKeyTreeViewBoxMeter()
        {
        }

        public StiKeyTreeViewBoxMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiKeyTreeViewBoxMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
    }
}
