/*
 * Finds report components present in one report but not the other, matching by name and exact
 * runtime type, and wraps each in a high-status comparison entry. ProcessCompare scans in both
 * directions, and DifferentComponent decides which components are reported. For a missing
 * container, CheckAddCopyAction looks for clones and data bands whose master component would be
 * left behind, and a hit changes which actions are offered. FindComponent and
 * FindComponentInContainer are the shared lookups.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Compare
{
    public class StiReportDifferentComponentsCompare : StiReportCompare
    {
        #region Properties
        /// <summary>
        /// Element1 holds the component the entry was built for; null if it is not a StiComponent.
        /// </summary>
        private StiComponent Component
        {
            get
            {
                return this.Element1 as StiComponent;
            }
        }

        private StiReport Report
        {
            get
            {
                return this.Element2 as StiReport;
            }
        }       
        #endregion

        #region Methods.Override
        public override string ShortMessage
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentComponentsCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // The report label is the StiCompare.ReportsKeys entry for the file of the report
                // lacking the component, falling back to its report name.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentComponentsCompareLong"),
                    this.Component.Name,
                    StiCompare.ReportsKeys.ContainsKey(this.Report2.ReportFile) ? StiCompare.ReportsKeys[this.Report2.ReportFile] : this.Report2.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ReportDifferentComponents;
            }
        }

        public override string Comment
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentComponentsCompareComment");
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
        /// Linear search of report2.GetComponents() for a component with the same name and the same
        /// runtime type; a same-named component of another class counts as absent.
        /// </summary>
        private static bool FindComponent(StiComponent component1, StiReport report2)
        {
            foreach (StiComponent c in report2.GetComponents())
            {
                if ((component1.Name == c.Name) && (component1.GetType() == c.GetType()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same match rule, restricted to the components returned by the container's
        /// GetComponents().
        /// </summary>
        private static bool FindComponentInContainer(StiComponent component, StiContainer container)
        {
            foreach (StiComponent c in container.GetComponents())
            {
                if (c.Name == component.Name && (c.GetType() == component.GetType()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when component1 needs no warning, otherwise the concatenated localized
        /// warnings. Only containers are examined: each component in the container's list, plus the
        /// container itself, is checked. A clone or data band is flagged when its master (the
        /// clone's Container, the data band's MasterComponent) is set, absent from report2 and not
        /// within this container. Appending to the null start with += gives just the appended text.
        /// </summary>
        private static string CheckAddCopyAction(StiComponent component1, StiReport report2)
        {
            string message = null;
            if (component1 is StiContainer)
            {
                StiContainer container = component1 as StiContainer;
                List<StiComponent> comps = container.GetComponentsList();
                // The container is added to its own list so that a container which is itself a
                // clone or data band is checked too.
                comps.Add(component1);
                foreach (StiComponent comp in comps)
                {
                    if (comp is StiClone)
                    {
                        StiComponent masterComponent = ((StiClone)comp).Container;
                        if (masterComponent != null && !FindComponent(masterComponent, report2) &&
                            !FindComponentInContainer(masterComponent, container))
                        {
                            message += string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentComponentsCompareMessag1"), comp.Name, masterComponent.Name);
                        }
                    }
                    else if (comp is StiDataBand)
                    {
                        StiComponent masterComponent = ((StiDataBand)comp).MasterComponent;
                        if (masterComponent != null && !FindComponent(masterComponent, report2) &&
                            !FindComponentInContainer(masterComponent, container))
                        {
                            message += string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentComponentsCompareMessag2"), comp.Name, masterComponent.Name);
                        }
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Builds entries for components of report1 missing from report2. A non-page component is
        /// reported only when its parent exists in report2, so a missing panel produces one entry
        /// and its children none. Pages skip that test and are reported whenever missing. Example:
        /// Panel1 on Page1 holds DataBand1, whose master DataBand0 sits on Page1 outside the panel.
        /// If report2 has Page1 but neither Panel1 nor DataBand0, Panel1 is reported with a warning
        /// about DataBand1.
        /// </summary>
        private static List<StiCompare> DifferentComponent(StiReport report1, StiReport report2)
        {
            #region Different component in report1.
            StiComponentsCollection coll1 = report1.GetComponents();
            List<StiCompare> differentComponent = new List<StiCompare>();

            foreach (StiComponent c1 in coll1)
            {
                if (!(c1 is StiPage) && !FindComponent(c1, report2) && FindComponent(c1.Parent, report2))
                {
                    StiReportDifferentComponentsCompare compare = new StiReportDifferentComponentsCompare()
                    {
                        Element1 = c1,
                        Report1 = report1,
                        Report2 = report2
                    };

                    // With no warning, copy-all and a plain copy action are offered. With a
                    // warning, only a copy action built with false and the message is added, and
                    // copy-all is left out.
                    string message = CheckAddCopyAction(c1, report2);
                    if(message == null)
                    {
                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyComponentAction());
                    }
                    else
                    {
                        compare.Actions.Add(new StiCopyComponentAction(false, message));
                    }

                    // The delete action is added in every case.
                    compare.Actions.Add(new StiDeleteComponentAction());
                    differentComponent.Add(compare);
                }
                else if ((c1 is StiPage) && !FindComponent(c1, report2))
                {
                    StiReportDifferentComponentsCompare compare = new StiReportDifferentComponentsCompare()
                    {
                        Element1 = c1,
                        Report1 = report1,
                        Report2 = report2
                    };

                    // Pages take the same action logic as other components, only without the
                    // parent check.
                    string message = CheckAddCopyAction(c1, report2);
                    if (message == null)
                    {
                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyComponentAction());
                    }
                    else
                    {
                        compare.Actions.Add(new StiCopyComponentAction(false, message));
                    }

                    compare.Actions.Add(new StiDeleteComponentAction());
                    differentComponent.Add(compare);
                }
            }
            #endregion

            return differentComponent;
        }

        /// <summary>
        /// Concatenates the report1-only components, followed by the report2-only ones.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Comare different component
            List<StiCompare> compareList = new List<StiCompare>();
            List<StiCompare> compare1 = DifferentComponent(report1, report2);
            compareList.AddRange(compare1);

            List<StiCompare> compare2 = DifferentComponent(report2, report1);
            compareList.AddRange(compare2);   
            #endregion

            return compareList;
        }       
    }
}
