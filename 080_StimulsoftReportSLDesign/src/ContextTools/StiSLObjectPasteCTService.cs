/*
 * Supplies the Paste button of the context toolbar's Object group for one or several selected
 * components. CreateMenuItem records the designer control for the click handler and sets the
 * item's enabled state from CanPaste. A click closes the popup and lets StiActions.Clipboard paste
 * into that designer.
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
    public class StiSLObjectPasteCTService : StiSLCTService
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
                // Paste sits between Copy (22) and Delete (24) in the Object group.
                return 23;
            }
        }
        #endregion

        #region Methods
        private void miObjectPaste_Click(object sender, EventArgs e)
        {
            designer.contextMenu.ClosePopup();
            // What is pasted, and where, is decided by StiActions.Clipboard; this handler passes
            // only the designer control.
            StiActions.Clipboard.InvokePaste(designer);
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
                Content = GetIcon("Paste.png")
            };
            designerControl.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuEditPaste"), PlacementMode.Bottom);
            // This is set after the tooltip rather than in the initializer, as the other Object
            // buttons do it; CanPaste is still read only once, when the item is built.
            item.IsEnabled = StiActions.Clipboard.States.CanPaste(designer);
            item.Click += new RoutedEventHandler(miObjectPaste_Click);

            return item;
        }
        #endregion
    }
}
