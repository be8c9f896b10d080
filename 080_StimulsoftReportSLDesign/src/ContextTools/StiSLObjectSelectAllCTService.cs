/*
 * Supplies the Select All button of the context toolbar's SelectAll group, shown for one or
 * several selected components. CreateMenuItem records the designer control that the click handler
 * needs later. A click closes the popup and runs StiActions.Clipboard.InvokeSelectAll for that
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
    public class StiSLObjectSelectAllCTService : StiSLCTService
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
                return "SelectAll";
            }
        }

        public override bool ShowSeparator
        {
            get
            {
                // Requests a separator, as Cut and Properties also do.
                return true;
            }
        }

        public override int Position
        {
            get
            {
                // Position 25 follows the Object group's 21 to 24.
                return 25;
            }
        }
        #endregion

        #region Methods
        private void miObjectSelectAll_Click(object sender, EventArgs e)
        {
            designer.contextMenu.ClosePopup();
            // The selection is changed by StiActions.Clipboard, not by this class.
            StiActions.Clipboard.InvokeSelectAll(designer);
        }

        public override Type GetInterfaceType()
        {
            return null;
        }

        public override Control CreateMenuItem(StiSLDesignerControl designerControl)
        {
            this.designer = designerControl;
            // Unlike Cut, Copy, Paste and Delete, no Can... check sets IsEnabled, so the item
            // keeps its default enabled state.
            StiMenuItemEx item = new StiMenuItemEx()
            {
                Width = 24,
                Height = 24,
                Content = GetIcon("SelectAll.png")
            };
            designerControl.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuEditSelectAll"), PlacementMode.Bottom);
            item.Click += new RoutedEventHandler(miObjectSelectAll_Click);

            return item;
        }
        #endregion
    }
}
