/*
 * Base for choice-style elements. It adds its own defaults table and properties on top of
 * StiElement's storage, passing this class's table to the inherited GetPropertyOrDefault and
 * SetPropertyTo. Options is a StiImmutableList that is assigned as a whole, so changing the
 * choices goes through the normal equality check and notification. Saving writes StiElement's
 * properties before this class's own, while loading assigns this class's properties first and then
 * calls the base.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements.Base
{
    public abstract class StiSelectionElement : StiElement
    {
        #region Fields
        /// <summary>
        /// Separate from StiElement's table, although both use the one Hashtable per instance; none
        /// of these keys match a StiElement property name. The three localized default options are
        /// fetched once when the type initializes, so every element without its own Options returns
        /// that same list.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Background), Color.White},
            {nameof(CheckColor), Color.Black},
            {nameof(Required), false},
            {nameof(Tooltip), string.Empty},
            {nameof(ReadOnly), false},
            {
                nameof(Options), StiImmutableList<string>.Empty.AddRange(
                    new [] {StiLocalization.Get("PropertyMain", "First"), StiLocalization.Get("PropertyMain", "Second"), StiLocalization.Get("PropertyMain", "Third") })
            },
            {nameof(ShowOtherOption), false},
            {nameof(OtherText), string.Empty},
            {nameof(Columns), 1}
        };
        #endregion Fields

        #region Methods
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            // Each value is passed with its entry from this class's table, not StiElement's.
            objectToSaveInto.WriteColorIfNotDefault(nameof(this.Background), this.Background, (Color)defaultValues[nameof(this.Background)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(this.CheckColor), this.CheckColor, (Color)defaultValues[nameof(this.CheckColor)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(this.Required), this.Required, (bool)defaultValues[nameof(this.Required)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Tooltip), this.Tooltip, (string)defaultValues[nameof(this.Tooltip)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(this.ReadOnly), this.ReadOnly, (bool)defaultValues[nameof(this.ReadOnly)]);
            objectToSaveInto.WriteListOfStringsIfNotDefault(nameof(this.Options), this.Options, (StiImmutableList<string>)defaultValues[nameof(this.Options)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(this.ShowOtherOption), this.ShowOtherOption, (bool)defaultValues[nameof(this.ShowOtherOption)]);
            objectToSaveInto.WriteStringIfNotDefault(nameof(this.OtherText), this.OtherText, (string)defaultValues[nameof(this.OtherText)]);
            objectToSaveInto.WriteIntIfNotDefault(nameof(this.Columns), this.Columns, (int)defaultValues[nameof(this.Columns)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Background):
                        this.Background = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(CheckColor):
                        this.CheckColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(Required):
                        this.Required = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(Tooltip):
                        this.Tooltip = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(ReadOnly):
                        this.ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(Options):
                        // The strings read are wrapped in a new StiImmutableList, so the setter
                        // receives a different instance from the default. Whether the list is
                        // stored then depends on that type's Equals.
                        this.Options = StiImmutableList<string>.Empty.AddRange(objectToLoadFrom.ReadAsListOfStrings(propertyName));
                        break;
                    case nameof(ShowOtherOption):
                        this.ShowOtherOption = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(OtherText):
                        this.OtherText = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(Columns):
                        // The int read goes through the Columns setter and is clamped there like
                        // any other assignment.
                        this.Columns = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                }
            }
            // Runs after this class's own cases, so base properties are assigned last.
            // StiElement's loop ignores the names already handled above.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        /// <summary>
        /// Adds nothing to StiElement's clone; the cast only checks the type. Options values go
        /// through StiElement's rule: they are cloned if ICloneable, and any other reference type
        /// throws.
        /// </summary>
        public override object Clone()
        {
            return (StiSelectionElement) base.Clone();
        }
        #endregion Methods

        #region Properties

        [StiPropertyLabelKey(nameof(Background))]
        public Color Background
        {
            get => (Color)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(CheckColor))]
        public Color CheckColor
        {
            get => (Color)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Required))]
        public bool Required
        {
            get => (bool) this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Tooltip))]
        public string Tooltip
        {
            get => (string)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(ReadOnly))]
        public bool ReadOnly
        {
            get => (bool)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Options))]
        public StiImmutableList<string> Options
        {
            // Unset elements return the list shared from the defaults table.
            get => (StiImmutableList<string>)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(ShowOtherOption))]
        public bool ShowOtherOption
        {
            get => (bool)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(OtherText))]
        public string OtherText
        {
            get => (string)this.GetPropertyOrDefault(defaultValues);
            set => this.SetPropertyTo(value, defaultValues);
        }

        [StiPropertyLabelKey(nameof(Columns))]
        public int Columns
        {
            get => (int)this.GetPropertyOrDefault(defaultValues);
            // The value passes through Clamp with MinColumns and MaxColumns (1 and 5) first. The
            // clamped result, not the raw input, is compared and stored.
            set => this.SetPropertyTo(value.Clamp(MinColumns, MaxColumns), defaultValues);
        }

        /// <summary>
        /// Bounds used by the Columns setter; the default of 1 sits on the lower bound.
        /// </summary>
        public static int MinColumns => 1;

        public static int MaxColumns => 5;
        #endregion

        #region Constructors
        protected StiSelectionElement()
        {
        }
        #endregion Constructors
    }
}
