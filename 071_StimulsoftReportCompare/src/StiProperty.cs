/*
 * Flattens an object's browsable properties into a list of StiProperty entries so that two objects
 * can be compared property by property. GetProperties walks the top level and hands to
 * BuildProperty any non-null value whose declared type is a class with a full name starting with
 * Stimulsoft. BuildProperty recurses into that value, and other values become leaf entries. Each
 * entry keeps the descriptor, the descriptor of the enclosing property, the object to read from,
 * the root object and a path of property names joined by "-".
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Compare
{
    public class StiProperty
    {
        #region Fields
        private System.ComponentModel.PropertyDescriptor property;
        private System.ComponentModel.PropertyDescriptor parentProperty;
        /// <summary>
        /// The object that Property is read from: the root itself at top level, or the nested value
        /// that owns the property.
        /// </summary>
        private object parentPropertyValue;
        /// <summary>
        /// The root object that GetProperties was called on, however deep the entry lies.
        /// </summary>
        private object obj;
        /// <summary>
        /// Property names from the root down, joined by "-": a property B inside the value of
        /// property A gives "A-B".
        /// </summary>
        private string path;
        #endregion

        #region Properties
        public System.ComponentModel.PropertyDescriptor Property
        {
            get
            {
                return this.property;
            }
            set
            {
                this.property = value;
            }
        }

        /// <summary>
        /// Descriptor of the property whose value holds this entry's property; null for top-level
        /// entries.
        /// </summary>
        public System.ComponentModel.PropertyDescriptor ParenProperty
        {
            get
            {
                return this.parentProperty;
            }
            set
            {
                this.parentProperty = value;
            }
        }

        public object ParentPropertyValue
        {
            get
            {
                return this.parentPropertyValue;
            }
            set
            {
                this.parentPropertyValue = value;
            }
        }

        public object Obj
        {
            get
            {
                return this.obj;
            }
            set
            {
                this.obj = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        #endregion

        #region Methods
        public static List<StiProperty> GetProperties(object obj)
        {
            List<StiProperty> property = new List<StiProperty>();
            System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties(obj);
            foreach (System.ComponentModel.PropertyDescriptor prop in properties)
            {
                string path = prop.Name;
                // AttributeCollection's indexer returns the attribute's default when none is
                // declared, and BrowsableAttribute's default is Yes. Only properties explicitly
                // marked non-browsable are skipped.
                if (prop.Attributes[typeof(System.ComponentModel.BrowsableAttribute)].Equals(System.ComponentModel.BrowsableAttribute.Yes))
                {
                    object val = prop.GetValue(obj);
                    System.Type type = prop.PropertyType;
                    // Only a non-null value is expanded, so a nested property that is currently
                    // null becomes a single leaf entry instead.
                    if (val != null && !(val is System.Collections.CollectionBase) && type.IsClass && type.FullName.StartsWith("Stimulsoft"))
                    {
                        List<StiProperty> stiproperty = BuildProperty(val, prop, obj, path);
                        property.AddRange(stiproperty);
                    }
                    else
                    {
                        // Collection values are dropped at the top level rather than listed as
                        // leaves.
                        if (!(val is System.Collections.CollectionBase))
                        {
                            var newProperty = new StiProperty
                                                  {
                                                      Property = prop,
                                                      ParenProperty = null,
                                                      ParentPropertyValue = obj,
                                                      Obj = obj,
                                                      path = path,
                                                  };

                            property.Add(newProperty);
                        }
                    }
                }
            }
            return property;
        }
        /// <summary>
        /// Recursion step: reads each browsable property of value and expands further Stimulsoft
        /// class values under an extended path. The rest are recorded as leaves that point back to
        /// parentProperty and the root obj.
        /// </summary>
        private static List<StiProperty> BuildProperty(object value, System.ComponentModel.PropertyDescriptor parentProperty, object obj, string pathProperty)
        {
            List<StiProperty> result = new List<StiProperty>();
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
                        // prop becomes the parent descriptor for the next level, so ParenProperty
                        // always names the immediate enclosing property.
                        List<StiProperty> stiproperty = BuildProperty(val, prop, obj, pathproperty);
                        result.AddRange(stiproperty);
                    }
                    else
                    {
                        var stiProperty = new StiProperty
                                              {
                                                  Property = prop, 
                                                  ParenProperty = parentProperty, 
                                                  ParentPropertyValue = value, 
                                                  Obj = obj,
                                                  path = pathProperty + "-" + prop.Name,
                                              };
                        result.Add(stiProperty);
                    }
                }
            }
            return result;
        }
        #endregion
    }

}
