/*
 * Builds a popup menu listing the components that can be chosen as the master of the clicked
 * component, plus a "not assigned" entry, and applies the user's choice. OnClick stores the
 * clicked component in masterComponent and gathers candidates from several places: the page, the
 * container above the component's parent, the container hosting a subreport that shows this page,
 * and the parent of a cross data band. It then filters these candidates and adds one menu item for
 * each. The click handlers read masterComponent, so they rely on OnClick having run first. Each
 * handler records an undo step only when the master actually changes, then assigns the new master
 * and refreshes the designer.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;


using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.QuickButtons.Design
{
	public class StiMasterComponentQuickButton : StiQuickButton
	{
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
                return StiReportDesignImages.QuickButtons.MasterComponent();
			}
		}

		public override Image SelectedImage
		{
			get
			{
                return StiReportDesignImages.QuickButtons.MasterComponent_Selected();
			}
		}

		/// <summary>
		/// Target whose master is being edited; set by OnClick and read later by OnSetNull and
		/// OnSetMasterComponent.
		/// </summary>
		private IStiMasterComponent masterComponent;

		private void OnSetNull(object sender, EventArgs e)
		{
			try
			{
                IStiDesignerBase designer = ((StiComponent)masterComponent).Report.Designer;
                // Returns before UndoRedoSave when the master is already unassigned, so no empty
                // undo step is recorded.
                if (masterComponent.MasterComponent == null) return;
                if (designer != null)
                    designer.UndoRedoSave(StiLocalization.Get("FormTitles", "MasterComponentSelectForm"), true);
                masterComponent.MasterComponent = null;
    		    if (designer != null) designer.Refresh();
			}
			catch (Exception exp)
			{
                StiExceptionProvider.Show(exp);
			}
		}

		private void OnSetMasterComponent(object sender, EventArgs e)
		{
			try
			{
                IStiDesignerBase designer = ((StiComponent)masterComponent).Report.Designer;
				ButtonItem btn = sender as StiButtonItemX;
                // Tag holds the candidate component set in OnClick; picking the current master
                // returns before saving undo or refreshing.
                if (masterComponent.MasterComponent == btn.Tag) return;

                if (designer != null)
                    designer.UndoRedoSave(StiLocalization.Get("FormTitles", "MasterComponentSelectForm"), true);

				masterComponent.MasterComponent = btn.Tag as StiComponent;                
                if (designer != null) 
                    designer.Refresh();
			}
			catch (Exception exp)
			{
                StiExceptionProvider.Show(exp);
			}
		}


        #region Events override
        public override void OnClick(System.Windows.Forms.Control control, Point pos, StiComponent component, IStiDesignerBase designer)
		{     
			try
			{
                ButtonItem itemContainer =  ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
				// The context menu belongs to the designer control and is shared, so items left by
				// a previous quick button are removed first.
				itemContainer.SubItems.Clear();
				
				masterComponent = component as IStiMasterComponent;
				// Returns before PopupMenu for components without a master, so no menu is shown.
				if (masterComponent == null) return;

				StiComponentsCollection comps = new StiComponentsCollection();
				comps.AddRange(component.Page.GetComponents());

				// When the component sits inside a container rather than directly on the page, the
				// components of that container's parent are offered too; overlaps with the page
				// list are removed by usedComponents below.
				if (!(component.Parent is StiPage))
					comps.AddRange(component.Parent.Parent.Components);

				#region Add component related with subreport
                // If this page is shown through a subreport, the container of that subreport is
                // offered. For a child band its master band is used instead. For nested panels the
                // loop climbs to the first non-panel ancestor, so a subreport in Panel inside
                // Panel inside a DataBand offers the DataBand.
                StiSubReport subreport = StiSubReport.GetSubReportForPage(component.Page);
				if (subreport != null && subreport.Parent != null)
				{   
					StiContainer parent = subreport.Parent;
					if (parent is StiChildBand)
					{
						StiBand masterBand = ((StiChildBand)parent).GetMaster();
						if (masterBand != null)
							parent = masterBand;
					}
					else if (parent is StiPanel)
					{
						while (parent is StiPanel && parent.Parent != null)
							parent = parent.Parent;
					}

					comps.Add(parent);
				}
				#endregion

				#region CrossTab Band
				if (component is StiCrossDataBand)
					comps.Add(component.Parent);
				#endregion

				#region Clear Content
				ButtonItem btnClear = new StiButtonItemX();
                btnClear.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
                btnClear.Image = StiIconDrawer.GetCloseImage(16);
				// Checked only when no master is assigned, mirroring the Checked test on the
				// candidate items below.
				btnClear.Checked = masterComponent.MasterComponent == null;
				btnClear.Click += new EventHandler(OnSetNull);
				itemContainer.SubItems.Add(btnClear);
				#endregion

				int formatIndex = 0;
                var usedComponents = new Hashtable();
				foreach (StiComponent comp in comps)
				{					
					// Skips the component itself and any component whose master is already this
					// component, so two components cannot name each other directly.
					if ((comp is IStiMasterComponent) && comp != component && (comp as IStiMasterComponent).MasterComponent != component)
						//weed out StiEmptyBand
						if (!(comp is StiEmptyBand) && usedComponents[comp] == null)
						{
                            usedComponents[comp] = comp;

							//set image
						    Image image = StiReportImages.GetToolboxImage(comp.GetType().Name);
							// Falls back to the generic component bitmap when no toolbox image
							// exists for the type name.
							if (image == null)
								image = Stimulsoft.Base.Services.StiServiceBitmapAttribute.GetImage(typeof(StiComponent), false);

							ButtonItem btn = new StiButtonItemX();
							btn.Image = image;
							// Only the first candidate starts a group, separating the candidates
							// from the "not assigned" entry.
							btn.BeginGroup = formatIndex == 0;
							btn.Tag = comp;
							btn.Text = comp.ToString();
							btn.Checked = comp == ((IStiMasterComponent)component).MasterComponent;
							btn.Click += new EventHandler(OnSetMasterComponent);
							itemContainer.SubItems.Add(btn);							
							formatIndex++;
						}
				}
	
				// pos is relative to control and is converted to screen coordinates for the popup.
				itemContainer.PopupMenu(control.PointToScreen(pos));

			}
			catch (Exception exp)
			{
                StiExceptionProvider.Show(exp);
			}
		}
        #endregion
    }
}
