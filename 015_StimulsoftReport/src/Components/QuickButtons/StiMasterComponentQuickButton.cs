/*
 * Toolbar quick button that lets the user pick, from a context menu, which component acts as the
 * master of the clicked component. OnClick gathers candidates from the page, the parent's parent,
 * a subreport's parent and, for a cross data band, its parent. The menu has a header at index 0, a
 * "not assigned" item at 1 and a separator at 2, and candidates start at index 3. Each candidate's
 * menu position minus 3 is its position in datas. Both handlers return early when nothing would
 * change; otherwise they save an undo step, assign the master and refresh the designer.
 */
#region Using
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Components.QuickButtons
{
	public class StiMasterComponentQuickButton : StiQuickButton
	{
        #region Methods
        #region Event handlers
        /// <summary>
        /// Returns early when no master is set, so no undo step is recorded for a change that does
        /// nothing.
        /// </summary>
        private void OnSetNull(object sender, EventArgs e)
        {
            StiDesigner designer = ((StiComponent)masterComponent).Report.Designer;

            if (masterComponent.MasterComponent == null) return;

            if (designer != null)
                designer.UndoRedoSave(StiLocalization.Get("FormTitles", "MasterComponentSelectForm"));

            masterComponent.MasterComponent = null;

            if (designer != null)
                designer.Refresh();
        }

        private void OnSetMasterComponent(object sender, EventArgs e)
        {
            StiDesigner designer = ((StiComponent)masterComponent).Report.Designer;
            MenuItem menuItem = sender as MenuItem;
            // The first candidate sits at menu index 3, so an item at index 4 maps to datas[1].
            int index = menuItem.Parent.MenuItems.IndexOf(menuItem) - 3;

            if (masterComponent.MasterComponent == datas[index]) return;

            if (designer != null)
                designer.UndoRedoSave(StiLocalization.Get("FormTitles", "MasterComponentSelectForm"));

            // The undo state is saved just before the assignment, so undo restores the previous
            // master.
            masterComponent.MasterComponent = datas[index] as StiComponent;

            if (designer != null)
                designer.Refresh();
        }
        #endregion

        public override void OnClick(Control control, Point pos, StiComponent component, StiDesigner designer)
		{
            ContextMenu menu = new ContextMenu();
            masterComponent = component as IStiMasterComponent;
            if (masterComponent != null)
            {
                StiComponentsCollection comps = new StiComponentsCollection();
                comps.AddRange(component.Page.GetComponents());
                // For a component that is not placed directly on the page, the components of its
                // parent's parent are also offered.
                if (!(component.Parent is StiPage))
                    comps.AddRange(component.Parent.Parent.Components);

                StiSubReport subReport = StiSubReport.GetSubReportForPage(component.Page);
                if (subReport != null && subReport.Parent != null)
                    comps.Add(subReport.Parent);

                if (component is StiCrossDataBand)
                    comps.Add(component.Parent);

                menu.MenuItems.Add("--" + component.ToString() + " - " + StiLocalization.Get("FormTitles", "MasterComponentSelectForm") + "--");
                menu.MenuItems.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]", new EventHandler(this.OnSetNull));
                menu.MenuItems.Add("-");
                if (masterComponent.MasterComponent == null)
                    menu.MenuItems[1].Checked = true;

                datas = new ArrayList();
                // Holds the menu index of the next candidate, starting after the three fixed
                // items, so the current master's item can be checked.
                int count = 3;
                foreach (StiComponent comp in comps)
                {
                    // A component cannot be its own master, and empty bands are never offered.
                    if (comp is IStiMasterComponent && comp != component && !(comp is StiEmptyBand))
                    {
                        datas.Add(comp);
                        menu.MenuItems.Add(comp.Name, new EventHandler(this.OnSetMasterComponent));
                        if (comp == ((IStiMasterComponent)component).MasterComponent)
                            menu.MenuItems[count].Checked = true;

                        count++;
                    }
                }

                AddMenuClose(menu);
                // When the menu has exactly five items, the item at index 3, the first one after
                // the separator, is removed.
                if (menu.MenuItems.Count == 5)
                    menu.MenuItems.RemoveAt(3);

                StiMenuProvider provider = new StiMenuProvider();
                StiMenuProvider.AddMenuProviderToMenu(menu, provider);
                menu.Show(control, pos);
            }
		}

        /// <summary>
        /// In web mode or without full trust the images are never loaded, so Image and
        /// SelectedImage return null.
        /// </summary>
        static StiMasterComponentQuickButton()
        {
            if (StiConfig.IsWeb || !StiOptions.Engine.FullTrust)
                return;

            image = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.MasterComponent.gif");
            selectedImage = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.MasterComponent_Selected.gif");
        }
        #endregion

        #region Properties
        public override string Name
		{
			get
			{
				return StiLocalization.Get("PropertyMain", "MasterComponent");
			}
        }

        public override Image Image
        {
            get
            {
                return image;
            }
        }

        public override Image SelectedImage
        {
            get
            {
                return selectedImage;
            }
        }
        #endregion

        #region Fields
        private static Image image;
        private static Image selectedImage;
        /// <summary>
        /// Both fields are set by OnClick and read later by the menu handlers, which therefore act
        /// on the component from the latest OnClick.
        /// </summary>
        private IStiMasterComponent masterComponent = null;
        private ArrayList datas = null;
        #endregion
    }
}
