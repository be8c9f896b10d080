/*
 * Supplies a Cut entry for the designer's context menu; a click passes the stored designer to the
 * clipboard cut action. CreateMenuItem never returns null here: the item is always built. Whether
 * the item can be clicked is decided by the clipboard cut check when the menu is created.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.ClipboardCut.png", null,
        "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.ClipboardCut.png", null)]
    public class StiWpfObjectCutCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Components;

        public override string GroupCategory => "Object";

        public override int Position => 21;
        #endregion

        #region Methods
        private void miObjectCut_Click(object sender, System.EventArgs e)
        {
            StiActions.Clipboard.InvokeCut(designer);
        }

        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Exact type match over the registered context tools; returns null when no such instance
        /// exists.
        /// </summary>
        public static StiWpfObjectCutCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfObjectCutCTService)) as StiWpfObjectCutCTService;
        }
        #endregion

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            var itemObjectCut = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", "_"),
                Icon = StiControlsWpfImages.Editor.ClipboardCut().ToImage(),
                IsEnabled = StiActions.Clipboard.States.CanCut(designer)
            };
            itemObjectCut.Click += miObjectCut_Click;

            return itemObjectCut;
        }
    }
}
