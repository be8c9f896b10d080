/*
 * Holds up to three optional font icons for a button element: a general icon, one for the checked
 * state and one for the unchecked state. It also reads and writes them as report JSON. A set with
 * all three icons unset counts as default, and saving it yields null so the caller can leave it
 * out. Each setter asks the owning button element to refresh, but only when the value changes and
 * only after Parent has been assigned. Until then, changes are stored without any refresh.
 */
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Base;
using System.ComponentModel;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Helpers;
using System;

namespace Stimulsoft.Dashboard.Components.Button
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiButtonElementIconSet : Report.Dashboard.IStiButtonElementIconSet, IStiJsonReportObject, IStiDefault, ICloneable
    {
        #region ICloneable
        /// <summary>
        /// A shallow copy is enough here because the three icons are nullable enums, which copy by
        /// value. The Parent reference is copied too, so the clone would refresh the same element.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiDefault
        /// <summary>
        /// True only when all three icons are null. Setting any one of them to any enum value makes
        /// the set non-default.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault => !Icon.HasValue && !CheckedIcon.HasValue && !UncheckedIcon.HasValue;
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // Returning null for a default set lets the caller omit the key. StiButtonVisualState
            // checks IsDefault itself before calling this.
            if (this.IsDefault)
                return null;
            var jObject = new JObject();

            jObject.AddPropertyEnum(nameof(Icon), Icon);
            jObject.AddPropertyEnum(nameof(CheckedIcon), CheckedIcon);
            jObject.AddPropertyEnum(nameof(UncheckedIcon), UncheckedIcon);

            return jObject;
        }

        /// <summary>
        /// Only the three known names are read, and other keys are ignored. An icon absent from the
        /// JSON keeps its current value instead of being reset to null. Each assignment goes
        /// through the property, so a refresh is raised for every icon that actually changes.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(Icon):
                        this.Icon = StiJsonReportObjectHelper.DeserializeEnum<StiFontIcons>(jProperty);
                        break;

                    case nameof(CheckedIcon):
                        this.CheckedIcon = StiJsonReportObjectHelper.DeserializeEnum<StiFontIcons>(jProperty);
                        break;

                    case nameof(UncheckedIcon):
                        this.UncheckedIcon = StiJsonReportObjectHelper.DeserializeEnum<StiFontIcons>(jProperty);
                        break;
                }
            }
        }
        #endregion

        #region Icon
        private StiFontIcons? icon = null;
        [StiSerializable]
        [DefaultValue(null)]
        [Base.Localization.StiOrder(1)]
        [TypeConverterAttribute(typeof(StiFontIconConverter))]
        [Editor("Stimulsoft.Report.Design.StiFontIconEditor, Stimulsoft.Report.Design, Version=" + Base.StiVersion.Version +
        ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFontIcons? Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                // The comparison skips the refresh request when the same icon is set again, for
                // example when loaded JSON repeats the current value.
                if (icon != value)
                {
                    this.icon = value;
                    InvokeRefreshControl(nameof(Icon));
                }
            }
        }
        #endregion

        #region CheckedIcon
        private StiFontIcons? checkedIcon = null;
        [StiSerializable]
        [DefaultValue(null)]
        [Base.Localization.StiOrder(2)]
        [TypeConverterAttribute(typeof(StiFontIconConverter))]
        [Editor("Stimulsoft.Report.Design.StiFontIconEditor, Stimulsoft.Report.Design, Version=" + Base.StiVersion.Version +
        ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFontIcons? CheckedIcon
        {
            get
            {
                return this.checkedIcon;
            }
            set
            {
                if (checkedIcon != value)
                {
                    this.checkedIcon = value;
                    InvokeRefreshControl(nameof(CheckedIcon));
                }
            }
        }
        #endregion

        #region UncheckedIcon
        private StiFontIcons? ucheckedIcon = null;
        [StiSerializable]
        [DefaultValue(null)]
        [Base.Localization.StiOrder(3)]
        [TypeConverterAttribute(typeof(StiFontIconConverter))]
        [Editor("Stimulsoft.Report.Design.StiFontIconEditor, Stimulsoft.Report.Design, Version=" + Base.StiVersion.Version +
            ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFontIcons? UncheckedIcon
        {
            get
            {
                return this.ucheckedIcon;
            }
            set
            {
                if (ucheckedIcon != value)
                {
                    this.ucheckedIcon = value;
                    InvokeRefreshControl(nameof(UncheckedIcon));
                }
            }
        }
        #endregion

        #region IStiButtonElementStyle
        [Browsable(false)]
        internal StiButtonElement Parent { get; set; }

        /// <summary>
        /// Parent is null until the owner assigns it, so changes made before that, including those
        /// in the constructors, raise no refresh.
        /// </summary>
        protected void InvokeRefreshControl(string name)
        {
            Parent?.InvokeRefreshControl(name);
        }
        #endregion

        #region Methods
        public StiButtonElementIconSet()
        {
        }

        /// <summary>
        /// Routes all three values through the setters. Parent is still null at this point, so no
        /// refresh is triggered.
        /// </summary>
        [StiUniversalConstructor("IconSet")]
        public StiButtonElementIconSet(StiFontIcons? icon, StiFontIcons? checkedIcon, StiFontIcons? uncheckedIcon)
        {
            this.Icon = icon;
            this.CheckedIcon = checkedIcon;
            this.UncheckedIcon = uncheckedIcon;
        }
        #endregion
    }
}
