/*
 * Provides the common base for form elements. Most appearance properties are kept sparsely in a
 * per-instance Hashtable and fall back to a static table of defaults when unset. Setters go
 * through SetPropertyTo, which skips equal values and otherwise stores the value and raises
 * notifications through StiPropertyChangingNotifier. LockPropertyUpdate and UnlockPropertyUpdate
 * bracket a batch of changes so that their property-changed notifications collapse into one "Many"
 * notification, while visual-changed notifications still fire for each change. The same defaults
 * table supplies the comparison values for serialization, and Clone rebuilds the stored table for
 * the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements.Base
{
    public abstract class StiElement : StiFormObject, IStiHaveGeometry
    {
        #region Fields
        /// <summary>
        /// Fallback values keyed by property name. GetPropertyOrDefault looks up the caller's
        /// member name here, so every property routed through it needs an entry or its getter
        /// throws KeyNotFoundException. The initializer runs once per type, so the Label and Name
        /// defaults keep the localized strings fetched at that moment, and the Font instances are
        /// shared by every element that has not set its own. The Geometry entry is only used as the
        /// serialization comparison, because Geometry is an auto-property.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Label), StiLocalization.Get("PropertyMain", "Label")},
            {nameof(Name), StiLocalization.Get("PropertyMain", "Name")},
            {nameof(LabelAlignment), StiLabelAlignment.Top},
            {nameof(LabelWidth), 150m},
            {nameof(LabelFont), new Font(new FontFamily("Segoe UI"), 12f, FontStyle.Bold, GraphicsUnit.Point)},
            {nameof(LabelColor), Color.Black},
            {nameof(Description), string.Empty},
            {nameof(DescriptionFont), new Font(new FontFamily("Segoe UI"), 9f, FontStyle.Regular, GraphicsUnit.Point)},
            {nameof(DescriptionColor), Color.Black},
            {nameof(Visible), true},
            {nameof(Enabled), true},
            {nameof(Font), new Font(new FontFamily("Segoe UI"), 9f, FontStyle.Regular, GraphicsUnit.Point)},
            {nameof(FontSize), 9m},
            {nameof(TextColor), Color.Black},
            {nameof(ElementPadding), new StiPadding(8m)},
            {nameof(Geometry), StiRectangleGeometry.Invalid},
            {nameof(HorizontalAlignment), StiHorizontalAlignment.Left},
            {nameof(VerticalAlignment), StiVerticalAlignment.Top}
        };

        /// <summary>
        /// Holds keys only for properties that were assigned a value differing from their effective
        /// value at the time. A key holding null means null was assigned, and it stops the fallback
        /// to the default.
        /// </summary>
        private Hashtable properties = new Hashtable();
        /// <summary>
        /// Nesting depth of LockPropertyUpdate calls; zero means property-changed notifications go
        /// out immediately.
        /// </summary>
        private int propertyUpdateLockCounter = 0;
        /// <summary>
        /// Number of property-changed notifications withheld since the outermost lock began.
        /// </summary>
        private int lockedPropertyUpdates;
        #endregion Fields

        #region Methods
        /// <summary>
        /// The base writes the type id first. Then each property is passed with its defaultValues
        /// entry as the comparison value. Geometry is read from the auto-property, not from the
        /// property table.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Label), this.Label, (string)defaultValues[nameof(this.Label)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Name), this.Name, (string)defaultValues[nameof(this.Name)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(this.LabelAlignment), this.LabelAlignment, (StiLabelAlignment)defaultValues[nameof(this.LabelAlignment)]);
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(this.LabelWidth), this.LabelWidth, (decimal)defaultValues[nameof(this.LabelWidth)]);
            objectToSaveInto.WriteFontIfNotDefault(nameof(this.LabelFont), this.LabelFont, (Font)defaultValues[nameof(this.LabelFont)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(this.LabelColor), this.LabelColor, (Color)defaultValues[nameof(this.LabelColor)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Description), this.Description, (string)defaultValues[nameof(this.Description)]);
            objectToSaveInto.WriteFontIfNotDefault(nameof(this.DescriptionFont), this.DescriptionFont, (Font)defaultValues[nameof(this.DescriptionFont)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(this.DescriptionColor), this.DescriptionColor, (Color)defaultValues[nameof(this.DescriptionColor)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(this.Visible), this.Visible, (bool)defaultValues[nameof(this.Visible)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(this.Enabled), this.Enabled, (bool)defaultValues[nameof(this.Enabled)]);
            objectToSaveInto.WriteFontIfNotDefault(nameof(this.Font), this.Font, (Font)defaultValues[nameof(this.Font)]);
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(this.FontSize), this.FontSize, (decimal)defaultValues[nameof(this.FontSize)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(this.TextColor), this.TextColor, (Color)defaultValues[nameof(this.TextColor)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(this.ElementPadding), this.ElementPadding, (StiPadding)defaultValues[nameof(this.ElementPadding)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(this.Geometry), this.Geometry, (StiRectangleGeometry)defaultValues[nameof(this.Geometry)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(this.HorizontalAlignment), this.HorizontalAlignment, (StiHorizontalAlignment)defaultValues[nameof(this.HorizontalAlignment)]);
            objectToSaveInto.WriteEnumIfNotDefault(nameof(this.VerticalAlignment), this.VerticalAlignment, (StiVerticalAlignment)defaultValues[nameof(this.VerticalAlignment)]);
        }

        /// <summary>
        /// Only names present in the serialized object are assigned, so absent properties keep
        /// their current value, and names no case matches are ignored. Each assignment goes through
        /// the property setter and can therefore raise change notifications.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Label):
                        this.Label = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(Name):
                        this.Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(LabelAlignment):
                        this.LabelAlignment = objectToLoadFrom.ReadAsEnum<StiLabelAlignment>(propertyName);
                        break;
                    case nameof(LabelWidth):
                        this.LabelWidth = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case nameof(LabelFont):
                        this.LabelFont = objectToLoadFrom.ReadAsFont(propertyName);
                        break;
                    case nameof(LabelColor):
                        this.LabelColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(Description):
                        this.Description = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(DescriptionFont):
                        this.DescriptionFont = objectToLoadFrom.ReadAsFont(propertyName);
                        break;
                    case nameof(DescriptionColor):
                        this.DescriptionColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(Visible):
                        this.Visible = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(Enabled):
                        this.Enabled = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(Font):
                        this.Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;
                    case nameof(FontSize):
                        this.FontSize = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case nameof(TextColor):
                        this.TextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(ElementPadding):
                        this.ElementPadding = objectToLoadFrom.ReadAsPadding(propertyName);
                        break;
                    case nameof(Geometry):
                        // Geometry is assigned straight to the auto-property, so unlike the other
                        // cases it raises no change notification.
                        this.Geometry = objectToLoadFrom.ReadAsSpecificFormObject<StiRectangleGeometry>(propertyName);
                        break;
                    case nameof(HorizontalAlignment):
                        this.HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;
                    case nameof(VerticalAlignment):
                        this.VerticalAlignment = objectToLoadFrom.ReadAsEnum<StiVerticalAlignment>(propertyName);
                        break;
                }
            }
        }

        /// <summary>
        /// The base MemberwiseClone would leave the clone sharing this element's Hashtable, so a
        /// fresh table is built. Null and boxed value-type entries are added as they are, and
        /// ICloneable values are cloned. Any other type throws NotSupportedException, so no clone
        /// is returned. Other fields, such as the Geometry reference and both lock counters, keep
        /// the values the memberwise copy gave them.
        /// </summary>
        public override object Clone()
        {
            var clone = (StiElement)base.Clone();

            clone.properties = new Hashtable();
            foreach (DictionaryEntry entry in this.properties)
            {
                if (entry.Value == null)
                    clone.properties.Add(entry.Key, null);
                else if (entry.Value is ValueType valueType)
                    clone.properties.Add(entry.Key, valueType);
                else if (entry.Value is ICloneable cloneable)
                    clone.properties.Add(entry.Key, cloneable.Clone());
                else
                    throw new NotSupportedException($"Property {entry.Key} of {this} cannot be cloned: " +
                                                    $"it's type is {entry.Value.GetType()}, which is neither ValueType nor ICloneable.");
            }

            return clone;
        }

        public void StartGeometryUpdate()
        {
        }

        /// <summary>
        /// Raises the Geometry change notification that assignments to the Geometry auto-property
        /// never raise. It is therefore the way to tell listeners about a geometry change.
        /// </summary>
        public void EndGeometryUpdate()
        {
            this.InvokeChangeNotification(nameof(this.Geometry));
        }

        public void LockPropertyUpdate()
        {
            // The post-increment makes this test true only for the outermost lock, which resets
            // the pending count. For example, two nested locks leave the counter at 2 and reset
            // the count once.
            if (this.propertyUpdateLockCounter++ == 0)
                this.lockedPropertyUpdates = 0;
        }

        /// <summary>
        /// Each call must pair with an earlier LockPropertyUpdate; an unmatched call throws instead
        /// of driving the counter negative. Only the call that brings the counter to zero may
        /// notify, and only if something changed meanwhile. For example, two setters changing
        /// values inside a lock give a pending count of 2 and one "Many" notification on the final
        /// unlock; with no changes nothing is sent.
        /// </summary>
        public void UnlockPropertyUpdate()
        {
            if (this.propertyUpdateLockCounter == 0)
                throw new InvalidOperationException("Cannot unlock property update: property update is not locked!");

            this.propertyUpdateLockCounter--;

            if (this.propertyUpdateLockCounter == 0 && this.lockedPropertyUpdates != 0)
                StiPropertyChangingNotifier.InvokePropertyChanged(this, "Many");
        }

        /// <summary>
        /// Compares against the effective current value, including the default. Assigning a value
        /// equal to the default on an unset property therefore stores nothing and notifies nobody.
        /// </summary>
        protected void SetPropertyTo(object value, Dictionary<string, object> defaultValues, [CallerMemberName] string propertyName = null)
        {
            var currentValue = this.GetPropertyOrDefault(defaultValues, propertyName);
            // The reference check catches null-to-null and the same instance. Boxed value types
            // are separate objects, so setting Visible to true again falls through to Equals,
            // which returns early.
            if (currentValue == value)
                return;
            if (currentValue != null && currentValue.Equals(value))
                return;

            // The Hashtable indexer adds or replaces the key and can store null.
            this.properties[propertyName] = value;
            this.InvokeChangeNotification(propertyName);
        }

        protected object GetPropertyOrDefault(Dictionary<string, object> defaultValues, [CallerMemberName] string propertyName = null)
        {
            // The Hashtable indexer yields null both for a missing key and for a stored null, so
            // Contains tells the two apart. A stored null returns null, while a missing key
            // returns the entry from the given defaults table. Value-type properties never store
            // null, because their setters box a non-null value.
            return this.properties[propertyName] ?? (this.properties.Contains(propertyName) ? null : defaultValues[propertyName]);
        }

        protected void InvokeChangeNotification(string changedPropertyName)
        {
            // Visual-changed is raised for every stored change, whether or not updates are locked.
            StiPropertyChangingNotifier.InvokeVisualChanged(this);

            // While locked, the property-changed notification is only counted, and
            // UnlockPropertyUpdate later reports the batch.
            if (this.propertyUpdateLockCounter == 0)
                StiPropertyChangingNotifier.InvokePropertyChanged(this, changedPropertyName);
            else
                this.lockedPropertyUpdates++;
        }
        #endregion Methods

        #region Properties
        [StiPropertyLabelKey(nameof(Label))]
        public string Label
        {
            // CallerMemberName fills in "Label" for both calls. The property name, the
            // defaultValues key and the Hashtable key must therefore stay identical.
            get => (string)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Name))]
        public string Name
        {
            get => (string)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        /// <summary>
        /// Several properties share one label key such as "Alignment" or "Font". The label key is
        /// separate from the property name used for storage.
        /// </summary>
        [StiPropertyLabelKey("Alignment")]
        public StiLabelAlignment LabelAlignment
        {
            get => (StiLabelAlignment)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Width")]
        public decimal LabelWidth
        {
            get => (decimal)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Font")]
        public Font LabelFont
        {
            get => (Font)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        /// <summary>
        /// FontSize is stored separately from Font, and nothing in this class keeps the two in
        /// step.
        /// </summary>
        public decimal FontSize
        {
            get => (decimal)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Color")]
        public Color LabelColor
        {
            get => (Color)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Description))]
        public string Description
        {
            get => (string)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Font")]
        public Font DescriptionFont
        {
            get => (Font)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Color")]
        public Color DescriptionColor
        {
            get => (Color)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Alignment")]
        public StiHorizontalAlignment HorizontalAlignment
        {
            get => (StiHorizontalAlignment)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Alignment")]
        public StiVerticalAlignment VerticalAlignment
        {
            get => (StiVerticalAlignment)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Visible))]
        public bool Visible
        {
            get => (bool)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Enabled))]
        public bool Enabled
        {
            get => (bool)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Font))]
        public Font Font
        {
            get => (Font)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("ForeColor")]
        public Color TextColor
        {
            get => (Color)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey("Padding")]
        public StiPadding ElementPadding
        {
            get => (StiPadding)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        /// <summary>
        /// Kept outside the property table, so assigning it raises no notification, and Clone
        /// copies only the reference. The initializer gives each instance
        /// StiRectangleGeometry.Invalid, which matches the serialization default.
        /// </summary>
        public StiRectangleGeometry Geometry { get; set; } = StiRectangleGeometry.Invalid;
        #endregion Properties

        #region Constructors
        protected StiElement()
        {
        }
        #endregion Constructors
    }
}
