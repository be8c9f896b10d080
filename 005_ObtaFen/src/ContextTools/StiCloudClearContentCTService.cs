/*
 * Adds a clear-contents button to the top panel of the designer's context menu when the selection
 * contains a text component. CreateTopMenuButton stores the designer and builds the button. Its
 * Click handler closes the menu held in the button's Tag, saves an undo point and clears the
 * current page.
 */
using System;

using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public class StiCloudClearContentCTService : StiCloudCTService
    {
		#region Properties
		public override StiPageType PageType
		{
			get
			{
                return StiPageType.PrintLandscape;
			}
		}

        /// <summary>
        /// True sends this service's control to the top button row instead of the menu body.
        /// </summary>
        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Tools;
            }
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiText);
        }

        public override RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;
            var comps = designer.GetSelected();

            StiComponent baseComponent = null;
            // The button needs only one IStiText among the selected components. The loop stops at
            // the first match, and if there is none the method returns null, so no button appears.
            foreach (StiComponent comp in comps)
            {
                if (comp is IStiText)
                {
                    baseComponent = comp;
                    break;
                }
            }

            if (baseComponent != null)
            {
                var btnClearContents = new RibbonSmallButton
                {
                    MinWidth = 22,
                    Width = 22,
                    Height = 22,
                    Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Editor.ClearContent()),
                    ToolTip = StiLocalization.Get("MainMenu", "menuEditClearContents").Replace("&", "_")
                };
                btnClearContents.Click += ButtonClearContents_Click;

                return btnClearContents;
            }

            return null;
        }

        private void ButtonClearContents_Click(object sender, EventArgs e)
        {
            var button = (RibbonSmallButton)sender;
            // The context menu helper puts the owning menu in the button's Tag before showing it,
            // which lets the handler close it here.
            var menu = (CloudContextMenu)button.Tag;

            menu.IsOpen = false;

            // The undo point is saved before the page changes, so the clear can be undone in one
            // step.
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            designer.Report.GetCurrentPage().ClearContents();
            designer.Refresh();
        }
        #endregion
    }
}
