/*
 * Finds component properties whose values differ between two reports. ProcessCompare flattens both
 * components with StiProperty.GetProperties and pairs entries that share a property name and path.
 * It compares their values as text and records each differing pair as an instance of this class
 * with a Middle status. Each instance carries two actions that each receive the other report's
 * value. The long message takes each side's report from the owning component rather than from
 * Report1 and Report2.
 */
using System.Collections.Generic;
namespace Stimulsoft.Report.Compare
{
    public class StiComponentPropertiesCompare : StiComponentCompare
    {
        #region Properties.Get
        /// <summary>
        /// Entry from the first report, stored in Element1; stiProperty2 holds the paired entry
        /// from Element2.
        /// </summary>
        private StiProperty stiProperty1
        {
            get
            {
                return this.Element1 as StiProperty;
            }
        }

        private StiProperty stiProperty2
        {
            get
            {
                return this.Element2 as StiProperty;
            }
        }
        #endregion

        #region Properties.Override
        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiComponentPropertiesCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Each side's report comes from the component that owns the property, so Obj must
                // be a StiComponent or the cast throws.
                StiReport rep1 = ((Components.StiComponent)this.stiProperty1.Obj).Report;
                StiReport rep2 = ((Components.StiComponent)this.stiProperty2.Obj).Report;

                // Each side shows its report label (the ReportsKeys value for its ReportFile when
                // present, else ReportName), the component name and Path=value, the value read
                // afresh through Property.GetValue.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiComponentPropertiesCompareLong"),
                    StiCompare.ReportsKeys.ContainsKey(rep1.ReportFile) ? StiCompare.ReportsKeys[rep1.ReportFile] : rep1.ReportName,
                    ((Components.StiComponent)this.stiProperty1.Obj).Name,
                    this.stiProperty1.Path + "=" + this.stiProperty1.Property.GetValue(this.stiProperty1.ParentPropertyValue),
                    StiCompare.ReportsKeys.ContainsKey(rep2.ReportFile) ? StiCompare.ReportsKeys[rep2.ReportFile] : rep2.ReportName,
                    ((Components.StiComponent)this.stiProperty2.Obj).Name,
                    this.stiProperty2.Path + "=" + this.stiProperty2.Property.GetValue(this.stiProperty2.ParentPropertyValue)).ToString();
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ComponentProperties;
            }
        }

        public override string Comment
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiComponentPropertiesCompareComment");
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

        /// <summary>
        /// Returns an empty list when object2 is not a component. Every entry of list1 is checked
        /// against every entry of list2 on property name and path, so the work is the product of
        /// both counts. Duplicate name-path entries each form their own pair.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            var component1 = object1 as Components.StiComponent;
            var component2 = object2 as Components.StiComponent;

            List<StiCompare> comparelist = new List<StiCompare>();

            if (component2 != null)
            {
                #region Properties Compare List in proper position

                List<StiProperty> list1 = StiProperty.GetProperties(component1);
                List<StiProperty> list2 = StiProperty.GetProperties(component2);

                foreach (StiProperty stiProperty1 in list1)
                {
                    foreach (StiProperty stiProperty2 in list2)
                    {
                        var property1 = stiProperty1.Property;
                        var property2 = stiProperty2.Property;
                        var path1 = stiProperty1.Path;
                        var path2 = stiProperty2.Path;

                        if (property1.Name == property2.Name && path1 == path2)
                        {
                            // Null becomes an empty string, so null and an empty string compare
                            // equal; other values are compared ordinally by their ToString text.
                            string valueInReport1 = (property1.GetValue(stiProperty1.ParentPropertyValue) == null) ? string.Empty : property1.GetValue(stiProperty1.ParentPropertyValue).ToString();
                            string valueInReport2 = (property2.GetValue(stiProperty2.ParentPropertyValue) == null) ? string.Empty : property2.GetValue(stiProperty2.ParentPropertyValue).ToString();

                            if (!valueInReport1.Equals(valueInReport2))
                            {
                                var mistake = new StiComponentPropertiesCompare()
                                {
                                    Element1 = stiProperty1,
                                    Element2 = stiProperty2,
                                    Report1 = report1,
                                    Report2 = report2,
                                };

                                // Example: Width 100 in report1 and 120 in report2 give one entry.
                                // Its first action receives '120' and its second '100', each the
                                // value from the opposite report.
                                mistake.Actions.Add(new StiChangeInReport1PropertyAction(valueInReport2));
                                mistake.Actions.Add(new StiChangeInReport2PropertyAction(valueInReport1));

                                comparelist.Add(mistake);
                            }
                        }
                    }
                }
                #endregion
            }
            return comparelist;
        }
    }
}
