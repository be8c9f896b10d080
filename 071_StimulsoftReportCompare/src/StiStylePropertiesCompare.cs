/*
 * Finds property differences between two paired styles. ProcessCompare flattens each style with
 * StiProperty.GetProperties and pairs entries with equal names and paths. For every pair whose
 * text values differ, it returns a new instance holding both entries, the reports and two actions
 * built with each side's value. The message getters read those entries, so only returned instances
 * can produce messages.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.Compare
{
    #region StiStylePropertiesCompare
    public class StiStylePropertiesCompare : StiStyleCompare
    {
        #region Properties
        /// <summary>
        /// Null on the registry instance, which ProcessCompare never fills; set only on returned
        /// results.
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
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiStylePropertiesCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Passes six arguments. For each report in turn: its label (the ReportsKeys entry
                // for ReportFile, else ReportName), the root style, and path=current value.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiStylePropertiesCompareLong"),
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
                return StiCompareType.StyleProperties;
            }
        }

        public override string Comment
        {
            get
            {
                return Helper.StiLocalizationExt.Get("ReportComparer", "StiStylePropertiesCompareComment");
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.Middle;
            }
        }

        /// <summary>
        /// Both arguments are cast with as; the engine supplies StiBaseStyle pairs already matched
        /// by name and type.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            StiBaseStyle style1 = object1 as StiBaseStyle;
            StiBaseStyle style2 = object2 as StiBaseStyle;

            List<StiCompare> listCompare = new List<StiCompare>();
            
            List<StiProperty> propertiesObj1 = StiProperty.GetProperties(style1);
            List<StiProperty> propertiesObj2 = StiProperty.GetProperties(style2);
            // Each entry of style1 is tried against all of style2's, so a path present in only one
            // style is never reported.
            foreach (StiProperty property1 in propertiesObj1)
            {
                foreach (StiProperty property2 in propertiesObj2)
                {
                    System.ComponentModel.PropertyDescriptor p1 = property1.Property;
                    System.ComponentModel.PropertyDescriptor p2 = property2.Property;
                    string path1 = property1.Path;
                    string path2 = property2.Path;
                    // Entries pair only at the same path, for example "A-B" with "A-B"; unlike the
                    // report rule, the enclosing descriptor is not checked.
                    if (p1.Name == p2.Name && path1 == path2)
                    {
                        // Null reads as an empty string, so null and an empty text value do not
                        // count as a difference.
                        string value1 = p1.GetValue(property1.ParentPropertyValue) == null ? string.Empty : p1.GetValue(property1.ParentPropertyValue).ToString();
                        string value2 = p2.GetValue(property2.ParentPropertyValue) == null ? string.Empty : p2.GetValue(property2.ParentPropertyValue).ToString();
                        // Example: a path read as "1" in one style and "2" in the other gives one
                        // result; the first action gets "2" and the second gets "1".
                        if (!value1.Equals(value2))
                        {
                            var stylePropertyCompare = new StiStylePropertiesCompare
                                                           {
                                                               Element1 = property1, 
                                                               Element2 = property2, 
                                                               Report1 = report1, 
                                                               Report2 = report2
                                                           };

                            stylePropertyCompare.Actions.Add(new StiChangeInReport1PropertyAction(value2));
                            stylePropertyCompare.Actions.Add(new StiChangeInReport2PropertyAction(value1));
                            listCompare.Add(stylePropertyCompare);
                        }
                    }
                }
            }
            // Empty when nothing differs, in which case the engine adds nothing.
            return listCompare;
        }
        #endregion
    }
    #endregion
}
