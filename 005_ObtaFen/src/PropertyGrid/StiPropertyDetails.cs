/*
 * Holds what the property grid needs to build one row: the reflected property's name and type, its
 * order, whether expressions are allowed, how the name is parenthesized, its localization key, its
 * details attribute and its WPF editor type.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    public class StiPropertyDetails
    {
        public StiPropertyDetails(PropertyInfo pi, int order, bool expressionAllowed, bool parenthesizePropertyName,
            StiLocalizationKeyAttribute localizationKeyAttribute, StiPropertyDetailsAttribute detailsAttribute, 
            StiWpfEditorType? editorType, bool isSerializableClass)
        {
            // Only the name and type are kept from the PropertyInfo, not the PropertyInfo itself,
            // so editors look the property up again by name on each selected object.
            this.Name = pi.Name;
            this.Type = pi.PropertyType;
            this.Order = order;

            this.ExpressionAllowed = expressionAllowed;
            this.ParenthesizePropertyName = parenthesizePropertyName;

            this.LocalizationKeyAttribute = localizationKeyAttribute;
            this.DetailsAttribute = detailsAttribute;
            this.EditorType = editorType;
            this.IsSerializableClass = isSerializableClass;
        }

        public string Name { get; }

        public Type Type { get; }

        public int Order { get; }

        public bool ExpressionAllowed { get; }

        public bool ParenthesizePropertyName { get; }

        public StiLocalizationKeyAttribute LocalizationKeyAttribute { get; }

        public StiPropertyDetailsAttribute DetailsAttribute { get; }

        /// <summary>
        /// Nullable, so a row with no given editor type can be told apart from every enum value.
        /// </summary>
        public StiWpfEditorType? EditorType { get; }

        public bool IsSerializableClass { get; }

        public override string ToString()
        {
            return this.Name + " (" + this.Type.Name + ")";
        }
    }
}
