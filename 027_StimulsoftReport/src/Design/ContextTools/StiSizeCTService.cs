/*
 * Builds a "Size" submenu in the designer's context menu when two or more components are selected
 * and at least one of them may be changed. The submenu holds items that give the selection the
 * same size, width or height, or make its horizontal or vertical spacing equal. CreateMenuItem
 * stores the designer in Designer and filters the selection down to components whose changes are
 * allowed. It then sorts them by selection tick so the first one's name can label the "make same"
 * items. Each click handler just forwards Designer to the matching StiActions.Layout call, so
 * CreateMenuItem must run before any item can be clicked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.ContextTools
{
	public class StiSizeCTService : StiCTService
	{
        #region Properties.override
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Layout;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "Layout";
            }
        }

        public override int Position
        {
            get
            {
                return 32;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each handler passes the designer stored by CreateMenuItem to the matching
        /// StiActions.Layout call and keeps no state of its own.
        /// </summary>
        private void MakeSameSize_Click(Object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameSize(Designer);
        }

        private void MakeSameWidth_Click(Object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameWidth(Designer);
        }

        private void MakeSameHeight_Click(Object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameHeight(Designer);
        }

        private void MakeHorizontalSpacingEqual_Click(Object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeHorizontalSpacingEqual(Designer);
        }

        private void MakeVerticalSpacingEqual_Click(Object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeVerticalSpacingEqual(Designer);
        }
        #endregion

        #region Methods.override
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Looks up the registered instance in StiDesignerOptions.ContextMenu by exact runtime
        /// type, so a subclass instance does not match; returns null when none is registered.
        /// </summary>
        public static StiSizeCTService GetService()
        {
            return StiDesignerOptions.ContextMenu.
                FirstOrDefault(c => c.GetType() == typeof(StiSizeCTService)) as StiSizeCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            // Stored before the early returns; the click handlers read Designer rather than any
            // captured selection.
            this.Designer = designer;

            // With one component or none selected there is nothing to size against, so no submenu
            // is added.
            if (designer.SelectedComponentsOnPage.Count <= 1) return;

            var comps = new StiComponentsCollection();
            foreach (StiComponent comp in designer.SelectedComponentsOnPage)
            {
                // Only the menu labels depend on comps: it supplies the name shown in the items,
                // while the actions receive Designer and not this filtered list.
                if (StiRestrictionsHelper.IsAllowChange(comp)) 
                    comps.Add(comp);
            }
            // After sorting by selection tick, comps[0] is taken as the reference whose name
            // appears in the "make same" items. If restrictions excluded every selected component,
            // no menu is added.
            if (comps.Count == 0) return;
            comps.SortBySelectionTick();

            var btSize = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "Size")
            };
            designer.cmDesigner.SubItems.Add(btSize);

            // The localized text is used as a format string, with comps[0].Name as its only
            // argument.
            var btMakeSameSize = new StiButtonItemX
            {
                Text = string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), comps[0].Name),
                Image = StiReportDesignImages.Layout.MakeSameSizeAs()
            };
            btMakeSameSize.Click += new EventHandler(MakeSameSize_Click);
            btSize.SubItems.Add(btMakeSameSize);

            var btMakeSameWidth = new StiButtonItemX
            {
                Text = string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), comps[0].Name),
                Image = StiReportDesignImages.Layout.MakeSameWidthAs()
            };
            btMakeSameWidth.Click += new EventHandler(MakeSameWidth_Click);
            btSize.SubItems.Add(btMakeSameWidth);

            var btMakeSameHeight = new StiButtonItemX
            {
                Text = string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), comps[0].Name),
                Image = StiReportDesignImages.Layout.MakeSameHeightAs()
            };
            btMakeSameHeight.Click += new EventHandler(MakeSameHeight_Click);
            btSize.SubItems.Add(btMakeSameHeight);

            // BeginGroup starts a new group, separating the two spacing items from the three "make
            // same" items; the spacing texts take no component name.
            var btMakeHorizontalSpacingEqual = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"),
                BeginGroup = true,
                Image = StiReportDesignImages.Layout.MakeHorizontalSpacingEqual()
            };
            btMakeHorizontalSpacingEqual.Click += new EventHandler(MakeHorizontalSpacingEqual_Click);
            btSize.SubItems.Add(btMakeHorizontalSpacingEqual);

            var btMakeVerticalSpacingEqual = new StiButtonItemX
            {
                Text = StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"),
                Image = StiReportDesignImages.Layout.MakeVerticalSpacingEqual()
            };
            btMakeVerticalSpacingEqual.Click += new EventHandler(MakeVerticalSpacingEqual_Click);
            btSize.SubItems.Add(btMakeVerticalSpacingEqual);
        }
        #endregion
	}
}
