/*
 * Adds an Order submenu to the context menu with Bring to Front, Send to Back, Move Forward and
 * Move Backward items. Each item forwards the stored designer to the matching StiActions.Layout
 * call. The submenu is built only when at least one component on the page is selected, the first
 * of them is not the page itself, and the configuration is not web.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.ContextTools
{
    public class StiOrderCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        public override string GroupCategory => "Layout";

        public override int Position => 31;
        #endregion

        #region Methods.Events
        /// <summary>
        /// The four handlers pass only the designer, so which objects move is decided by
        /// StiActions.Layout from the designer's current state.
        /// </summary>
        private void BringToFront_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeBringToFront(this.Designer);
        }

        private void SendToBack_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeSendToBack(this.Designer);
        }

        private void MoveForward_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMoveForward(this.Designer);
        }

        private void MoveBackward_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMoveBackward(this.Designer);
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiOrderCTService GetService()
        {
            // Matches the exact type only; returns null when the service is not registered.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiOrderCTService)) as StiOrderCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;
            // The Count test runs first so the index lookup never runs on an empty selection; a
            // page as the first selected object suppresses the whole submenu.
            if (designer.SelectedComponentsOnPage.Count <= 0 ||
                designer.SelectedComponentsOnPage[0] is StiPage)
                return;

            // Under web configuration nothing is added, even when the selection qualifies.
            if (StiOptions.Configuration.IsWeb) return;

            var itemOrder = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "Order")
            };
            // The parent item is added before its children and gets no click handler; it only
            // groups the four layout actions.
            designer.cmDesigner.SubItems.Add(itemOrder);

            // Each child item is added to itemOrder.SubItems, not to the top-level menu, so the
            // four actions appear only inside the Order submenu.
            var itemBack = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "BringToFront"),
                Image = StiReportDesignImages.Layout.BringToFront(StiImageSize.Small, true)
            };
            itemBack.Click += BringToFront_Click;
            itemOrder.SubItems.Add(itemBack);

            var itemFront = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "SendToBack"),
                Image = StiReportDesignImages.Layout.SendToBack(StiImageSize.Small, true)
            };
            itemFront.Click += SendToBack_Click;
            itemOrder.SubItems.Add(itemFront);

            var itemForward = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "MoveForward"),
                Image = StiReportDesignImages.Layout.MoveForward(StiImageSize.Small, true)
            };
            itemForward.Click += MoveForward_Click;
            itemOrder.SubItems.Add(itemForward);

            var itemBackward = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "MoveBackward"),
                Image = StiReportDesignImages.Layout.MoveBackward(StiImageSize.Small, true)
            };
            itemBackward.Click += MoveBackward_Click;
            itemOrder.SubItems.Add(itemBackward);
        }
        #endregion
    }
}
