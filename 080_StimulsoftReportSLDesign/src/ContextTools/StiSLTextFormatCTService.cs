/*
 * Supplies the Text Format button of the context toolbar and applies one text format to every
 * formattable component in the selection. CreateMenuItem shows the button only if some selected
 * component is both IStiText and IStiTextFormat. A click saves an undo step, opens
 * StiTextFormatEditorWindow on the first IStiTextFormat component and stores the selection in the
 * window's Tag. form_Closed reads that Tag back and, on a positive result, gives every
 * IStiTextFormat component its own clone of the first one's format.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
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
    public class StiSLTextFormatCTService : StiSLCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Component;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "Tools";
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
                return 100;
            }
        }
        #endregion

        #region Methods
        private void miTextFormatClick(object sender, EventArgs e)
        {
            try
            {
                this.designer.contextMenu.ClosePopup();
                                
                designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);
                // The selection is read again here, not taken from the component field, and only
                // IStiTextFormat is required, so the edited component may differ from the one
                // found in CreateMenuItem.
                StiComponentsCollection comps = designer.GetSelected();
                StiComponent component = null;
                foreach (StiComponent comp in comps)
                {
                    if (comp is IStiTextFormat)
                    {
                        component = comp;
                        break;
                    }
                }

                // If no selected component is IStiTextFormat, null is passed to the editor window.
                StiTextFormatEditorWindow form = new StiTextFormatEditorWindow(component as IStiTextFormat);
                // The selection is kept in Tag so that form_Closed applies the format to the
                // components selected at click time, even if the selection changes while the
                // window is open.
                form.Tag = comps;
                form.Closed += new EventHandler(form_Closed);
                form.Show();
            }
            catch (Exception exc)
            {
                StiExceptionProvider.Show(exc);
            }
        }

        private void form_Closed(object sender, EventArgs e)
        {
            StiTextFormatEditorWindow form = (sender as StiTextFormatEditorWindow);
            StiComponentsCollection comps = form.Tag as StiComponentsCollection;
            // A cancelled editor leaves every component's format unchanged.
            if (!form.DialogResult)
                return;

            // The editor was seeded from the first selected IStiTextFormat component.
            IStiTextFormat source = null;
            foreach (StiComponent comp in comps)
            {
                if (comp is IStiTextFormat)
                {
                    source = comp as IStiTextFormat;
                    break;
                }
            }

            // Each IStiTextFormat component, the first one included, gets its own Clone of the
            // first one's TextFormat, so no two share one format object. Example: for a selection
            // [Text A, Image B, Text C] where A and C are formattable, A and C each receive a copy
            // of A's format and B is skipped.
            foreach (StiComponent comp in comps)
            {
                if (comp is IStiTextFormat)
                    (comp as IStiTextFormat).TextFormat = source.TextFormat.Clone() as StiFormatService;
            }
        }

        public override Type GetInterfaceType()
        {
            // IStiText is the interface reported for this tool, matching the first check in
            // CreateMenuItem.
            return typeof(IStiText);
        }

        /// <summary>
        /// Returns null, so the button is hidden, unless at least one selected component is
        /// IStiText and IStiTextFormat. The first such component is remembered.
        /// </summary>
        public override Control CreateMenuItem(StiSLDesignerControl designerControl)
        {
            this.designer = designerControl;
            StiComponentsCollection list = designer.GetSelected();
            this.component = null;
            foreach (StiComponent comp in list)
            {
                if (comp is IStiText && comp is IStiTextFormat)
                {
                    this.component = comp;
                    break;
                }
            }

            if (this.component != null)
            {
                StiMenuItemEx item = new StiMenuItemEx()
                {
                    Width = 24,
                    Height = 24,
                    Content = GetIcon("Format.png")
                };
                designerControl.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuContextTextFormat"), PlacementMode.Bottom);
                item.Click += new RoutedEventHandler(miTextFormatClick);

                return item;
            }

            return null;
        }
        #endregion
    }
}
