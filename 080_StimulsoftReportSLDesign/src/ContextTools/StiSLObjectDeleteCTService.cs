/*
 * Supplies the Delete button of the context toolbar's Object group for one or several selected
 * components. CreateMenuItem records the designer control that miObjectDeleteClick later uses. A
 * click closes the popup and asks StiActions.Clipboard to delete through that designer.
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
    public class StiSLObjectDeleteCTService : StiSLCTService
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
                // No separator of its own; within the Object group only Cut returns true.
                return false;
            }
        }

        public override int Position
        {
            get
            {
                // Delete is last in the Object group at 24, after Paste at 23.
                return 24;
            }
        }
        #endregion

        #region Methods
        private void miObjectDeleteClick(object sender, EventArgs e)
        {
            this.designer.contextMenu.ClosePopup();
            // Deletion goes through the same StiActions.Clipboard entry point as cut, copy and
            // paste, using the designer control stored at creation.
            StiActions.Clipboard.InvokeDelete(designer);
        }

        public override Type GetInterfaceType()
        {
            return null;
        }

        public override Control CreateMenuItem(StiSLDesignerControl designerControl)
        {
            this.designer = designerControl;
            StiMenuItemEx item = new StiMenuItemEx()
            {
                Width = 24,
                Height = 24,
                Content = GetIcon("Delete.png"),
                IsEnabled = StiActions.Clipboard.States.CanDelete(designer)
            };
            this.designer.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuEditDelete"), PlacementMode.Bottom);
            item.Click += new RoutedEventHandler(miObjectDeleteClick);

            return item;
        }
        #endregion
    }
}
