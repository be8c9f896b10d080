/*
 * Copies a business-object column from the first report into the business object of the same name
 * in the second report. Invoke clones the column and searches report2's top-level business
 * objects, and through GetBusinesObject their nested children, for the column owner's name. The
 * clone is added to the match.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyBusinessDataColumnActions : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiCopyBusinessDataColumnActionsDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataColumn dataColumnSource = element1 as StiDataColumn;
			StiDataColumn dataColumnDest = dataColumnSource.Clone() as StiDataColumn;

			StiBusinessObject boSrc = dataColumnSource.BusinessObject;
		    
            // Fallback target: if no name matches, the clone is added to this new object, which is
            // not in report2's dictionary.
            StiBusinessObject postBo = new StiBusinessObject();

			foreach (StiBusinessObject bo in report2.Dictionary.BusinessObjects)
			{
				// A top-level object with children is compared by name and then searched
				// recursively; an object without children is only compared by name below.
				if (bo.BusinessObjects.Count > 0)
				{
                    if (bo.Name == boSrc.Name)
                    {
                        postBo = bo;
                        break;
                    }
                    StiBusinessObject foundBo = GetBusinesObject(boSrc, bo.BusinessObjects);
                    if (foundBo != null)
                    {
                        postBo = foundBo;
                        break;
                    }
				}

			    if (bo.Name != boSrc.Name) continue;
			    postBo = bo;
			    break;
			}

			postBo.Columns.Add(dataColumnDest);
		}

		/// <summary>
		/// Depth-first search of a collection and all nested collections for the first business
		/// object named like bo1; returns null when none matches. Example: with A holding B holding
		/// C, looking for C checks A, descends into B, then returns C.
		/// </summary>
		private static StiBusinessObject GetBusinesObject(StiBusinessObject bo1, StiBusinessObjectsCollection collectionBO2)
		{
			StiBusinessObject boRes = null;

			foreach (StiBusinessObject bo2 in collectionBO2)
			{
				if (bo2.BusinessObjects.Count > 0)
				{
                    if (bo2.Name == bo1.Name)
                    {
                        boRes = bo2;
                        break;
                    }

                    boRes = GetBusinesObject(bo1, bo2.BusinessObjects);
				    if (boRes != null) break;
				}

			    if (bo2.Name != bo1.Name) continue;
			    boRes = bo2;
			    break;
			}

            return boRes;
		}
		#endregion Methods.StiAction
	}
}
