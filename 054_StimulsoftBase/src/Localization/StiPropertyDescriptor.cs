using System;
using System.ComponentModel;
using System.Text;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Wraps the descriptor of a property so that property grids show it under its localized name
    /// (from the PropertyMain category) and category.
    /// </summary>
    public class StiPropertyDescriptor : PropertyDescriptor
    {
        #region Fields
        private readonly PropertyDescriptor descriptor;
        private readonly bool localizable;
        #endregion

        #region Events
        /// <summary>
        /// Raised when a property grid is about to show the description of a property.
        /// </summary>
        public static event StiProcessDescriptionEventHandler ProcessDescription;

        public static void InvokeProcessDescription(object sender, StiProcessDescriptionEventArgs e)
        {
            ProcessDescription?.Invoke(sender, e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value which shows whether names are shown localized.
        /// </summary>
        public bool IsLocalizableProperties => localizable && (StiPropertyGridOptions.Localizable || StiPropertyGridLocalizationService.IsLocalizable);

        /// <summary>
        /// Gets the text of the property name in the PropertyMain category; the name itself when
        /// the loaded language has none.
        /// </summary>
        public string LocalizedName => StiLocalization.Get("PropertyMain", Name);

        /// <summary>
        /// Gets the category of the wrapped property, as it was before localizing.
        /// </summary>
        public string OriginalCategory => descriptor.Category;

        public override string DisplayName => IsLocalizableProperties ? LocalizedName : descriptor.DisplayName;

        public override string Category => IsLocalizableProperties ? StiLocalization.Get("PropertyCategory", descriptor.Category) : descriptor.Category;

        public override string Description => descriptor.Description;

        public override Type ComponentType => descriptor.ComponentType;

        public override bool IsReadOnly => descriptor.IsReadOnly;

        public override Type PropertyType => descriptor.PropertyType;

        public override TypeConverter Converter => descriptor.Converter;

        public override bool IsBrowsable => descriptor.IsBrowsable;
        #endregion

        #region Methods
        /// <summary>
        /// Turns a code name into words: "BeginRender" becomes "Begin Render".
        /// </summary>
        public static string UpdateDisplayName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;

            var sb = new StringBuilder(name.Length + 4);
            for (var index = 0; index < name.Length; index++)
            {
                var ch = name[index];
                if (index > 0 && char.IsUpper(ch) && (char.IsLower(name[index - 1]) || (index + 1 < name.Length && char.IsLower(name[index + 1]) && char.IsUpper(name[index - 1]))))
                    sb.Append(' ');

                sb.Append(ch);
            }
            return sb.ToString();
        }

        public override bool CanResetValue(object component)
        {
            return descriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return descriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            descriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            descriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return descriptor.ShouldSerializeValue(component);
        }

        public override object GetEditor(Type editorBaseType)
        {
            return descriptor.GetEditor(editorBaseType);
        }
        #endregion

        #region Constructors
        public StiPropertyDescriptor(PropertyDescriptor descriptor) : this(descriptor, true)
        {
        }

        public StiPropertyDescriptor(PropertyDescriptor descriptor, bool localizable) : base(descriptor)
        {
            this.descriptor = descriptor;
            this.localizable = localizable;
        }
        #endregion
    }
}
