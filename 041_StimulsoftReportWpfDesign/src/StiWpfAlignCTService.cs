/*
 * Builds the Align submenu of the report designer's context menu and sends each of its entries to
 * a layout action on the designer. CreateMenuItem stores the designer in the inherited field and
 * then decides what to offer from the current page selection. It offers nothing when the selection
 * is empty or starts with the page itself, only Align to Grid for a single component, and the full
 * set of edge, middle and centering commands when two or more components are selected. Each click
 * handler reads the stored designer at click time and passes it to the matching StiActions.Layout
 * call.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Images;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Context tool for the alignment submenu; apart from the designer reference it inherits from
    /// the base, it keeps no state.
    /// </summary>
    public class StiWpfAlignCTService : StiWpfCTService
    {
        /// <summary>
        /// Fixed metadata for this tool: page type Components, group "Layout" and position 31,
        /// returned as constants to whoever queries the service.
        /// </summary>
        public override StiPageType PageType => StiPageType.Components;

        public override string GroupCategory => "Layout";

        public override int Position => 31;

        #region Methods
        /// <summary>
        /// Each handler ignores its sender and event arguments and acts on the designer stored by
        /// the most recent CreateMenuItem call, so CreateMenuItem must have run before any of these
        /// items is clicked.
        /// </summary>
        private void OnAlignToGrid_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignToGrid(designer);
        }

        private void OnAlignLeft_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignLeft(designer);
        }

        private void OnAlignCenter_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignCenter(designer);
        }

        private void OnAlignRight_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignRight(designer);
        }

        private void OnAlignTop_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignTop(designer);
        }

        private void OnAlignMiddle_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignMiddle(designer);
        }

        private void OnAlignBottom_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeAlignBottom(designer);
        }

        /// <summary>
        /// Both centering handlers act on the same stored designer, but the menu lists the
        /// horizontal item before the vertical one.
        /// </summary>
        private void OnCenterVertically_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeCenterVertically(designer);
        }

        private void OnCenterHorizontally_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeCenterHorizontally(designer);
        }

        /// <summary>
        /// Returns null, so this tool offers no search type; the selection checks in CreateMenuItem
        /// alone decide what the menu holds.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Searches the designer options' context menu list by exact runtime type, so an instance
        /// of a subclass would not match; returns null when no such instance is registered.
        /// </summary>
        public static StiWpfAlignCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfAlignCTService)) as StiWpfAlignCTService;
        }
        #endregion

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            // Stored before any check, so the click handlers, which run later, act on this
            // designer even when this call returns null.
            this.designer = designer;

            // With zero selected components, or when the first selected entry is the page itself,
            // no Align menu is built. Example: selecting only the page gives Count 1 with a
            // StiPage at index 0, so the method returns null.
            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage))
            {
                StiMenuItem menu = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "Align")
                };

                #region AlignToGrid
                var itemAlignToGrid = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "AlignToGrid").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.AlignToGrid().ToImage()
                };
                itemAlignToGrid.Click += OnAlignToGrid_Click;
                menu.Items.Add(itemAlignToGrid);
                #endregion

                // Aligning components against each other needs at least two, so a single selection
                // stops after Align to Grid. Example: three selected text boxes give Count 3, and
                // the menu gets Align to Grid plus eight more items split into groups by three
                // separators.
                if (designer.SelectedComponentsOnPage.Count > 1)
                {
                    // The separators split the items into the grid item, the horizontal-edge
                    // group, the vertical-edge group and the centering pair.
                    menu.Items.Add(new StiMenuItemSeparator());

                    #region AlignLeft
                    var itemAlignLeft = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "AlignLeft").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Editor.AlignLeft().ToImage()
                    };
                    itemAlignLeft.Click += OnAlignLeft_Click;
                    menu.Items.Add(itemAlignLeft);
                    #endregion

                    #region AlignCenter
                    var itemAlignCenter = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "AlignCenter").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Editor.AlignCenter().ToImage()
                    };
                    itemAlignCenter.Click += OnAlignCenter_Click;
                    menu.Items.Add(itemAlignCenter);
                    #endregion

                    #region AlignRight 
                    var itemAlignRight = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "AlignRight").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Editor.AlignRight().ToImage()
                    };
                    itemAlignRight.Click += OnAlignRight_Click;
                    menu.Items.Add(itemAlignRight);
                    #endregion

                    menu.Items.Add(new StiMenuItemSeparator());

                    #region AlignTop 
                    var itemAlignTop = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "AlignTop").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Editor.AlignTop().ToImage()
                    };
                    itemAlignTop.Click += OnAlignTop_Click;
                    menu.Items.Add(itemAlignTop);
                    #endregion

                    #region AlignMiddle 
                    var itemAlignMiddle = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "AlignMiddle").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Editor.AlignMiddle().ToImage()
                    };
                    itemAlignMiddle.Click += OnAlignMiddle_Click;
                    menu.Items.Add(itemAlignMiddle);
                    #endregion

                    #region AlignBottom 
                    var itemAlignBottom = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "AlignBottom").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Editor.AlignBottom().ToImage()
                    };
                    itemAlignBottom.Click += OnAlignBottom_Click;
                    menu.Items.Add(itemAlignBottom);
                    #endregion

                    menu.Items.Add(new StiMenuItemSeparator()); 

                    #region CenterHorizontally 
                    var itemCenterHorizontally = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "CenterHorizontally").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Layout.CenterHorizontally().ToImage()
                    };
                    itemCenterHorizontally.Click += OnCenterHorizontally_Click;
                    menu.Items.Add(itemCenterHorizontally);
                    #endregion

                    #region CenterVertically 
                    var itemCenterVertically = new StiMenuItem()
                    {
                        Header = StiLocalization.Get("Toolbars", "CenterVertically").Replace("&", "_"),
                        Icon = StiDesignerWpfImages.Layout.CenterVertically().ToImage()
                    };
                    itemCenterVertically.Click += OnCenterVertically_Click;
                    menu.Items.Add(itemCenterVertically);
                    #endregion
                }

                // Reached only after the guard passes, whether the menu holds one item or nine.
                return menu;
            }
            
            // Null tells the caller that this selection has no Align entry.
            return null;
        }
    }
}
