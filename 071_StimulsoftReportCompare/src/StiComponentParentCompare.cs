/*
 * Reports a component whose parent container has a different name in the second report.
 * ProcessCompare compares the parent names of two components. It returns one instance of this
 * class, filled with both components and reports only when those names differ. The long message
 * names the component, then each report together with that report's parent name. Entries carry a
 * Middle status.
 */
namespace Stimulsoft.Report.Compare
{
    public class StiComponentParentCompare : StiComponentCompare
    {
        #region Properties.Get
        private Components.StiComponent Component1
        {
            get
            {
                return this.Element1 as Components.StiComponent;
            }
        }

        private Components.StiComponent Component2
        {
            get
            {
                return this.Element2 as Components.StiComponent;
            }
        }

        #endregion

        #region Properties.Override
        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiComponentParentCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Reports are labeled by ReportName alone, without the ReportsKeys lookup, and
                // both components need a non-null Parent for the message to build.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiComponentParentCompareLong"),
                    this.Component1.Name, 
                    Report1.ReportName,
                    this.Component1.Parent.Name, 
                    Report2.ReportName,
                    this.Component2.Parent.Name);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ComponentParent;
            }
        }

        public override string Comment
        {
            get
            {
                // Formatting an empty template yields an empty string, so this entry has no
                // comment text.
                return string.Format("", string.Empty);
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.Middle;
            }
        }
        #endregion

        private static Components.StiContainer FindContainer(Components.StiContainer container1, StiReport report2)
        {
            foreach (Components.StiComponent component in report2.GetComponents())
            {
                if (container1.Name == component.Name && container1.GetType() == component.GetType())
                {
                    return component as Components.StiContainer;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the two components from this instance's Element1 and Element2, so those must be
        /// set before the call. Example: a text placed on Page1 in one report and inside Panel1 in
        /// the other yields a filled entry. When both parents share a name, the returned entry has
        /// no elements or reports set; the result is never null.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            StiComponentParentCompare mistake = new StiComponentParentCompare();

            var component1 = this.Element1 as Components.StiComponent;
            var component2 = this.Element2 as Components.StiComponent;

            //Если имена различаются, тогда пишем ошибку.
            if (component1.Parent.Name != component2.Parent.Name)
            {
                mistake.Element1 = component1;
                mistake.Element2 = component2;
                mistake.Report1 = report1;
                mistake.Report2 = report2;
            }

            return mistake;
        }
    }
}
