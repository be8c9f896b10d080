/*
 * Copies a component, or a whole page, from the first report into the second. A page clone is
 * attached to report2 directly. Any other component is cloned into the container in report2 that
 * has the same name and type as its parent in report1. First, the clone's subtree is rewired so
 * each child points at its new parent, page and report. Clones and data bands that refer to
 * containers are redirected to same-named containers in report2.
 */
#region Using
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Components;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyComponentAction : StiAction
	{
		#region Properties
		public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Copy");
			}
		}

		public override string Description
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "StiCopyComponentActionDescription");
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the first component in the report with the same name and exact type, cast to
		/// StiContainer; returns null if none matches or the match is not a container.
		/// </summary>
		private StiContainer FindContainer(StiComponent component, StiReport report)
		{	
			foreach (StiComponent comp in report.GetComponents())
			{	
				if (comp.Name == component.Name && comp.GetType() == component.GetType())
					return comp as StiContainer;
			}
			return null;
		}

		/// <summary>
		/// Recursively sets Parent, Report and Page on every descendant so the cloned tree belongs
		/// to its new location; a container's own fields are set before its children are visited.
		/// </summary>
		private void CorrectParentPageReport(StiContainer container, StiPage page, StiReport report)
		{
			foreach (StiComponent comp in container.Components)
			{
				if (comp is StiContainer)
				{
					comp.Parent = container;
					comp.Report = report;
					comp.Page = page;
					this.CorrectParentPageReport((StiContainer)comp, page, report);
				}
				else 			
				{
					comp.Parent = container;
					comp.Report = report;
					comp.Page = page;
				}
			}
			return;
		}

		/// <summary>
		/// Checks the container itself, then each component its GetComponents returns.
		/// </summary>
		private void CheckClonesAndDataBands(StiContainer container, StiReport report1, StiReport report2)
		{
			CheckCloneAndDataBand(container, report1, report2);
			
			foreach (StiComponent comp in container.GetComponents())
			{
				CheckCloneAndDataBand(comp, report1, report2);
			}
		}

		private void CheckCloneAndDataBand(StiComponent component, StiReport report1, StiReport report2)
		{
			// A StiClone that points at a container is re-pointed to the same-named container in
			// report2; if none is found, the reference is left as is.
			if (component.GetType().Name == "StiClone")
			{
				StiClone clone = component as StiClone;
				StiContainer container = clone.Container;
				
				if (container != null)
				{
					StiContainer containerR = this.FindContainer(container, report2);					
					if (containerR != null)
					{
						clone.Container = containerR;
						return;
					}					
				}
			}

			// For a data band, the master is read from the same-named band in report1, and the
			// copy is linked to the same-named master in report2 when one exists.
			if (component.GetType().Name == "StiDataBand")
			{
				StiDataBand dataBand = component as StiDataBand;
				StiComponent cont = FindContainer(dataBand, report1) as StiDataBand;
				StiComponent masterCont = ((StiDataBand)cont).MasterComponent;
				if (masterCont != null)
				{
					StiContainer contR = FindContainer(masterCont, report2);
					if (contR != null) 
						dataBand.MasterComponent = contR;					
				}
			}
		}
		
		private void AddComponentInContainer(StiComponent component, StiContainer container)
		{
			// The clone is what gets inserted, so report1 keeps its own component; only containers
			// need their subtree rewired first.
			StiComponent sourceComponent = component.Clone() as StiComponent;
			sourceComponent.Page = container.Page;
			
			if (component is StiContainer)
			{						
				this.CorrectParentPageReport((StiContainer)sourceComponent, container.Page, container.Report);					
				this.CheckClonesAndDataBands((StiContainer)sourceComponent, component.Report, container.Report);									
			}

			container.Components.Add(sourceComponent);
			return;
		}
		#endregion           
		
		#region Methods.StiAction
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);
			
			StiComponent component1 = element1 as StiComponent;
			StiComponent component2 = component1.Clone() as StiComponent;

			// Pages have no parent container to look up, so they go straight into report2's page
			// list.
			if (component1 is StiPage)
			{
				StiPage page = component2 as StiPage;
                page.Report = report2;
				this.CorrectParentPageReport(page, page, report2);
				this.CheckClonesAndDataBands(page, report1, report2);
				report2.Pages.Add(page);			
				return;
			}

			StiContainer container = this.FindContainer(component1.Parent, report2);
			this.AddComponentInContainer (component1, container);
		}
		#endregion	
	
		#region Constructors
		public StiCopyComponentAction()
		{
			this.Enabled = true;
		}

		public StiCopyComponentAction(bool enable, string comment)
		{
			this.Enabled = enable;
			this.Comment = comment;
		}
		#endregion
	}
}
