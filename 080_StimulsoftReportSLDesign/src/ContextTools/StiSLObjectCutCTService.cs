/*
 * Supplies the Cut button of the context toolbar's Object group, shown for one or several selected
 * components. CreateMenuItem stores the designer control for the click handler. A click closes the
 * popup and delegates the cut to StiActions.Clipboard.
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
    public class StiSLObjectCutCTService : StiSLCTService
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
                // True here, while Copy, Paste and Delete return false, so among the Object items
                // only Cut asks for a separator.
                return true;
            }
        }

        public override int Position
        {
            get
            {
                // This is the lowest Position of the Object group, so Cut comes before Copy (22),
                // Paste (23) and Delete (24) if items are ordered by it.
                return 21;
            }
        }
        #endregion

        #region Methods
        private void miObjectCutClick(object sender, EventArgs e)
        {
            designer.contextMenu.ClosePopup();
            StiActions.Clipboard.InvokeCut(designer);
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
                Content = GetIcon("Cut.png"),
                IsEnabled = StiActions.Clipboard.States.CanCut(designer)
            };
            designerControl.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuEditCut"), PlacementMode.Bottom);
            item.Click += new RoutedEventHandler(miObjectCutClick);

            return item;
        }
        #endregion
    }
}
