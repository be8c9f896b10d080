/*
 * Exposes one property of one or more selected objects to a designer property grid. The descriptor
 * list and the target array are paired by position, and the first pair supplies the name, type,
 * category, read-only state and displayed value. Setting Value writes the same input to every
 * pair, converting it when its type does not fit the first descriptor. When a report name or
 * component name changes, it also updates the report script or the globalization strings. After
 * writing, it notifies the attached grid and then the OnValueChanged hook.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiProperty : StiItem
	{
        #region Properties

        /// <summary>
        /// Descriptor i is applied to values[i], and descriptor 0 supplies every read-only member
        /// of this class.
        /// </summary>
        protected List<PropertyDescriptor> properties;

	    /// <summary>
	    /// The setter indexes this array by descriptor position, so it needs at least as many
	    /// entries as the properties list has.
	    /// </summary>
	    protected object[] values;

	    public Type ComponentType
        {
            get
            {
                // Reports the type of the first target only, and returns null when the array is
                // missing or empty.
                if (this.values != null && this.values.Length > 0)
                    return this.values[0].GetType();

                return null;
            }
        }

        public virtual object Value
        {
            get
            {
                // Reads only the first target, so a mixed selection shows the first object's
                // value.
                return this.properties[0].GetValue(this.values[0]);
            }
            set
            {
                // Captured before any write so the grid's change notification gets the before and
                // after pair.
                var oldValue = this.properties[0].GetValue(this.values[0]);

                var type = this.properties[0].PropertyType;

                // Takes the direct path when the property is typed object, when null goes to a
                // reference type, or when the runtime type fits. For example, "Text1" for a string
                // property is assigned as is, while 5 for an enum property goes to the converter
                // branch.
                if (type == typeof(object) || (value == null && type.IsClass) || (value != null && type.IsAssignableFrom(value.GetType())))
                {
                    // rename script
                    if (this.properties.Count == 1 && this.values.Length == 1 && value != null && value is string)
                    {
                        // The rename handling runs only for a single target given a string value.
                        if (this.properties[0].Name == "Name" || this.properties[0].Name == "ReportName")
                        {
                            string name1 = value.ToString();
                            var report1 = this.values[0] as Report.StiReport;
                            if (report1 != null)
                            {
                                // The validated name is used only for the script rewrite, and the
                                // raw value is what gets assigned below.
                                name1 = Report.StiNameValidator.CorrectName(name1, report1, false);

                                string classKeyword = ((Report.CodeDom.StiCodeGenerator)report1.Language.GetProvider().CreateGenerator()).GetClassKeyword();
                                string oldReportName = Report.StiNameValidator.CorrectName(report1.ReportName, report1, false);
                                // A blank name on either side becomes "ReportEmptyName", so both
                                // replace calls get a non-blank identifier.
                                if (string.IsNullOrWhiteSpace(oldReportName))
                                    oldReportName = "ReportEmptyName";

                                if (string.IsNullOrWhiteSpace(name1))
                                    name1 = "ReportEmptyName";

                                // Rewrites occurrences of the old name that follow the language's
                                // class keyword, then those that follow "public".
                                report1.Script = Base.StiLexer.ReplaceWithPrefix(report1.Script, classKeyword, oldReportName, name1);
                                report1.Script = Base.StiLexer.ReplaceWithPrefix(report1.Script, "public", oldReportName, name1);
                            }
                            else
                            {
                                var comp1 = this.values[0] as Stimulsoft.Report.Components.StiComponent;
                                if (comp1 != null)
                                {
                                    string name2 = value.ToString();
                                    // This must run before the SetValue loop below, while
                                    // comp1.Name still holds the old name.
                                    this.PropertyGrid.Designer.Report.GlobalizationStrings.RenameComponent(comp1, comp1.Name, name2);
                                }
                            }
                        }
                    }

                    int index = 0;
                    // Each descriptor writes to the target at its own index.
                    foreach (var prop in this.properties)
                    {
                        //Avoid strange situation if string type property is null
                        if (prop.PropertyType == typeof(string) && value == null)
                        {
                            value = string.Empty;
                        }

                        prop.SetValue(this.values[index], value);
                        index++;
                    }
                }
                else
                {
                    if (value is System.Drawing.Color)
                    {
                        int index = 0;
                        foreach (var prop in this.properties)
                        {
                            if (prop.PropertyType == typeof(string) && value == null)
                            {
                                value = string.Empty;
                            }
                            prop.SetValue(this.values[index], value);
                            index++;
                        }
                    }
                    else
                    {
                        int index = 0;
                        foreach (var prop in this.properties)
                        {
                            // The converter is looked up per descriptor, so a mixed selection
                            // converts the value separately for each property type.
                            var converter = TypeDescriptor.GetConverter(prop.PropertyType);
                            if (converter is EnumConverter)
                            {
                                // Null or int 0 for an enum becomes the member with numeric value
                                // 0 through Enum.ToObject, so the converter is not called for it.
                                if (value == null || (value is int && (int)value == 0))
                                {
                                    var enumValue = Enum.ToObject(prop.PropertyType, 0);
                                    prop.SetValue(this.values[index], enumValue);
                                    index++;
                                    continue;
                                }
                            }
                            // Otherwise ConvertFrom turns the input into the property's type, for
                            // example a string into an enum member. If it throws, the loop stops
                            // and targets before this index keep their new values.
                            var val = converter.ConvertFrom(value);
                            prop.SetValue(this.values[index], val);
                            index++;
                        }
                    }
                }

                // These two properties change which other rows apply, so the whole grid is
                // rebuilt when a grid is attached.
                if (this.PropertyGrid != null &&
                    ((this.values[0] is Report.CrossTab.StiCrossTab && this.properties[0].Name == "Wrap") ||
                    this.properties[0].Name == "AllowApplyStyle"))
                {
                    this.PropertyGrid.RefreshPropertyGrid();
                }

                if (this.PropertyGrid != null)
                {
                    // The new value is read back from the first target, so listeners see the
                    // stored, converted value rather than the raw input.
                    this.PropertyGrid.InvokePropertyChanged(this.properties[0].Name, oldValue, this.properties[0].GetValue(this.values[0]));
                }
                // Runs after the grid notification, and also when no grid is attached.
                this.OnValueChanged();
            }
        }

        public string Name
        {
            get
            {
                return this.properties[0].DisplayName;
            }
        }

        public object LocalizedName
        {
            get
            {
                string properyName = null;
                string displayName;
                string description = null;

                // Localized descriptors contribute a translated name and a description, and they
                // raise the process-description event with the component type and property name.
                if (this.properties[0] is Base.Localization.StiPropertyDescriptor)
                {
                    displayName = ((Base.Localization.StiPropertyDescriptor) this.properties[0]).LocalizedName;
                    description = this.properties[0].Description;
                    var e = new Base.Design.StiProcessDescriptionEventArgs(this.ComponentType, this.properties[0].Name, description);
                    Base.Localization.StiPropertyDescriptor.InvokeProcessDescription(this, e);

                    properyName = this.properties[0].Name;
                }
                else
                {
                    displayName = this.properties[0].DisplayName;
                }

                var textBlock = new TextBlock
                {
                    IsHitTestVisible = false,
                    MaxWidth = 200,
                    TextWrapping = TextWrapping.Wrap
                };

                // Shows both names as "Name (Translated)" when the internal and display names
                // differ, and shows only the display name otherwise.
                if (properyName != displayName)
                {
                    textBlock.Inlines.Add(new Bold(new Run(properyName + " (" + displayName + ")")));
                }
                else
                {
                    textBlock.Inlines.Add(new Bold(new Run(displayName)));
                }

                // Only the localized path sets a description, which is placed on its own line
                // below the bold title.
                if (description != null)
                {
                    textBlock.Inlines.Add(new LineBreak());
                    textBlock.Inlines.Add(new Run(description));
                }

                return textBlock;
            }
        }

        public bool IsWriteable
        {
            get
            {
                // Simply the inverse of IsReadOnly, which comes from the first descriptor.
                return !this.IsReadOnly;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return this.properties[0].IsReadOnly;
            }
        }

        public Type PropertyType
        {
            get
            {
                return this.properties[0].PropertyType;
            }
        }

        public string Category
        {
            get
            {
                // Localized descriptors return their untranslated category, and others fall back
                // to the descriptor's Category.
                if (this.properties[0] is Base.Localization.StiPropertyDescriptor)
                    return ((Base.Localization.StiPropertyDescriptor) this.properties[0]).OriginalCategory;

                return this.LocalizedCategory;
            }
        }

        public string LocalizedCategory
        {
            get
            {
                return this.properties[0].Category;
            }
        }
        #endregion

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Subclass hook, called at the end of every Value assignment.
        /// </summary>
        protected virtual void OnValueChanged()
        {

        }

        /// <summary>
        /// Both arguments are stored as given, without validation, and most members read index 0,
        /// so at least one descriptor and one target are required.
        /// </summary>
        public StiProperty(object[] values, List<PropertyDescriptor> properties)
        {
            this.values = values;
            this.properties = properties;
        }
    }
}
