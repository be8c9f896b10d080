/*
 * Provides the base for designer ribbon contextual-tab services, all reporting the "Contextual
 * Tabs" category and this base type. Subclasses override GetSupportedTypes to list the types they
 * handle, CreateTab(designer, ribbon, position) to build their tab, and ShowTab, which does
 * nothing here. The protected CreateTab helper builds a filled panel and a tab item bound to a
 * designer-supplied group, then inserts it at the given position.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;

#endregion // Using directives

namespace Stimulsoft.Report.Design.Ribbon
{
    #region StiContextualTabService
    public abstract class StiContextualTabService : Stimulsoft.Base.Services.StiService
    {
        public sealed override string ServiceCategory
        {
            get
            {
                return "Contextual Tabs";
            }
        }

        public sealed override Type ServiceType
        {
            get
            {
                // Returns the abstract base type rather than the subclass, and the property is
                // sealed, so every subclass reports the same service type.
                return typeof(StiContextualTabService);
            }
        }

        #region Methods
        public virtual Type[] GetSupportedTypes()
        {
            // A subclass that does not override this supports no types.
            return new Type[] {};
        }

        protected RibbonPanel CreateTab(StiDesignerControl designer, RibbonControl ribbonControl,
            int tabPosition, string text, string groupName, string groupText, eRibbonTabGroupColor groupColor)
        {
            RibbonPanel panelArea = new RibbonPanel();
            // The panel joins the ribbon's controls before the tab item points to it; Dock Fill
            // makes it fill the ribbon's content area.
            ribbonControl.Controls.Add(panelArea);
            panelArea.Dock = DockStyle.Fill;
            panelArea.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);

            var contextualTab = new RibbonTabItem();
            var tabGroup = designer.GetGroup(groupName, groupText, groupColor);
            contextualTab.Group = tabGroup;
            contextualTab.Panel = panelArea;
            // The caption is taken from groupText.
            contextualTab.Text = groupText;

            // tabPosition is the index in Items where the new tab is inserted.
            ribbonControl.Items.Insert(tabPosition, contextualTab);
            ribbonControl.TabGroups.Add(tabGroup);

            // Repaints the ribbon so the inserted tab and group show.
            ribbonControl.Invalidate();

            return panelArea;
        }

        public virtual bool CreateTab(StiDesignerControl designer, RibbonControl ribbonControl, int tabPosition)
        {
            // The default leaves the ribbon unchanged and returns false.
            return false;
        }

        public virtual void ShowTab()
        {
        }
        #endregion
    }
    #endregion
}
