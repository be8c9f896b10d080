/*
 * Supplies the Copy button of the context toolbar's Object group, shown for one or several
 * selected components. CreateMenuItem stores the designer control in the designer field and builds
 * the item. A click closes the context popup and hands the copy to StiActions.Clipboard for that
 * designer.
 */
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.SLDesign;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.SLDesign.ContextTools
{
    public class StiSLObjectCopyCTService : StiSLCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Component | StiPageType.MultiSelectedComponents;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "Object";
            }
        }

        public override bool ShowSeparator
        {
            get
            {
                return false;
            }
        }

        public override int Position
        {
            get
            {
                // The order inside the Object group across these services is Cut 21, Copy 22,
                // Paste 23, Delete 24.
                return 22;
            }
        }
        #endregion

        #region Methods
        private void miObjectCopyClick(object sender, EventArgs e)
        {
            designer.contextMenu.ClosePopup();
            // Which components are copied, and how, is decided by StiActions.Clipboard; only the
            // designer control is passed.
            StiActions.Clipboard.InvokeCopy(designer);
        }

        public override Type GetInterfaceType()
        {
            // No interface type is reported, unlike the Design and TextFormat services, which each
            // return one.
            return null;
        }

        public override Control CreateMenuItem(StiSLDesignerControl designerControl)
        {
            this.designer = designerControl;
            StiMenuItemEx item = new StiMenuItemEx()
            {
                Width = 24,
                Height = 24,
                Content = GetIcon("Copy.png"),
                IsEnabled = StiActions.Clipboard.States.CanCopy(designer)
            };
            this.designer.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuEditCopy"), PlacementMode.Bottom);
            item.Click += new RoutedEventHandler(miObjectCopyClick);

            return item;
        }
        #endregion
    }
}
