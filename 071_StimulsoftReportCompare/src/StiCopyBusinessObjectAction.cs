/*
 * Copies a business object from the first report into the second. A top-level object is cloned
 * into report2's dictionary. A nested object is cloned under the object in report2 whose name
 * matches its parent, which FindParentBO finds.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyBusinessObjectAction : StiAction
	{
		#region Methods.StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiCopyBusinessObjectActionDescription");
			}
		}

		/// <summary>
		/// Depth-first name search through the collection and its nested children; returns the
		/// first object whose name equals bo1's, or null.
		/// </summary>
		static StiBusinessObject FindParentBO(StiBusinessObject bo1, StiBusinessObjectsCollection collectionBO2)
		{
			StiBusinessObject boRes = null;

			foreach (StiBusinessObject bo2 in collectionBO2)
			{
				if (bo2.BusinessObjects.Count > 0)
				{
                    if (bo1.Name == bo2.Name)
                        return bo2;

					boRes = FindParentBO(bo1, bo2.BusinessObjects);
					if (boRes != null) return boRes;				
				}

                if (bo1.Name == bo2.Name)
                    return bo2;
			}

			return boRes;
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiBusinessObject bo = element1 as StiBusinessObject;			
			StiBusinessObject parentBusinessObject = bo.ParentBusinessObject;

			// Replaced by the search result whenever a parent exists, so this instance is kept
			// only for top-level objects, where the branch below does not use it.
			StiBusinessObject postBo = new StiBusinessObject();
			if (parentBusinessObject != null)
				postBo = FindParentBO(parentBusinessObject, report2.Dictionary.BusinessObjects);
			
			StiBusinessObject businessObject = bo.Clone() as StiBusinessObject;
			
			// A nested object whose parent has no counterpart in report2 (postBo null) is not
			// added anywhere.
			if (businessObject != null && parentBusinessObject != null && postBo != null)
				postBo.BusinessObjects.Add(businessObject); 

			if (businessObject != null && parentBusinessObject == null)
				report2.Dictionary.BusinessObjects.Add(businessObject);			
		}
		#endregion Methods.StiAction
	}
}
