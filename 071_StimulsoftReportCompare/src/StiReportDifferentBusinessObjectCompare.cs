/*
 * Finds business objects that exist in one report's dictionary but not in the other's, matching by
 * name alone at any nesting depth, and turns each into a high-status comparison entry with
 * copy-all, copy and delete actions. ProcessCompare runs the scan twice with the reports swapped,
 * so entries from both directions end up in one list. In each entry, Report1 is the report that
 * owns the object and Report2 is the one that lacks it. DifferentBusinessObjects handles top-level
 * objects and passes nested collections to BuildListBO, which recurses down the tree. Both rely on
 * the recursive FindBO for lookups.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Compare
{
    public class StiReportDifferentBusinessObjectCompare : StiReportCompare
    {
        #region Properties
        /// <summary>
        /// Element1 holds the business object the entry was built for; the cast yields null if
        /// Element1 holds something else.
        /// </summary>
        private StiBusinessObject BusinessObject
        {
            get
            {
                return this.Element1 as StiBusinessObject;
            }
        }
        #endregion

        #region Methods.Override

        public override string ShortMessage
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentBusinessObjectCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Fills the localized template with the object's name and a label for the report
                // that lacks it: that report file's entry in StiCompare.ReportsKeys if there is
                // one, otherwise the report name.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentBusinessObjectCompareLong"),
                    this.BusinessObject.Name,
                    StiCompare.ReportsKeys.ContainsKey(this.Report2.ReportFile) ? StiCompare.ReportsKeys[this.Report2.ReportFile] : this.Report2.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ReportDifferentBusinessObject;
            }
        }

        public override string Comment
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentBusinessObjectCompareComment");
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.High;
            }
        }
        #endregion

        /// <summary>
        /// Depth-first search of collectionBo2 and all nested collections for any object whose name
        /// equals bo1's. Type, parent and contents are not compared, so an object nested under A in
        /// one report matches a top-level object of the same name in the other. Returns true at the
        /// first hit and false for an empty collection.
        /// </summary>
        private static bool FindBO(StiBusinessObject bo1, StiBusinessObjectsCollection collectionBo2)
        {

            foreach (StiBusinessObject b in collectionBo2)
            {
                // Objects with children are name-checked first and then searched into, while
                // leaves get only the name check, so every node ends up tested.
                if(b.BusinessObjects.Count>0)
                {
                    if (bo1.Name == b.Name)
                    {
                        return true;
                    }
                    if(FindBO(bo1, b.BusinessObjects))
                    {
                        return true;
                    }
                }
                else if (bo1.Name == b.Name)
                {
                    return true;
                }
            }
            return false;
            
        }

        /// <summary>
        /// Builds entries for business objects in report1 that report2 lacks. Top-level objects are
        /// checked against report2's whole tree. Their children go to BuildListBO whether or not
        /// the parent was found, so the scan reaches every depth.
        /// </summary>
        private static List<StiCompare> DifferentBusinessObjects(StiReport report1, StiReport report2)
        {
            
            StiBusinessObjectsCollection collectionBusinessObject1 = report1.Dictionary.BusinessObjects;
            List<StiCompare> differentBusinessObject = new List<StiCompare>();

            #region Build List
            foreach (StiBusinessObject bo1 in collectionBusinessObject1)
            {
                if(bo1.BusinessObjects.Count>0)
                {
                    if (!FindBO(bo1, report2.Dictionary.BusinessObjects))
                    {
                        StiReportDifferentBusinessObjectCompare compare = new StiReportDifferentBusinessObjectCompare()
                        {
                            Element1 = bo1,
                            Report1 = report1,
                            Report2 = report2
                        };

                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyBusinessObjectAction());
                        compare.Actions.Add(new StiDeleteBusinessObjectAction());
                        differentBusinessObject.Add(compare);
                    }
                    // Descends even when bo1 was just reported missing; BuildListBO then
                    // suppresses children whose parent is also missing.
                    differentBusinessObject.AddRange(BuildListBO(bo1.BusinessObjects,report1,report2));
                }
                else
                {
                    // Leaf objects get the same missing-object entry but need no further descent.
                    if (!FindBO(bo1, report2.Dictionary.BusinessObjects))
                    {
                        StiReportDifferentBusinessObjectCompare compare = new StiReportDifferentBusinessObjectCompare()
                        {
                            Element1 = bo1,
                            Report1 = report1,
                            Report2 = report2
                        };

                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyBusinessObjectAction());
                        compare.Actions.Add(new StiDeleteBusinessObjectAction());
                        differentBusinessObject.Add(compare);
                    }
                }

            }
            #endregion

            return differentBusinessObject;

        }

        /// <summary>
        /// Recursive counterpart for nested collections. An object is reported only when it is
        /// missing from report2 and its parent is present there, so a missing subtree yields one
        /// entry for its highest missing node. Example: report1 has A containing B, and report2 has
        /// only A. A is found, so it gets no entry; B is missing while its parent A is found, so B
        /// gets one entry. If report2 lacked A as well, only A would be reported and B would be
        /// skipped.
        /// </summary>
        private static List<StiCompare> BuildListBO(StiBusinessObjectsCollection collectionBO1,StiReport report1,StiReport report2)
        {
            List<StiCompare> differentBusinessObject = new List<StiCompare>();
            foreach (StiBusinessObject bo1 in collectionBO1)
            {
                if(bo1.BusinessObjects.Count>0)
                {
                    if (!FindBO(bo1, report2.Dictionary.BusinessObjects) && FindBO(bo1.ParentBusinessObject, report2.Dictionary.BusinessObjects))
                    {
                        StiReportDifferentBusinessObjectCompare compare = new StiReportDifferentBusinessObjectCompare()
                        {
                            Element1 = bo1,
                            Report1 = report1,
                            Report2 = report2
                        };

                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyBusinessObjectAction());
                        compare.Actions.Add(new StiDeleteBusinessObjectAction());
                        differentBusinessObject.Add(compare);
                    }
                    // Descends regardless of the outcome above, so deeper nodes are still checked
                    // against their own parents.
                    differentBusinessObject.AddRange(BuildListBO(bo1.BusinessObjects,report1,report2));
                }
                else
                {
                    if (!FindBO(bo1, report2.Dictionary.BusinessObjects) && FindBO(bo1.ParentBusinessObject, report2.Dictionary.BusinessObjects))
                    {
                        StiReportDifferentBusinessObjectCompare compare = new StiReportDifferentBusinessObjectCompare()
                        {
                            Element1 = bo1,
                            Report1 = report1,
                            Report2 = report2
                        };

                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyBusinessObjectAction());
                        compare.Actions.Add(new StiDeleteBusinessObjectAction());
                        differentBusinessObject.Add(compare);
                    }
                }
            }

            return differentBusinessObject;
        }

        /// <summary>
        /// Runs the scan in both directions and concatenates the results: objects only in report1
        /// first, then objects only in report2. The returned object is a List&lt;StiCompare&gt;.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Compare business object
            List<StiCompare> compareList = new List<StiCompare>();
            compareList.AddRange(DifferentBusinessObjects(report1, report2));
            compareList.AddRange(DifferentBusinessObjects(report2, report1));
            #endregion

            return compareList;
        }
    }
}
