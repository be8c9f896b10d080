/*
 * Compares the reports' own properties and reports each one whose text value differs.
 * ProcessCompare flattens both reports with a local variant of property flattening and pairs
 * entries by property name and enclosing descriptor. For each mismatch it creates a new instance
 * holding the two StiProperty entries, the reports and two actions built with each side's value.
 * The message getters read those entries, so they only work on instances returned by
 * ProcessCompare.
 */
namespace Stimulsoft.Report.Compare
{
    #region StiReportPropertiesCompare
    public class StiReportPropertiesCompare : StiReportCompare
    {
        #region Properties
        /// <summary>
        /// Element1 holds a StiProperty only on result instances. On the registered instance it is
        /// null or the last compared report, so this yields null there.
        /// </summary>
        private StiProperty Property1
        {
            get
            {
                return Element1 as StiProperty;
            }
        }

        private StiProperty Property2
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
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiReportPropertiesCompareShort");
            }
        }

        public override StiCompareType CompareType
        {
            get 
            {
                return StiCompareType.ReportProperties;
            }
        }

        public override string LongMessage
        {
            get
            {
                // Arguments in order: report1's label, report1's path=value, report2's label,
                // report2's path=value. A label comes from ReportsKeys by ReportFile when present,
                // else from ReportName. The value is read again from ParentPropertyValue, so it
                // reflects any change made after the comparison.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiReportPropertiesCompareLong"),
                    StiCompare.ReportsKeys.ContainsKey(Report1.ReportFile) ? StiCompare.ReportsKeys[Report1.ReportFile] : Report1.ReportName,
                    Property1.Path + "=" + Property1.Property.GetValue(Property1.ParentPropertyValue),
                    StiCompare.ReportsKeys.ContainsKey(Report2.ReportFile) ? StiCompare.ReportsKeys[Report2.ReportFile] : Report2.ReportName,
                    Property2.Path + "=" + Property2.Property.GetValue(Property2.ParentPropertyValue));
            }
        }

        public override string Comment
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiReportPropertiesCompareComment");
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
        /// Flattens a report like StiProperty.GetProperties, but with a wider top-level filter. A
        /// property is kept if it is browsable or if it carries no attribute whose type name is
        /// StiBrowsableAttribute. So a property marked Browsable(false) is still compared unless it
        /// also has that attribute.
        /// </summary>
        private System.Collections.Generic.List<StiProperty> GetProperties(object report)
        {
            System.Collections.Generic.List<StiProperty> listPropertyDescriptors = new System.Collections.Generic.List<StiProperty>();
            System.ComponentModel.PropertyDescriptorCollection propertiesReport = System.ComponentModel.TypeDescriptor.GetProperties(report);
            foreach (System.ComponentModel.PropertyDescriptor property in propertiesReport)
            {
                string pathProperty = property.Name;
                System.ComponentModel.AttributeCollection propertyAttributes = property.Attributes;
                bool b = true;
                // Attributes are matched by type name, not by type, so any class named
                // StiBrowsableAttribute counts.
                foreach (object o in propertyAttributes)
                {
                    if (o.GetType().Name == "StiBrowsableAttribute")
                        b = false;

                }
                if (propertyAttributes[typeof(System.ComponentModel.BrowsableAttribute)].Equals(System.ComponentModel.BrowsableAttribute.Yes) || b)
                {
                    object value = property.GetValue(report);
                    System.Type typeProperty = property.PropertyType;
                    // Non-null values of Stimulsoft class types are expanded through
                    // BuildProperty, while collection values are neither expanded nor listed.
                    if (value != null && !(value is System.Collections.CollectionBase) && typeProperty.IsClass && typeProperty.FullName.StartsWith("Stimulsoft"))
                    {
                        System.Collections.Generic.List<StiProperty> newPropertyD = this.BuildProperty(value, property, report, pathProperty);
                        listPropertyDescriptors.AddRange(newPropertyD);
                    }
                    else if (!(value is System.Collections.CollectionBase))
                    {
                        var stiProperty = new StiProperty
                          {
                              Property = property,
                              ParenProperty = null,
                              ParentPropertyValue = report,
                              Obj = report,
                              Path = pathProperty,
                          };

                        listPropertyDescriptors.Add(stiProperty);
                    }
                }
            }
            return listPropertyDescriptors;
        }

        /// <summary>
        /// Nested step that uses only the standard Browsable test. ParenProperty is the descriptor
        /// of the property holding value, Obj stays the report, and the path grows by "-" plus the
        /// property name.
        /// </summary>
        private System.Collections.Generic.List<StiProperty> BuildProperty(object value, System.ComponentModel.PropertyDescriptor property, object report, string pathProperty)
        {
            System.Collections.Generic.List<StiProperty> result = new System.Collections.Generic.List<StiProperty>();
            System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties(value);
            foreach (System.ComponentModel.PropertyDescriptor prop in properties)
            {
                if (prop.Attributes[typeof(System.ComponentModel.BrowsableAttribute)].Equals(System.ComponentModel.BrowsableAttribute.Yes))
                {
                    object val = prop.GetValue(value);
                    System.Type type = prop.PropertyType;
                    if (val != null && !(value is System.Collections.CollectionBase) && type.IsClass && type.FullName.StartsWith("Stimulsoft"))
                    {
                        string pathproperty = pathProperty + "-" + prop.Name;
                        System.Collections.Generic.List<StiProperty> newPropertyD = this.BuildProperty(val, prop, report, pathproperty);
                        result.AddRange(newPropertyD);
                    }
                    else
                    {
                        var stiProperty = new StiProperty
                          {
                              Property = prop,
                              ParenProperty = property,
                              ParentPropertyValue = value,
                              Obj = report,
                              Path = pathProperty + "-" + prop.Name,
                          };
                        result.Add(stiProperty);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Compares every entry of one report with every entry of the other, so the cost grows with
        /// the product of their counts. Entries pair when the property name matches and both have
        /// the same enclosing descriptor by reference; for top-level entries both are null. Values
        /// are compared as strings with null read as empty, so null and a value whose ToString is
        /// empty count as equal.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            // Stores the compared objects on this instance, which is the shared registry instance
            // when called from the engine; the returned results do not depend on it.
            this.Element1 = object1;
            this.Element2 = object2;
            System.Collections.Generic.List<StiProperty> propertiesObj1 = GetProperties(object1);
            System.Collections.Generic.List<StiProperty> propertiesObj2 = GetProperties(object2);
            System.Collections.Generic.List<StiCompare> result = new System.Collections.Generic.List<StiCompare>();
            foreach (StiProperty property1 in propertiesObj1)
            {
                foreach (StiProperty property2 in propertiesObj2)
                {
                    System.ComponentModel.PropertyDescriptor p1 = property1.Property;
                    System.ComponentModel.PropertyDescriptor p2 = property2.Property;
                    if (p1.Name == p2.Name && property1.ParenProperty == property2.ParenProperty)
                    {
                        string value1 = p1.GetValue(property1.ParentPropertyValue) == null ? string.Empty : p1.GetValue(property1.ParentPropertyValue).ToString();
                        string value2 = p2.GetValue(property2.ParentPropertyValue) == null ? string.Empty : p2.GetValue(property2.ParentPropertyValue).ToString();
                        // Example: a property read as "10" in report1 and "12" in report2 yields
                        // one result. Its first action is built with "12" and its second with
                        // "10".
                        if (!value1.Equals(value2))
                        {
                            var propertyCompare = new StiReportPropertiesCompare
                                                      {
                                                          Element1 = property1, 
                                                          Element2 = property2, 
                                                          Report1 = report1, 
                                                          Report2 = report2
                                                      };

                            propertyCompare.Actions.Add(new StiChangeInReport1PropertyAction(value2));
                            propertyCompare.Actions.Add(new StiChangeInReport2PropertyAction(value1));
                            result.Add(propertyCompare);
                        }
                    }
                }
            }
            // Always a list, possibly empty, which CompareObject adds item by item.
            return result;
        }
        #endregion
    }
    #endregion
}
