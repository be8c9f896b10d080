/*
 * Adds an "Align" submenu to the designer's context menu when a selection exists, its first entry
 * is not the page itself, and the designer is not running in web mode. The submenu always holds
 * Align to Grid. The six edge and middle alignments and the two centering commands are added only
 * when two or more components are selected. CreateMenuItem stores the designer before wiring the
 * click handlers, and each handler resolves the layout toolbar service for that designer and
 * forwards to the matching Invoke method. GetService scans the configured context tool services
 * for the registered instance of this exact class.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dialogs.Design;
#endregion

namespace Stimulsoft.Report.Design.ContextTools
{
    /// <summary>
    /// Defines the Align ContextTool service class.
    /// </summary>
    public class StiAlignCTService : StiCTService
    {
        #region Properties.override
        /// <summary>
        /// Gets a value indicating what kind of page this tool is designed for.
        /// </summary>
        public override StiPageType PageType
        {
            get
            {
                // All means this tool is offered on every kind of page, so no page-type filter
                // hides the Align submenu.
                return StiPageType.All;
            }
        }		

        /// <summary>
        /// Gets a value indicating the category of the tool's service group.
        /// </summary>
        public override string GroupCategory
        {
            get
            {
                // Places this tool in the layout group alongside the other layout context tools.
                return "Layout";
            }
        }

        /// <summary>
        /// Gets a value indicating the position of the tool's service group.
        /// </summary>
        public override int Position
        {
            get
            {
                return 31;	//Align menu item
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each click handler fetches the layout toolbar service on every call instead of caching
        /// it. It uses the designer field assigned in CreateMenuItem, so that method must have run
        /// before any of these handlers fire.
        /// </summary>
        private void OnAlignToGrid_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            // This is the only command reachable with a single selected component; the handlers
            // below are wired only when two or more components are selected.
            service.InvokeAlignToGrid();
        }

        private void OnAlignLeft_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeAlignLeft();
        }

        private void OnAlignCenter_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeAlignCenter();
        }

        private void OnAlignRight_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeAlignRight();
        }

        private void OnAlignTop_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeAlignTop();
        }

        private void OnAlignMiddle_Click(object sender, EventArgs e)
        {            
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeAlignMiddle();
        }

        private void OnAlignBottom_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeAlignBottom();
        }

        /// <summary>
        /// Wired to the last item of the submenu, after Center Horizontally, and drawn with image
        /// index 8.
        /// </summary>
        private void OnCenterVertically_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeCenterVertically();
        }

        /// <summary>
        /// Wired to the second-to-last item of the submenu and drawn with image index 7.
        /// </summary>
        private void OnCenterHorizontally_Click(object sender, EventArgs e)
        {
            var service = StiLayoutToolbarService.GetService(designer);
            service.InvokeCenterHorizontally();
        }

        /// <summary>
        /// Returns the type of the tool service interface. If it is null the ContextTool may be always active.
        /// </summary>
        public override Type GetInterfaceType()
        {
            // Returning null means no required interface, so by the base contract the tool can
            // stay active. The selection checks happen inside CreateMenuItem instead.
            return null;
        }

        /// <summary>
        /// Returns the context tool service.
        /// </summary>
        /// <returns>The context tool service.</returns>
        public static StiAlignCTService GetService()
        {
            // The scan below compares exact runtime types, so a registered subclass of this
            // service would not match.
            var services = StiConfig.Services.GetServices(typeof(StiCTService), false);
            foreach (StiCTService service in services)
            {
                // The first service whose type is exactly StiAlignCTService is returned. If the
                // list holds none, the method falls through and yields null, so callers must
                // handle a null result.
                if (service.GetType() == typeof(StiAlignCTService))   
                    return service as StiAlignCTService;
            }

            return null;
        }

        /// <summary>
        /// Creates the menu items of the Context Service.
        /// </summary>
        /// <param name="designer">Designer.</param>
        public override void CreateMenuItem(StiDesigner designer)
        {
            // The designer is kept in the inherited field so the click handlers, which run later,
            // can find the layout toolbar service for it.
            this.designer = designer;
            // Three conditions gate the whole submenu: at least one selected component, a first
            // selected entry that is not a StiPage, and a non-web configuration. For example, a
            // selection whose first entry is the page adds nothing to the context menu.
            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage) && !StiConfig.IsWeb)
            {
                #region Create images
                // The order of these images is the index contract used below: 0 grid, 1 to 3 left,
                // center and right, 4 to 6 top, middle and bottom, 7 center horizontally, and 8
                // center vertically. Inserting or removing an image shifts every later index.
                var images = new ImageList();
                images.ColorDepth = ColorDepth.Depth32Bit;
                images.ImageSize = new Size(16, 16);
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignToGrid.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignLeft.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignCenter.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignRight.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignTop.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignMiddle.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.AlignBottom.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.CenterHorizontally.bmp"));
                images.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Layout.CenterVertically.bmp"));
                #endregion

                // The parent item has no click handler and only hosts the commands. It is appended
                // to the end of whatever the designer's context menu already contains.
                var miEditor = new MenuItem(StiLocalization.Get("Toolbars", "Align"));
                designer.cmDesigner.MenuItems.Add(miEditor);
                // Every item, including the parent and the separators, is registered with the
                // designer's menu provider. Only the command items also pass the image list and an
                // index.
                StiMenuProvider.AddMenuProviderToMenuItem(miEditor, designer.MenuProvider);

                var miAlignToGrid = new MenuItem(StiLocalization.Get("Toolbars", "AlignToGrid"), OnAlignToGrid_Click);
                miEditor.MenuItems.Add(miAlignToGrid);
                StiMenuProvider.AddMenuProviderToMenuItem(miAlignToGrid, designer.MenuProvider, images, 0);

                // Aligning to other components needs at least two of them; with exactly one
                // selected, the submenu holds only Align to Grid.
                if (designer.SelectedComponentsOnPage.Count > 1)
                {
                    // A caption of "-" is the WinForms MenuItem convention for a separator line.
                    // The three separators split the horizontal alignments, the vertical
                    // alignments and the centering commands.
                    var miSeparator1 = new MenuItem("-");
                    miEditor.MenuItems.Add(miSeparator1);
                    StiMenuProvider.AddMenuProviderToMenuItem(miSeparator1, designer.MenuProvider);

                    var miAlignLeft = new MenuItem(StiLocalization.Get("Toolbars", "AlignLeft"), OnAlignLeft_Click);
                    miEditor.MenuItems.Add(miAlignLeft);
                    StiMenuProvider.AddMenuProviderToMenuItem(miAlignLeft, designer.MenuProvider, images, 1);

                    var miAlignCenter = new MenuItem(StiLocalization.Get("Toolbars", "AlignCenter"), OnAlignCenter_Click);
                    miEditor.MenuItems.Add(miAlignCenter);
                    StiMenuProvider.AddMenuProviderToMenuItem(miAlignCenter, designer.MenuProvider, images, 2);

                    var miAlignRight = new MenuItem(StiLocalization.Get("Toolbars", "AlignRight"), OnAlignRight_Click);
                    miEditor.MenuItems.Add(miAlignRight);
                    StiMenuProvider.AddMenuProviderToMenuItem(miAlignRight, designer.MenuProvider, images, 3);

                    var miSeparator2 = new MenuItem("-");
                    miEditor.MenuItems.Add(miSeparator2);
                    StiMenuProvider.AddMenuProviderToMenuItem(miSeparator2, designer.MenuProvider);

                    var miAlignTop = new MenuItem(StiLocalization.Get("Toolbars", "AlignTop"), OnAlignTop_Click);
                    miEditor.MenuItems.Add(miAlignTop);
                    StiMenuProvider.AddMenuProviderToMenuItem(miAlignTop, designer.MenuProvider, images, 4);

                    var miAlignMiddle = new MenuItem(StiLocalization.Get("Toolbars", "AlignMiddle"), OnAlignMiddle_Click);
                    miEditor.MenuItems.Add(miAlignMiddle);
                    StiMenuProvider.AddMenuProviderToMenuItem(miAlignMiddle, designer.MenuProvider, images, 5);

                    var miAlignBottom = new MenuItem(StiLocalization.Get("Toolbars", "AlignBottom"), OnAlignBottom_Click);
                    miEditor.MenuItems.Add(miAlignBottom);
                    StiMenuProvider.AddMenuProviderToMenuItem(miAlignBottom, designer.MenuProvider, images, 6);

                    var miSeparator3 = new MenuItem("-");
                    miEditor.MenuItems.Add(miSeparator3);
                    StiMenuProvider.AddMenuProviderToMenuItem(miSeparator3, designer.MenuProvider);

                    // Center Horizontally is listed before Center Vertically, matching image
                    // indices 7 and 8.
                    var miCenterHorizontally = new MenuItem(StiLocalization.Get("Toolbars", "CenterHorizontally"), OnCenterHorizontally_Click);
                    miEditor.MenuItems.Add(miCenterHorizontally);
                    StiMenuProvider.AddMenuProviderToMenuItem(miCenterHorizontally, designer.MenuProvider, images, 7);

                    var miCenterVertically = new MenuItem(StiLocalization.Get("Toolbars", "CenterVertically"), OnCenterVertically_Click);
                    miEditor.MenuItems.Add(miCenterVertically);
                    StiMenuProvider.AddMenuProviderToMenuItem(miCenterVertically, designer.MenuProvider, images, 8);
                }
            }
        }
        #endregion
    }
}
