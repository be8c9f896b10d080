/*
 * Finds business-object properties whose values differ between two reports. ProcessCompare
 * flattens both objects into StiProperty lists with StiProperty.GetProperties. It pairs entries
 * that share a property name and path, and compares their values as text. Each differing pair
 * becomes an instance of this class holding both entries and both reports. Each instance has a
 * Middle status and two actions, each given the other report's value.
 */
using System.Collections.Generic;
namespace Stimulsoft.Report.Compare
{
    public class StiBusinessObjectPropertiesCompare : StiBusinessObjectsCompare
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

        #region

        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiBusinessObjectPropertiesCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Each side shows its report label (the ReportsKeys value for its ReportFile when
                // present, else ReportName), the owning object and Path=value. The value is read
                // again via Property.GetValue when the message is built, so it reflects the
                // object's state at that moment.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiBusinessObjectPropertiesCompareLong"),
                    StiCompare.ReportsKeys.ContainsKey(Report1.ReportFile) ? StiCompare.ReportsKeys[Report1.ReportFile] : Report1.ReportName,
                    this.stiProperty1.Obj,
                    this.stiProperty1.Path + "=" + this.stiProperty1.Property.GetValue(this.stiProperty1.ParentPropertyValue),
                    StiCompare.ReportsKeys.ContainsKey(Report2.ReportFile) ? StiCompare.ReportsKeys[Report2.ReportFile] : Report2.ReportName,
                    this.stiProperty2.Obj,
                    this.stiProperty2.Path + "=" + this.stiProperty2.Property.GetValue(this.stiProperty2.ParentPropertyValue));
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.BusinessObjectProperties;
            }
        }

        public override string Comment
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiBusinessObjectPropertiesCompareComment");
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
        /// Returns an empty list when object2 is not a business object. Every entry of list1 is
        /// tested against every entry of list2, so the work grows with the product of both counts.
        /// Several entries sharing a name and path each form their own pair.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            var bo1 = object1 as Dictionary.StiBusinessObject;

            var bo2 = object2 as Dictionary.StiBusinessObject;

            List<StiCompare> comparelist = new List<StiCompare>();

            if (bo2 != null)
            {
                #region Properties Compare List on proper position
                List<StiProperty> list1 = StiProperty.GetProperties(bo1);
                List<StiProperty> list2 = StiProperty.GetProperties(bo2);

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
                            // A null value becomes an empty string, so null and an empty string
                            // count as equal; every other value is compared by its ToString text,
                            // ordinally.
                            string valueInReport1 = (property1.GetValue(stiProperty1.ParentPropertyValue) == null) ? string.Empty : property1.GetValue(stiProperty1.ParentPropertyValue).ToString();
                            string valueInReport2 = (property2.GetValue(stiProperty2.ParentPropertyValue) == null) ? string.Empty : property2.GetValue(stiProperty2.ParentPropertyValue).ToString();

                            if (!valueInReport1.Equals(valueInReport2))
                            {
                                var mistake = new StiBusinessObjectPropertiesCompare()
                                {
                                    Element1 = stiProperty1,
                                    Element2 = stiProperty2,
                                    Report1 = report1,
                                    Report2 = report2,
                                };

                                // Example: Alias 'Orders' in report1 and 'Sales' in report2 give
                                // one entry. Its first action receives 'Sales' and its second
                                // 'Orders', each the value from the other report.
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
