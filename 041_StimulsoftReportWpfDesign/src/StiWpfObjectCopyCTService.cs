/*
 * Supplies a Copy entry for the designer's context menu that passes the stored designer to the
 * clipboard copy action when clicked. Unlike the tools that return null, this CreateMenuItem
 * always returns an item. Whether the item is enabled comes from the clipboard copy check at the
 * moment the menu is built.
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
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.ClipboardCopy.png", null,
        "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.ClipboardCopy.png", null)]
    public class StiWpfObjectCopyCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Components;

        public override string GroupCategory => "Object";

        public override int Position => 22;
        #endregion

        #region Methods
        private void miObjectCopy_Click(object sender, System.EventArgs e)
        {
            StiActions.Clipboard.InvokeCopy(designer);
        }

        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Finds the registered instance by exact runtime type; returns null if none matches.
        /// </summary>
        public static StiWpfObjectCopyCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfObjectCopyCTService)) as StiWpfObjectCopyCTService;
        }
        #endregion

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            var itemObjectCopy = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", "_"),
                Icon = StiControlsWpfImages.Editor.ClipboardCopy().ToImage(),
                IsEnabled = StiActions.Clipboard.States.CanCopy(designer)
            };
            itemObjectCopy.Click += miObjectCopy_Click;

            return itemObjectCopy;
        }
    }
}
