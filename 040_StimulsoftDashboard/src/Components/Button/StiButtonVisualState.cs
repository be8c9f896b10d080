/*
 * Describes how a button looks in one interactive state: background, text and icon brushes, font,
 * border and an icon set. Brushes start as StiDefaultBrush, Font and Border start null, and
 * IconSet starts as an empty set. A state whose members all still match those starting values
 * reports IsDefault and saves as null. Every setter asks the owning button element to refresh when
 * its value changes, once Parent has been set. JSON loading writes into the existing IconSet
 * instance rather than replacing it, so that instance must exist before loading.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Button.Design;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Button
{
    [TypeConverter(typeof(StiButtonVisualStateConverter))]
    public class StiButtonVisualState : IStiButtonVisualState, ICloneable, IStiDefault
    {
        #region ICloneable
        /// <summary>
        /// Unlike the icon set's shallow copy, each reference-type member is cloned here. Edits to
        /// the copy's brushes, font, border or icons therefore do not reach the original. The
        /// null-conditional calls keep null members null, and Parent stays shared with the
        /// original.
        /// </summary>
        public object Clone()
        {
            var clone = this.MemberwiseClone() as StiButtonVisualState;
            clone.Border = this.Border?.Clone() as StiSimpleBorder;
            clone.Brush = this.Brush?.Clone() as StiBrush;
            clone.TextBrush = this.TextBrush?.Clone() as StiBrush;
            clone.IconBrush = this.IconBrush?.Clone() as StiBrush;
            clone.Font = this.Font?.Clone() as System.Drawing.Font;
            clone.IconSet = this.IconSet?.Clone() as StiButtonElementIconSet;
            return clone;
        }
        #endregion

        #region IStiDefault
        /// <summary>
        /// This is the negation of every ShouldSerialize check, so it turns false as soon as one
        /// member would need saving. For example, a state with only TextBrush set to a solid brush
        /// is not default. A state whose IconSet is null is not default either, because
        /// ShouldSerializeIconSet treats null as worth saving.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault
        {
            get
            {
                return
                    !this.ShouldSerializeBrush() && !this.ShouldSerializeTextBrush() &&
                    !this.ShouldSerializeIconBrush() && !this.ShouldSerializeBorder() &&
                    !this.ShouldSerializeIconSet() && !this.ShouldSerializeFont();
            }
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // Null tells the caller, such as StiButtonVisualStates, to leave this state out of its
            // JSON.
            if (this.IsDefault)
                return null;

            #region JObject
            var jObject = new JObject();

            #region StiState
            // The brushes, font and border are passed to the helpers without any check of their
            // own here.
            jObject.AddPropertyBrush(nameof(Brush), this.Brush);
            jObject.AddPropertyBrush(nameof(TextBrush), this.TextBrush);
            jObject.AddPropertyBrush(nameof(IconBrush), this.IconBrush);
            jObject.AddPropertyFont(nameof(Font), this.Font);
            jObject.AddPropertyBorder(nameof(Border), this.Border);
            #endregion

            // A null or default IconSet adds no key. A state that is non-default only because its
            // IconSet is null therefore saves without an IconSet entry.
            if (this.IconSet != null && !this.IconSet.IsDefault)
                jObject.AddPropertyJObject(nameof(IconSet), this.IconSet.SaveToJsonObject(mode));
            
            #endregion

            return jObject;
        }

        /// <summary>
        /// Keys not listed below are ignored, and members absent from the JSON keep their current
        /// values.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    #region StiState
                    case nameof(Brush):
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(TextBrush):
                        this.TextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(IconBrush):
                        this.IconBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeSimpleBorder(property);
                        break;

                    case nameof(IconSet):
                        // Loads into the existing icon set instead of creating a new one. IconSet
                        // must be non-null and the JSON value must be an object, otherwise the
                        // cast or the call throws.
                        this.IconSet.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(Font):
                        // Assigns the backing field directly, so unlike the other members a loaded
                        // font raises no refresh request.
                        this.font = StiJsonReportObjectHelper.DeserializeFont(property);
                        break;

                        #endregion
                }
            }
        }
        #endregion

        #region Methods       
        /// <summary>
        /// Forwards to the owning element. While Parent is null, a change is only stored.
        /// </summary>
        void InvokeRefreshControl(string name)
        {
            Parent?.InvokeRefreshControl(name);
        }
        #endregion

        #region Properties.Visual
        #region Font
        System.Drawing.Font font;
        [StiSerializable]
        [DefaultValue(null)]
        [Description("The font used to display text in the component.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStateFontEditor, Stimulsoft.Report.Design, Version=" + StiVersion.Version +
                    ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [StiVisualStatePermission(StiVisualStatePermissionKind.None)]
        public System.Drawing.Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                if (this.font != value)
                {
                    this.font = value;
                    InvokeRefreshControl(nameof(Font));
                }
            }
        }

        /// <summary>
        /// Font counts as set whenever it is non-null, since there is no default font to compare
        /// against.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return this.Font != null;
        }
        #endregion

        #region Brush
        private StiBrush brush = new StiDefaultBrush();
        [StiSerializable]
        [StiDefaultStringValue("DefaultBrush")]
        [TypeConverter(typeof(StiBrushConverter))]
        [Description("The brush, which is used to draw background.")]
        [StiVisualStatePermission(StiVisualStatePermissionKind.None)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBrushEditor, Stimulsoft.Report.Design, Version=" + StiVersion.Version +
                      ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiBrush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                if (this.brush != value)
                {
                    this.brush = value;
                    InvokeRefreshControl(nameof(Brush));
                }
            }
        }

        /// <summary>
        /// Any brush other than StiDefaultBrush counts as set, including null. `null is
        /// StiDefaultBrush` is false, so a null brush makes the state non-default.
        /// </summary>
        private bool ShouldSerializeBrush()
        {
            return !(this.Brush is StiDefaultBrush);
        }
        #endregion

        #region TextBrush
        private StiBrush textBrush = new StiDefaultBrush();
        [StiSerializable]
        [TypeConverter(typeof(StiBrushConverter))]
        [StiDefaultStringValue("DefaultBrush")]
        [Description("The brush of the component, which is used to display text.")]
        [StiVisualStatePermission(StiVisualStatePermissionKind.None)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBrushEditor, Stimulsoft.Report.Design, Version=" + StiVersion.Version +
                      ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiBrush TextBrush
        {
            get
            {
                return this.textBrush;
            }
            set
            {
                if (this.textBrush != value)
                {
                    this.textBrush = value;
                    InvokeRefreshControl(nameof(TextBrush));
                }
            }
        }

        private bool ShouldSerializeTextBrush()
        {
            return !(this.TextBrush is StiDefaultBrush);
        }
        #endregion

        #region IconBrush
        private StiBrush iconBrush = new StiDefaultBrush();
        [StiSerializable]
        [TypeConverter(typeof(StiBrushConverter))]
        [StiDefaultStringValue("DefaultBrush")]
        [Description("The icon brush of the component.")]
        [StiVisualStatePermission(StiVisualStatePermissionKind.None)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBrushEditor, Stimulsoft.Report.Design, Version=" + StiVersion.Version +
                      ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual StiBrush IconBrush
        {
            get
            {
                return this.iconBrush;
            }
            set
            {
                if (this.iconBrush != value)
                {
                    this.iconBrush = value;
                    InvokeRefreshControl(nameof(IconBrush));
                }
            }
        }

        private bool ShouldSerializeIconBrush()
        {
            return !(this.IconBrush is StiDefaultBrush);
        }
        #endregion

        #region Border
        StiSimpleBorder border;
        [StiSerializable]
        [DefaultValue(null)]
        [Description("The appearance and behavior of the component border.")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStateSimpleBorderEditor, Stimulsoft.Report.Design, Version=" + StiVersion.Version +
                    ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiVisualStatePermission(StiVisualStatePermissionKind.None)]
        public StiSimpleBorder Border
        {
            get
            {
                return this.border;
            }
            set
            {
                if (this.border != value)
                {
                    this.border = value;
                    InvokeRefreshControl(nameof(Border));
                }
            }
        }

        /// <summary>
        /// Like Font, the border counts as set whenever it is non-null.
        /// </summary>
        private bool ShouldSerializeBorder()
        {
            return this.Border != null;
        }
        #endregion

        #region IconSet
        /// <summary>
        /// Starts as an empty set so that a new state is default and JSON loading has an instance
        /// to write into.
        /// </summary>
        StiButtonElementIconSet iconSet = new StiButtonElementIconSet();
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("The set of icons used in the component.")]
        public StiButtonElementIconSet IconSet
        {
            get
            {
                return iconSet;
            }
            set
            {
                if (this.iconSet != value)
                {
                    this.iconSet = value;
                    InvokeRefreshControl(nameof(IconSet));
                }
            }
        }

        /// <summary>
        /// A null IconSet counts as needing serialization, so it makes IsDefault false even though
        /// SaveToJsonObject writes no IconSet key for it.
        /// </summary>
        private bool ShouldSerializeIconSet()
        {
            return this.IconSet == null || !this.IconSet.IsDefault;
        }
        #endregion
        #endregion

        #region IStiButtonVisualState
        /// <summary>
        /// Exposes the concrete icon set through the report-level interface. Returns null if
        /// IconSet has been set to null.
        /// </summary>
        public Report.Dashboard.IStiButtonElementIconSet GetIconSet()
        {
            return this.IconSet;
        }
        #endregion

        #region IStiButtonElementStyle
        [Browsable(false)]
        internal StiButtonElement Parent { get; set; }
        #endregion

        #region Methods
        public StiButtonVisualState()
        {
        }

        /// <summary>
        /// All six values go through the setters while Parent is still null, so no refresh is
        /// raised. Passing null for a brush or for the icon set leaves the state non-default, as
        /// ShouldSerializeBrush and ShouldSerializeIconSet show.
        /// </summary>
        public StiButtonVisualState(
            StiBrush brush,
            StiBrush textBrush,
            StiBrush iconBrush,
            System.Drawing.Font font,
            StiSimpleBorder border,
            StiButtonElementIconSet iconSet)
        {
            Brush = brush;
            TextBrush = textBrush;
            IconBrush = iconBrush;
            Font = font;
            Border = border;
            IconSet = iconSet;
        }
        #endregion
    }
}
