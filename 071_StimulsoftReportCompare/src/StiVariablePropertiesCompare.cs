/*
 * Finds property differences between two paired variables in the same way as the style rule.
 * ProcessCompare flattens each variable with StiProperty.GetProperties and pairs entries that
 * share a path. For each pair whose text values differ, it returns a new instance holding both
 * entries, the reports and two actions built with each side's value. The message getters depend on
 * those entries, so they work only on returned instances.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Compare
{
    #region StiVariablePropertiesCompare
    public class StiVariablePropertiesCompare : StiVariableCompare
    {
        #region Properties
        /// <summary>
        /// Set only on instances returned by ProcessCompare; null on the registry instance.
        /// </summary>
        private StiProperty stiProperty1
        {
            get
            {
                return Element1 as StiProperty;
            }
        }

        private StiProperty stiProperty2
        {
            get
            {
                return Element2 as StiProperty;
            }
        }
        #endregion

        #region Methods.Override
        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiVariablePropertiesCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Arguments, for each report in turn: the label from ReportsKeys by ReportFile or
                // else ReportName, the root variable, and path=value read at call time.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiVariablePropertiesCompareLong"),
                    StiCompare.ReportsKeys.ContainsKey(Report1.ReportFile) ? StiCompare.ReportsKeys[Report1.ReportFile] : Report1.ReportName,
                    stiProperty1.Obj, stiProperty1.Path + "=" + stiProperty1.Property.GetValue(stiProperty1.ParentPropertyValue), 
                    StiCompare.ReportsKeys.ContainsKey(Report2.ReportFile) ? StiCompare.ReportsKeys[Report2.ReportFile] : Report2.ReportName,
                    stiProperty2.Obj, stiProperty2.Path + "=" + stiProperty2.Property.GetValue(stiProperty2.ParentPropertyValue));
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.VariableProperties;
            }
        }

        public override string Comment
        {
            get
            {
                return Helper.StiLocalizationExt.Get("ReportComparer", "StiVariablePropertiesCompareComment");
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.Middle;
            }
        }

        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            // The engine passes only variables already paired by Name and Type, so a type change
            // never reaches this rule.
            StiVariable variable1 = object1 as StiVariable;
            StiVariable variable2 = object2 as StiVariable;

            List<StiCompare> listCompare = new List<StiCompare>();
            
            List<StiProperty> propertiesObj1 = StiProperty.GetProperties(variable1);
            List<StiProperty> propertiesObj2 = StiProperty.GetProperties(variable2);
            // Each entry of variable1 is checked against every entry of variable2, so a path found
            // in only one of them produces no result.
            foreach (StiProperty property1 in propertiesObj1)
            {
                foreach (StiProperty property2 in propertiesObj2)
                {
                    System.ComponentModel.PropertyDescriptor p1 = property1.Property;
                    System.ComponentModel.PropertyDescriptor p2 = property2.Property;
                    string path1 = property1.Path;
                    string path2 = property2.Path;
                    // Pairing by path: top-level entries like "B" pair with "B", and nested ones
                    // like "A-B" pair with "A-B".
                    if (p1.Name == p2.Name && path1 == path2)
                    {
                        // Null is read as an empty string, so a null value and one whose text is
                        // empty compare equal.
                        string value1 = p1.GetValue(property1.ParentPropertyValue) == null ? string.Empty : p1.GetValue(property1.ParentPropertyValue).ToString();
                        string value2 = p2.GetValue(property2.ParentPropertyValue) == null ? string.Empty : p2.GetValue(property2.ParentPropertyValue).ToString();
                        // Example: a path whose values read "5" and "7" yields one result; the
                        // first action is built with "7" and the second with "5".
                        if (!value1.Equals(value2))
                        {
                            var variablePropertyCompare = new StiVariablePropertiesCompare
                                                              {
                                                                  Element1 = property1, 
                                                                  Element2 = property2, 
                                                                  Report1 = report1, 
                                                                  Report2 = report2
                                                              };

                            variablePropertyCompare.Actions.Add(new StiChangeInReport1PropertyAction(value2));
                            variablePropertyCompare.Actions.Add(new StiChangeInReport2PropertyAction(value1));
                            listCompare.Add(variablePropertyCompare);
                        }
                    }
                }
            }
            // A list, possibly empty, which CompareObject adds item by item.
            return listCompare;
        }
        #endregion
    }
    #endregion
}
