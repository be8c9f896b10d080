using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.ContextTools
{
    /// <summary>
    /// The Align item of the context menu: align to grid for one component; with two or more
    /// selected, the alignments and the centering of the layout commands.
    /// </summary>
    public class StiAlignCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.All;

        public override string GroupCategory => "Layout";

        public override int Position => 31;
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiAlignCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiAlignCTService)) as StiAlignCTService;
        }

        private StiButtonItemX AddItem(StiButtonItemX parent, string key, Image image, Action<StiDesignerControl> action, bool beginGroup = false)
        {
            var item = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", key),
                Image = image,
                BeginGroup = beginGroup
            };
            item.Click += (sender, e) => action(this.Designer);
            parent.SubItems.Add(item);
            return item;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;
            if (designer.SelectedComponentsOnPage.Count <= 0 || designer.SelectedComponentsOnPage[0] is StiPage || StiOptions.Configuration.IsWeb)
                return;

            var itemAlign = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "Align")
            };
            designer.cmDesigner.SubItems.Add(itemAlign);

            AddItem(itemAlign, "AlignToGrid", StiReportDesignImages.Layout.AlignToGrid(StiImageSize.Small, true), StiActions.Layout.InvokeAlignToGrid);

            // Aligning and centering place components relative to each other: two or more are needed.
            if (designer.SelectedComponentsOnPage.Count > 1)
            {
                AddItem(itemAlign, "AlignLeft", StiReportDesignImages.Layout.ContentAlignLeft(StiImageSize.Small, true), StiActions.Layout.InvokeAlignLeft, true);
                AddItem(itemAlign, "AlignCenter", StiReportDesignImages.Layout.ContentAlignCenter(StiImageSize.Small, true), StiActions.Layout.InvokeAlignCenter);
                AddItem(itemAlign, "AlignRight", StiReportDesignImages.Layout.ContentAlignRight(StiImageSize.Small, true), StiActions.Layout.InvokeAlignRight);

                AddItem(itemAlign, "AlignTop", StiReportDesignImages.Layout.ContentAlignTop(StiImageSize.Small, true), StiActions.Layout.InvokeAlignTop, true);
                AddItem(itemAlign, "AlignMiddle", StiReportDesignImages.Layout.ContentAlignMiddle(StiImageSize.Small, true), StiActions.Layout.InvokeAlignMiddle);
                AddItem(itemAlign, "AlignBottom", StiReportDesignImages.Layout.ContentAlignBottom(StiImageSize.Small, true), StiActions.Layout.InvokeAlignBottom);

                AddItem(itemAlign, "CenterHorizontally", StiReportDesignImages.Layout.CenterHorizontally(StiImageSize.Small, true), StiActions.Layout.InvokeCenterHorizontally, true);
                AddItem(itemAlign, "CenterVertically", StiReportDesignImages.Layout.CenterVertically(StiImageSize.Small, true), StiActions.Layout.InvokeCenterVertically);
            }
        }
        #endregion
    }
}
