/*
 * Finds data-source properties whose values differ between two reports. ProcessCompare flattens
 * both data sources with StiProperty.GetProperties and pairs entries that share a property name
 * and path. It compares their values as text and records each differing pair as an instance of
 * this class with a Middle status. Each instance has two actions, each carrying the value from the
 * opposite report.
 */
using System.Collections.Generic;
namespace Stimulsoft.Report.Compare
{
    public class StiDataSourcePropertiesCompare : StiDataSourceCompare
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
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiDataSourcePropertiesCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Each side shows its report label (the ReportsKeys value for its ReportFile when
                // present, else ReportName), the data-source object and Path=value, the value read
                // again via Property.GetValue when the message is built.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiDataSourcePropertiesCompareLong"),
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
                return StiCompareType.DataSourceProperties;
            }
        }

        public override string Comment
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiDataSourcePropertiesCompareComment");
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
        /// Both arguments are passed to GetProperties as cast. Every entry of list1 is then
        /// compared with every entry of list2, so the work is the product of both counts, and
        /// entries sharing a name and path are each paired.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            var ds1 = object1 as Dictionary.StiDataSource;

            var ds2 = object2 as Dictionary.StiDataSource;
            List<StiCompare> listMistakes = new List<StiCompare>();
            //ищем совпадения элементов среди отчетов

#region Properties Compare List in proper position

            List<StiProperty> list1 = StiProperty.GetProperties(ds1);
            List<StiProperty> list2 = StiProperty.GetProperties(ds2);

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
                        // Null becomes an empty string, so null and an empty string compare equal;
                        // other values are compared ordinally by their ToString text.
                        string valueInReport1 = (property1.GetValue(stiProperty1.ParentPropertyValue) == null) ? string.Empty : property1.GetValue(stiProperty1.ParentPropertyValue).ToString();
                        string valueInReport2 = (property2.GetValue(stiProperty2.ParentPropertyValue) == null) ? string.Empty : property2.GetValue(stiProperty2.ParentPropertyValue).ToString();

                        if (!valueInReport1.Equals(valueInReport2))
                        {
                            var mistake = new StiDataSourcePropertiesCompare()
                            {
                                Element1 = stiProperty1,
                                Element2 = stiProperty2,
                                Report1 = report1,
                                Report2 = report2,
                            };

                            //Действия для исправления ошибки.
                            mistake.Actions.Add(new StiChangeInReport1PropertyAction(valueInReport2));
                            // Example: Name 'Customers' in report1 and 'Clients' in report2 give
                            // an entry whose first action receives 'Clients' and whose second
                            // receives 'Customers'.
                            mistake.Actions.Add(new StiChangeInReport2PropertyAction(valueInReport1));

                            listMistakes.Add(mistake);
                        }
                    }
                }
            }
#endregion

            return listMistakes;
        }
    }
}
