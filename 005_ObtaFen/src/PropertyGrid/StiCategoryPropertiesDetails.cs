/*
 * Holds the metadata a property grid groups and shows: a category with a Name, a list of property
 * entries, a CategoryOrder and a LocName, and per property the name and type read from a
 * PropertyInfo plus an order, flags, a details attribute, an optional editor type and an
 * IsSerializableClass flag given by the caller.
 */
using Stimulsoft.Base.Design;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ObtaFen.PropertyGrid
{
    public class StiCategoryPropertiesDetails
    {
        public StiCategoryPropertiesDetails(string category)
        {
            Name = category;
        }

        public string Name { get; }

        /// <summary>
        /// Starts as an empty list, so ToString can read Count without an earlier assignment; the
        /// public setter can still replace it.
        /// </summary>
        public List<StiPropertyInfoDetails> Properties { get; set; } = new List<StiPropertyInfoDetails>();

        public int CategoryOrder { get; set; }

        public string LocName { get; set; }

        public override string ToString()
        {
            // A category "Appearance" holding three entries prints as "Appearance (3)".
            return $"{Name} ({Properties.Count})";
        }
    }

    public class StiPropertyInfoDetails
    {
        public StiPropertyInfoDetails(PropertyInfo pi, int order, bool expressionAllowed, bool parenthesizePropertyName, StiPropertyDetailsAttribute detailsAttribute, StiWpfEditorType? editorType, bool isSerializableClass)
        {
            // Only Name and Type come from pi, so pi must be non-null; every other value is stored
            // exactly as passed.
            Name = pi.Name;
            Type = pi.PropertyType;
            Order = order;
            ExpressionAllowed = expressionAllowed;
            ParenthesizePropertyName = parenthesizePropertyName;
            DetailsAttribute = detailsAttribute;
            EditorType = editorType;
            IsSerializableClass = isSerializableClass;
        }

        public string Name { get; }

        public Type Type { get; }

        public int Order { get; }

        public bool ExpressionAllowed { get; }

        public bool ParenthesizePropertyName { get; }

        public StiPropertyDetailsAttribute DetailsAttribute { get; }

        public StiWpfEditorType? EditorType { get; }

        public bool IsSerializableClass { get; }

        public override string ToString()
        {
            // A property Width of type double prints as "Width (Double)".
            return Name + " (" + Type.Name + ")";
        }
    }
}
