using System;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The context menu's text format item: shown when a selected component has a text format, it opens the format
    /// editor for the selection (StiActions.TextFormat.InvokeTextFormatDialog).
    /// </summary>
    public class StiWpfTextFormatCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Object;

        public override string GroupCategory => "Properties";

        public override int Position => 101;
        #endregion

        #region Methods.Menus
        private void miTextFormat_Click(object sender, EventArgs e)
        {
            StiActions.TextFormat.InvokeTextFormatDialog(this.designer);
        }
        #endregion

        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfTextFormatCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTextFormatCTService)) as StiWpfTextFormatCTService;
        }

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;
            if (!designer.SelectedComponentsOnPage.Cast<StiComponent>().Any(c => c is IStiTextFormat)) return null;

            var miTextFormat = new StiMenuItem { Header = StiLocalization.Get("FormFormatEditor", "TextFormat").Replace("&", "_") };
            miTextFormat.Click += miTextFormat_Click;
            return miTextFormat;
        }
        #endregion
    }
}
